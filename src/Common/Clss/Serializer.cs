/*
 * XML helpers around XmlSerializer: strings round-trip to typed objects. Read loads a file only
 * when it exists and returns null otherwise, so callers can fall back to defaults.
 */
using System.IO;
using System.Xml.Serialization;

namespace TELRINEX.Common.Clss
{
    public static class Serializer
    {
        public static T Deserialize<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                // A new XmlSerializer is built on each call; malformed XML surfaces as
                // InvalidOperationException to the caller.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static string Serialize<T>(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        internal static T Read<T>(string file) where T : class
        {
            return File.Exists(file) ? Deserialize<T>(File.ReadAllText(file)) : null;
        }
    }
}
