using System;
using System.Diagnostics;
using System.IO;
using System.Media;

namespace TELRINEX.Common.Clss
{
    public static class General
    {
        public const string SOUND_SUCCESS_FILE = "success.wav";
        public const int CLOSE_TIMER_TICK = 3000;
        public const int digitPrecision = 3;

        /// <summary>
        /// Each read creates the folder if it is absent, so callers can write into it without
        /// checking first.
        /// </summary>
        internal static string DataFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TELRINEX", "ObleRa");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        internal static string PluginFolder
        {
            get { return Path.GetDirectoryName(typeof(General).Assembly.Location); }
        }

        public static void PlaySound(string file)
        {
            SettingInfo info = TELRINEXSettings.ReadSettings();
            // Missing settings count as sound on. Only an explicit false mutes playback.
            if (info != null && !info.PlaySound)
                return;
            // A missing or unplayable file is logged instead of thrown, so a sound never aborts a
            // command.
            try
            {
                using (SoundPlayer player = new SoundPlayer(Path.Combine(PluginFolder, "Resources", file)))
                {
                    player.Play();
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WriteAsync(ex);
            }
        }

        public static void HelpBrowser()
        {
            // The shell opens README.md with its associated program. The returned Process is only
            // disposed.
            using (Process.Start(Path.Combine(PluginFolder, "README.md")))
            {
            }
        }
    }
}
