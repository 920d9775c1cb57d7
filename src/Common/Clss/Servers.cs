/*
 * Server addresses loaded from Servers.xml in the plugin folder; a missing file yields an instance
 * with both fields null.
 */
using System.IO;

namespace TELRINEX.Common.Clss
{
    public class Servers
    {
        public string LicenseServer;
        public string UpdateUrl;

        internal static Servers Read()
        {
            return Serializer.Read<Servers>(Path.Combine(General.PluginFolder, "Servers.xml")) ?? new Servers();
        }
    }
}
