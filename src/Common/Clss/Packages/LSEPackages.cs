/*
 * XML model of a package list: the Packages root holds Package entries with name, version and url
 * attributes. Find returns the first entry whose name exactly equals the given plugin, or null
 * when the list is absent or nothing matches.
 */
using System.Linq;
using System.Xml.Serialization;

namespace TELRINEX.Common.Clss.Packages
{
    [XmlRoot("Packages")]
    public class LSEPackages
    {
        [XmlElement("Package")] public LSEPackage[] Package { get; set; }

        public LSEPackage Find(string plugin)
        {
            return Package?.FirstOrDefault(p => p.name == plugin);
        }
    }

    public class LSEPackage
    {
        [XmlAttribute] public string name { get; set; }
        [XmlAttribute] public string version { get; set; }
        [XmlAttribute] public string url { get; set; }
    }
}
