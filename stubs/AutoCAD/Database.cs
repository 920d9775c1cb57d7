// Stand-in for the AutoCAD .NET API (Autodesk.AutoCAD.DatabaseServices): an in-memory drawing database with objects by handle, transactions and xrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }

    public struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId
    {
        public static readonly ObjectId Null = new ObjectId();

        internal ObjectId(Database database, long handle)
        {
            Database = database;
            Handle = new Handle(handle);
        }

        public Database Database { get; }
        public Handle Handle { get; }
        public bool IsNull => Handle.Value == 0;
        public bool IsValid => !IsNull && Database.Find(this) != null;
        public bool IsErased => !IsNull && Database.Find(this) == null;
        public RXClass ObjectClass => RXObject.GetClass(Database.Find(this).GetType());

        public static bool operator ==(ObjectId a, ObjectId b) => a.Handle.Value == b.Handle.Value && (a.IsNull || a.Database == b.Database);
        public static bool operator !=(ObjectId a, ObjectId b) => !(a == b);
        public override bool Equals(object obj) => obj is ObjectId id && id == this;
        public override int GetHashCode() => Handle.Value.GetHashCode();
    }

    public class ObjectIdCollection : List<ObjectId>, IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(DBObject dbObject)
        {
            DBObject = dbObject;
        }

        public DBObject DBObject { get; }
    }

    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    public class DBObject : RXObject, IDisposable
    {
        internal DBObject Owner;

        public ObjectId ObjectId { get; internal set; }
        public Handle Handle => ObjectId.Handle;
        public ResultBuffer XData { get; set; }
        public bool IsWriteEnabled { get; internal set; }

        public void UpgradeOpen()
        {
            if (IsWriteEnabled)
                throw new Exception("eWasOpenForWrite");
            IsWriteEnabled = true;
        }

        public void DowngradeOpen()
        {
            IsWriteEnabled = false;
        }

        /// <summary>
        /// Removes the object from the database outright, unlike AutoCAD, which keeps it marked as
        /// erased. Afterwards IsErased is true, IsValid is false, and the object can't be opened
        /// again.
        /// </summary>
        public void Erase()
        {
            Owner?.RemoveEntry(ObjectId);
            ObjectId.Database?.Remove(ObjectId);
        }

        internal virtual void RemoveEntry(ObjectId id)
        {
        }

        public void Dispose()
        {
        }
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase => ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
    }

    public class Database
    {
        private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        private long nextHandle = 1;

        public Database()
        {
            BlockTableId = Add(new BlockTable(), null);
            LayerTableId = Add(new LayerTable(), null);
            RegAppTableId = Add(new RegAppTable(), null);
            ViewTableId = Add(new ViewTable(), null);
            UcsTableId = Add(new UcsTable(), null);
            NamedObjectsDictionaryId = Add(new DBDictionary(), null);
            VisualStyleDictionaryId = Add(new DBDictionary(), null);
            CurrentSpaceId = ((BlockTable)Find(BlockTableId)).Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            Clayer = ((LayerTable)Find(LayerTableId)).Add(new LayerTableRecord { Name = "0" });
        }

        public event ObjectEventHandler ObjectAppended;

        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId RegAppTableId { get; }
        public ObjectId ViewTableId { get; }
        public ObjectId UcsTableId { get; }
        public ObjectId NamedObjectsDictionaryId { get; }
        public ObjectId VisualStyleDictionaryId { get; }
        public ObjectId CurrentSpaceId { get; }
        public ObjectId Clayer { get; set; }
        public UnitsValue Insunits { get; set; } = UnitsValue.Millimeters;
        public string Filename { get; internal set; } = "";
        public TransactionManager TransactionManager => new TransactionManager(this);

        internal DBObject Find(ObjectId id)
        {
            return id.Database == this && objects.TryGetValue(id.Handle.Value, out DBObject obj) ? obj : null;
        }

        internal ObjectId Add(DBObject obj, DBObject owner)
        {
            if (obj.ObjectId.IsNull)
            {
                obj.ObjectId = new ObjectId(this, nextHandle++);
                objects[obj.Handle.Value] = obj;
            }
            obj.Owner = owner;
            return obj.ObjectId;
        }

        internal void Remove(ObjectId id)
        {
            objects.Remove(id.Handle.Value);
        }

        internal void RaiseObjectAppended(DBObject obj)
        {
            ObjectAppended?.Invoke(this, new ObjectEventArgs(obj));
        }

        internal IEnumerable<T> All<T>() where T : DBObject
        {
            return objects.Values.OfType<T>().ToList();
        }

        /// <summary>
        /// The drawing file is not read: the xref gets an empty Database named after the file, so
        /// its Units are always the millimetre default.
        /// </summary>
        public ObjectId AttachXref(string fileName, string blockName)
        {
            Database xref = new Database { Filename = fileName };
            return ((BlockTable)Find(BlockTableId)).Add(new BlockTableRecord { Name = blockName, PathName = fileName, Units = xref.Insunits, XrefDatabase = xref });
        }

        public void DetachXref(ObjectId xrefId)
        {
            foreach (BlockReference reference in All<BlockReference>().Where(r => r.BlockTableRecord == xrefId))
                reference.Erase();
            Find(xrefId).Erase();
        }

        /// <summary>
        /// Does nothing, unlike AutoCAD, which loads and resolves the attached xrefs.
        /// </summary>
        public void ResolveXrefs(bool useThreadEngine, bool doNewOnly)
        {
        }

        public XrefGraph GetHostDwgXrefGraph(bool includeGhosts)
        {
            GraphNode root = new GraphNode();
            foreach (BlockTableRecord record in All<BlockTableRecord>().Where(r => r.XrefDatabase != null))
                root.Nodes.Add(new XrefGraphNode(record));
            return new XrefGraph(root);
        }

        /// <summary>
        /// Keeps every id still in the database, unlike AutoCAD, which also removes the ids of
        /// referenced objects that cannot be purged.
        /// </summary>
        public void Purge(ObjectIdCollection ids)
        {
            ids.RemoveAll(id => Find(id) == null);
        }
    }

    public class TransactionManager
    {
        private readonly Database database;

        internal TransactionManager(Database database)
        {
            this.database = database;
        }

        public Transaction StartTransaction()
        {
            return new Transaction(database);
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Database database;
        private readonly List<DBObject> opened = new List<DBObject>();

        internal Transaction(Database database)
        {
            this.database = database;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject obj = database.Find(id) ?? throw new Exception(id.IsNull ? "eNullObjectId" : "eWasErased");
            opened.Add(obj);
            obj.IsWriteEnabled |= mode == OpenMode.ForWrite;
            return obj;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            // openErased is ignored, so an erased object still throws eWasErased.
            return GetObject(id, mode);
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add)
                database.Add(obj, obj.Owner);
            else
                obj.Erase();
            opened.Add(obj);
            obj.IsWriteEnabled = true;
        }

        /// <summary>
        /// Does nothing: changes take effect as soon as they are made, and disposing without Commit
        /// undoes none of them, unlike AutoCAD, which aborts and rolls them back.
        /// </summary>
        public void Commit()
        {
        }

        public void Dispose()
        {
            foreach (DBObject obj in opened)
                obj.IsWriteEnabled = false;
        }
    }

    public class XrefGraph
    {
        internal XrefGraph(GraphNode root)
        {
            RootNode = root;
        }

        public GraphNode RootNode { get; }
    }

    public class GraphNode
    {
        internal readonly List<GraphNode> Nodes = new List<GraphNode>();

        public int NumOut => Nodes.Count;

        public GraphNode Out(int index) => Nodes[index];
    }

    public enum XrefStatus { NotAnXref, Resolved, Unloaded, Unreferenced, FileNotFound, Unresolved }

    public class XrefGraphNode : GraphNode
    {
        internal XrefGraphNode(BlockTableRecord record)
        {
            BlockTableRecordId = record.ObjectId;
            Database = record.XrefDatabase;
            // Only Resolved or FileNotFound is reported, depending on whether the path exists on
            // disk.
            XrefStatus = File.Exists(record.PathName) ? XrefStatus.Resolved : XrefStatus.FileNotFound;
        }

        public ObjectId BlockTableRecordId { get; }
        public Database Database { get; }
        public XrefStatus XrefStatus { get; }
    }

    public enum UnitsValue
    {
        Undefined = 0, Inches = 1, Feet = 2, Millimeters = 4, Centimeters = 5, Meters = 6, Kilometers = 7, Yards = 10, Decimeters = 14
    }

    public static class UnitsConverter
    {
        public static double GetConversionFactor(UnitsValue from, UnitsValue to)
        {
            return InMeters(from) / InMeters(to);
        }

        private static double InMeters(UnitsValue units)
        {
            switch (units)
            {
                case UnitsValue.Inches: return 0.0254;
                case UnitsValue.Feet: return 0.3048;
                case UnitsValue.Millimeters: return 0.001;
                case UnitsValue.Centimeters: return 0.01;
                case UnitsValue.Kilometers: return 1000;
                case UnitsValue.Yards: return 0.9144;
                case UnitsValue.Decimeters: return 0.1;
                default: return 1;
            }
        }
    }
}
