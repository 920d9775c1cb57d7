/*
 * Outcome codes that LicenseValidator sets on each validity check.
 */
namespace TELRINEX.Licence
{
    public enum ErrorCode
    {
        None,
        LicenseNotFound,
        LicenseKeyCannotBeUsedForThisProduct,
        LicenceTrialMode,
        LicenseVerificationFailed
    }
}
