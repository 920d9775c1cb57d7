/*
 * Holds the plugin identifier and derives from it a one-letter licence code and the log file name.
 */
namespace TELRINEX.Common.Clss
{
    public static class PluginInfo
    {
        public static string plugin = "";

        public static string getPluginLicenseLetter()
        {
            // Takes the second character, e.g. "ABC" gives "B"; an identifier shorter than two
            // characters throws.
            return plugin.Substring(1, 1);
        }

        public static string getLOG_FILE_NAME()
        {
            return "ObleRa" + plugin + ".log";
        }
    }
}
