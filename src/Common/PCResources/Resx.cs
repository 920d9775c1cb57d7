/*
 * Looks up localised strings from the PCResources.Strings resources. The culture comes from an
 * explicit language name or, failing that, the saved settings.
 */
using System.Globalization;
using System.Resources;
using TELRINEX.Common.Clss;

namespace PCResources
{
    public static class Resx
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("PCResources.Strings", typeof(Resx).Assembly);

        public static string GetString(string key, string language = "")
        {
            if (string.IsNullOrEmpty(language))
                language = TELRINEXSettings.ReadSettings()?.Language;
            string value = resourceManager.GetString(key, GetCulture(language));
            // Missing translations show their key instead of an empty string.
            return string.IsNullOrEmpty(value) ? key : value;
        }

        private static CultureInfo GetCulture(string language)
        {
            // Only the two listed names map to cultures; English and any other name use the
            // invariant resources.
            switch (language)
            {
                case "Deutsch":
                    return new CultureInfo("de");
                case "中文":
                    return new CultureInfo("zh");
                default:
                    return CultureInfo.InvariantCulture;
            }
        }
    }
}
