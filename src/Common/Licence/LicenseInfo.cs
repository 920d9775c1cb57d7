/*
 * Licence file contents (key, product and type), with the running plugin's identifier held in a
 * static field for comparison.
 */
namespace TELRINEX
{
    public class LicenseInfo
    {
        public enum LicenseType { DEMO, FULL }

        public static string plugin = "";

        public string Key;
        public string Product;
        public LicenseType Type = LicenseType.DEMO;

        public LicenseType GetLicenseType
        {
            get { return Type; }
        }
    }
}
