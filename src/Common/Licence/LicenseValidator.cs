/*
 * Validates the plugin's licence against a licence server. The local license.xml supplies the key
 * and product, and the server answers one request per action. Each result is stored in IsValid and
 * ErrorCode and announced through OnLicenseValidityChanged. Without a licence file, a trial
 * request is sent with the plugin identifier in place of a key.
 */
using System;
using System.IO;
using System.Net;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;
using TELRINEX.Licence;

namespace TELRINEX
{
    public static class LicenseValidator
    {
        public static bool IsValid { get; private set; }
        public static ErrorCode ErrorCode { get; private set; }
        public static LicenseInfo licenseInfo { get; private set; }
        public static event EventHandler<bool> OnLicenseValidityChanged;

        internal static string FileName
        {
            get { return Path.Combine(General.DataFolder, "license.xml"); }
        }

        public static bool Active()
        {
            return Valid(true);
        }

        public static bool Valid(bool activate)
        {
            // Re-read on every call, so an edited file takes effect at the next check; licenseInfo
            // becomes null when the file is absent.
            licenseInfo = Serializer.Read<LicenseInfo>(FileName);
            if (licenseInfo == null)
            {
                // A trial the server accepts counts as valid but still reports LicenceTrialMode.
                bool trial = Ask("trial", LicenseInfo.plugin);
                ErrorCode = trial ? ErrorCode.LicenceTrialMode : ErrorCode.LicenseNotFound;
                return SetValid(trial);
            }
            // A product mismatch is decided locally, without a server request.
            if (licenseInfo.Product != LicenseInfo.plugin)
            {
                ErrorCode = ErrorCode.LicenseKeyCannotBeUsedForThisProduct;
                return SetValid(false);
            }
            bool verified = Ask(activate ? "activate" : "verify", licenseInfo.Key);
            ErrorCode = verified ? ErrorCode.None : ErrorCode.LicenseVerificationFailed;
            return SetValid(verified);
        }

        public static bool DeActive()
        {
            // Release needs a loaded licence, so Valid or Active must run first; ErrorCode is left
            // as it was.
            if (licenseInfo == null || !Ask("release", licenseInfo.Key))
                return false;
            SetValid(false);
            return true;
        }

        private static bool SetValid(bool isValid)
        {
            IsValid = isValid;
            // Raised on every check, even when validity did not change; the sender is null because
            // the class is static.
            OnLicenseValidityChanged?.Invoke(null, isValid);
            return isValid;
        }

        private static bool Ask(string action, string key)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // Posts the key or identifier as the body to LicenseServer/action; only a
                    // trimmed reply of exactly OK counts. Network or address errors, including an
                    // unset LicenseServer, are logged and treated as a refusal.
                    return client.UploadString(Servers.Read().LicenseServer + "/" + action, key).Trim() == "OK";
                }
            }
            catch (Exception ex)
            {
                Log.Write("Licence server: " + ex.Message);
                return false;
            }
        }
    }
}
