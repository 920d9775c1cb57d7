/*
 * Checks a remote package list for a newer build of the calling plugin. The update URL comes from
 * the server settings, and the downloaded XML is deserialized into LSEPackages. When the named
 * package's version is above the caller's assembly version, OnNewVersion subscribers receive the
 * whole list. Download and parse failures are logged and end the check without an event.
 */
using System;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using TELRINEX.Common.Logs;

namespace TELRINEX.Common.Clss.Packages
{
    public static class UpdateChecker
    {
        public static event Action<LSEPackages> OnNewVersion;

        /// <summary>
        /// NoInlining keeps this method in its own frame, so GetCallingAssembly reports the
        /// assembly that called it and not one further up the stack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Check4Update(string plugin)
        {
            Version running = Assembly.GetCallingAssembly().GetName().Version;
            string url = Servers.Read().UpdateUrl;
            LSEPackages packages;
            try
            {
                using (WebClient client = new WebClient())
                {
                    packages = Serializer.Deserialize<LSEPackages>(client.DownloadString(url));
                }
            }
            catch (Exception ex)
            {
                Log.Write("Update check failed (" + url + "): " + ex.Message);
                return;
            }
            LSEPackage package = packages.Find(plugin);
            // new Version runs outside the try, so a missing or malformed version attribute throws
            // to the caller instead of being logged.
            if (package != null && new Version(package.version) > running)
                OnNewVersion?.Invoke(packages);
        }
    }
}
