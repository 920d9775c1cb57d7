/*
 * User settings stored as XML in the data folder: SettingInfo carries the fields and their
 * defaults, and the static class reads or overwrites settings.xml.
 */
using System.IO;

namespace TELRINEX.Common.Clss
{
    public class SettingInfo
    {
        /// <summary>
        /// These initializers give the values for any element missing from the file, since
        /// XmlSerializer only overwrites the fields it finds.
        /// </summary>
        public string Language = "English";
        public string InterfacePath = "";
        public bool ObleRaProtocol = true;
        public bool PlaySound = true;
        public bool BuildUCSOption = true;
        public bool ImportAsDwg = true;
    }

    public static class TELRINEXSettings
    {
        private static string FileName
        {
            get { return Path.Combine(General.DataFolder, "settings.xml"); }
        }

        public static SettingInfo ReadSettings()
        {
            // Returns null, not defaults, when settings.xml does not exist, so callers guard the
            // result with ?.
            return Serializer.Read<SettingInfo>(FileName);
        }

        public static void WriteSettings(SettingInfo info)
        {
            File.WriteAllText(FileName, Serializer.Serialize(info));
        }
    }
}
