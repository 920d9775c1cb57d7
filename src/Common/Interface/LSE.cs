/*
 * XML schema for the interface document that InterfaceListener reads: an LSE root with a version,
 * repeated Element entries, tile layers and sheets. Every value except the root version stays a
 * string, including coordinates, times and flags, so parsing is left to the code that uses each
 * element. Repeated XML elements map to arrays through XmlElement.
 */
using System.Xml.Serialization;

namespace TELRINEX.Common.Interface
{
    [XmlRoot("LSE")]
    public class LSE
    {
        /// <summary>
        /// A decimal keeps values like 3.4 exact; a non-numeric attribute makes the whole document
        /// fail to deserialize.
        /// </summary>
        [XmlAttribute] public decimal version { get; set; }
        [XmlElement("Element")] public LSEElement[] Element { get; set; }
        [XmlElement("Layer")] public LSELayer[] Layer { get; set; }
        /// <summary>
        /// Sheets reuses LSELayer, so each sheet is a list of tiles just like a layer.
        /// </summary>
        public LSESheets Sheets { get; set; }
    }

    public class LSELayer
    {
        [XmlElement("Tile")] public LSELayerTile[] Tile { get; set; }
    }

    public class LSESheets
    {
        [XmlElement("Sheet")] public LSELayer[] Sheet { get; set; }
    }

    /// <summary>
    /// A raster tile: the image file path and its four corner positions, each kept as raw attribute
    /// text.
    /// </summary>
    public class LSELayerTile
    {
        [XmlAttribute] public string FilePath { get; set; }
        [XmlAttribute] public string CornerLeftBottom { get; set; }
        [XmlAttribute] public string CornerLeftUpper { get; set; }
        [XmlAttribute] public string CornerRightBottom { get; set; }
        [XmlAttribute] public string CornerRightUpper { get; set; }
    }

    /// <summary>
    /// One interface element; InterfaceListener de-duplicates it by uuid and time and dispatches it
    /// on type.
    /// </summary>
    public class LSEElement
    {
        [XmlAttribute] public string type { get; set; }
        [XmlAttribute] public string uuid { get; set; }
        [XmlAttribute] public string name { get; set; }
        [XmlAttribute] public string time { get; set; }
        [XmlAttribute] public string flags { get; set; }
        [XmlAttribute] public string cadlayer { get; set; }
        /// <summary>
        /// These are child elements, not attributes, and each is null when absent from the XML.
        /// </summary>
        public LSEElementProcess Process { get; set; }
        public LSEElementGeometry Geometry { get; set; }
        public LSEElementExport Export { get; set; }
    }

    public class LSEElementProcess
    {
        public LSEFilePath FilePath { get; set; }
        public LSEElementProcessReferences References { get; set; }
    }

    public class LSEElementProcessReferences
    {
        [XmlElement("FilePath")] public LSEFilePath[] FilePath { get; set; }
    }

    /// <summary>
    /// The text content of a FilePath element, wrapped in a class so single and repeated
    /// occurrences share one type.
    /// </summary>
    public class LSEFilePath
    {
        [XmlText] public string Value { get; set; }
    }

    public class LSEElementExport
    {
        [XmlAttribute] public string unit { get; set; }
    }

    /// <summary>
    /// Point3d repeats directly under Geometry, while Shape and Controls each wrap their own
    /// Point3d list.
    /// </summary>
    public class LSEElementGeometry
    {
        public string Origin3d { get; set; }
        [XmlElement("Point3d")] public LSEElementGeometryPoint3d[] Point3d { get; set; }
        public LSEElementGeometryPoints Shape { get; set; }
        public LSEElementGeometryPoints Controls { get; set; }
        public LSEElementGeometryGroup Group { get; set; }
        /// <summary>
        /// Six single points named by axis and sign, each an optional child element.
        /// </summary>
        public LSEElementGeometryPoint3d PX { get; set; }
        public LSEElementGeometryPoint3d NX { get; set; }
        public LSEElementGeometryPoint3d PY { get; set; }
        public LSEElementGeometryPoint3d NY { get; set; }
        public LSEElementGeometryPoint3d PZ { get; set; }
        public LSEElementGeometryPoint3d NZ { get; set; }
    }

    public class LSEElementGeometryPoints
    {
        [XmlElement("Point3d")] public LSEElementGeometryPoint3d[] Point3d { get; set; }
    }

    public class LSEElementGeometryGroup
    {
        [XmlElement("Line")] public LSEAnnotationElementGeometryGroupLine[] Line { get; set; }
    }

    /// <summary>
    /// Value holds the coordinate text, which the line creation dialog splits on single spaces into
    /// three parts.
    /// </summary>
    public class LSEElementGeometryPoint3d
    {
        [XmlAttribute] public string id { get; set; }
        [XmlAttribute] public string u { get; set; }
        [XmlAttribute] public string v { get; set; }
        [XmlText] public string Value { get; set; }
    }

    public class LSEAnnotationElementGeometryGroupLine
    {
        [XmlAttribute] public string pref1 { get; set; }
        [XmlAttribute] public string pref2 { get; set; }
    }
}
