// Stand-in for the AutoCAD .NET API (Autodesk.AutoCAD.DatabaseServices): the entities the plug-in draws, and the box solid whose faces it picks.
using System;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Entity : DBObject
    {
        public Color Color { get; set; }
        public string Layer { get; set; }

        internal virtual string DxfName => GetType().Name.ToUpperInvariant();

        public virtual Plane GetPlane()
        {
            throw new Exception("eNotApplicable");
        }
    }

    public class Line : Entity
    {
        public Line(Point3d startPoint, Point3d endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
    }

    public class Polyline : Entity
    {
    }

    public class DBPoint : Entity
    {
        public DBPoint(Point3d position)
        {
            Position = position;
        }

        public Point3d Position { get; set; }

        internal override string DxfName => "POINT";
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
        }

        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);

        internal override string DxfName => "INSERT";
    }

    public class RasterImageDef : DBObject
    {
        private const string ImageDictionaryName = "ACAD_IMAGE_DICT";

        public string SourceFileName { get; set; }
        internal bool IsLoaded;

        /// <summary>
        /// Only checks that the file exists; the image itself is not read.
        /// </summary>
        public void Load()
        {
            IsLoaded = System.IO.File.Exists(SourceFileName);
        }

        public static ObjectId GetImageDictionary(Database database)
        {
            DBDictionary namedObjects = (DBDictionary)database.Find(database.NamedObjectsDictionaryId);
            return namedObjects.Contains(ImageDictionaryName) ? namedObjects.GetAt(ImageDictionaryName) : ObjectId.Null;
        }

        public static ObjectId CreateImageDictionary(Database database)
        {
            return ((DBDictionary)database.Find(database.NamedObjectsDictionaryId)).SetAt(ImageDictionaryName, new DBDictionary());
        }
    }

    public class RasterImage : Entity
    {
        public ObjectId ImageDefId { get; set; }
        public CoordinateSystem3d Orientation { get; set; }

        internal override string DxfName => "IMAGE";

        public void AssociateRasterDef(RasterImageDef imageDef)
        {
            ImageDefId = imageDef.ObjectId;
        }
    }

    public enum SectionState { Plane = 1, Boundary = 2, Volume = 4 }

    public class Section : Entity
    {
        public Section(Point3dCollection points, Vector3d verticalDirection)
        {
            Vertices = points;
            VerticalDirection = verticalDirection;
        }

        internal Point3dCollection Vertices { get; }
        internal Vector3d VerticalDirection { get; }
        public string Name { get; set; }
        public SectionState State { get; set; }
        public double Elevation { get; set; }
        public Vector3d ViewingDirection => (Vertices[1] - Vertices[0]).CrossProduct(VerticalDirection).GetNormal();

        internal override string DxfName => "SECTIONOBJECT";
    }

    public enum SubentityType { Null = 0, Face = 1, Edge = 2, Vertex = 3 }

    public struct SubentityId
    {
        public SubentityId(SubentityType type, IntPtr index)
        {
            Type = type;
            IndexPtr = index;
        }

        public SubentityType Type { get; }
        public IntPtr IndexPtr { get; }
    }

    public class FullSubentityPath
    {
        public FullSubentityPath(ObjectId[] objectIds, SubentityId subentId)
        {
            ObjectIds = objectIds;
            SubentId = subentId;
        }

        public ObjectId[] ObjectIds { get; }
        public SubentityId SubentId { get; }
    }

    public class Solid3d : Entity
    {
        private Vector3d size;

        internal override string DxfName => "3DSOLID";

        public void CreateBox(double xLength, double yLength, double zLength)
        {
            size = new Vector3d(xLength, yLength, zLength);
        }

        /// <summary>
        /// Face numbers are fixed here: 1 to 6 give the +X, -X, +Y, -Y, +Z and -Z sides, unlike
        /// AutoCAD, which numbers faces from the solid's own topology, and the returned entity only
        /// answers GetPlane. For a 10 by 20 by 30 box, face 4 gives normal (0,-1,0) through the
        /// point (0,-10,0).
        /// </summary>
        public Entity GetSubentity(FullSubentityPath path)
        {
            int face = path.SubentId.IndexPtr.ToInt32();
            if (path.SubentId.Type != SubentityType.Face || face < 1 || face > 6)
                throw new Exception("eInvalidInput");
            double sign = face % 2 == 1 ? 1 : -1;
            Vector3d axis = face <= 2 ? Vector3d.XAxis : face <= 4 ? Vector3d.YAxis : Vector3d.ZAxis;
            Vector3d normal = axis * sign;
            return new SolidFace(new Plane(Point3d.Origin + normal * (Math.Abs(normal.DotProduct(size)) / 2), normal));
        }
    }

    internal class SolidFace : Entity
    {
        private readonly Plane plane;

        internal SolidFace(Plane plane)
        {
            this.plane = plane;
        }

        public override Plane GetPlane()
        {
            return plane;
        }
    }
}
