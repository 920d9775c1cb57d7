// Stand-in for the AutoCAD .NET API (Autodesk.AutoCAD.DatabaseServices): symbol tables, block records, dictionaries and xdata.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public class SymbolTable : DBObject, IEnumerable
    {
        private readonly Dictionary<string, ObjectId> records = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public ObjectId this[string name] => Has(name) ? records[name] : throw new Exception("eKeyNotFound");

        public bool Has(string name)
        {
            return records.ContainsKey(name);
        }

        public ObjectId Add(SymbolTableRecord record)
        {
            // In this stub a name already in the table silently replaces the old entry, whereas
            // AutoCAD throws eDuplicateRecordName.
            records[record.Name] = ObjectId.Database.Add(record, this);
            return record.ObjectId;
        }

        internal override void RemoveEntry(ObjectId id)
        {
            foreach (string name in records.Where(r => r.Value == id).Select(r => r.Key).ToList())
                records.Remove(name);
        }

        public IEnumerator GetEnumerator()
        {
            return records.Values.ToList().GetEnumerator();
        }
    }

    public class BlockTable : SymbolTable
    {
    }

    public class LayerTable : SymbolTable
    {
    }

    public class RegAppTable : SymbolTable
    {
    }

    public class ViewTable : SymbolTable
    {
    }

    public class UcsTable : SymbolTable
    {
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; }
        public bool IsLocked { get; set; }
    }

    public class RegAppTableRecord : SymbolTableRecord
    {
    }

    public class ViewTableRecord : SymbolTableRecord
    {
        public Point3d Target { get; set; }
        public Point2d CenterPoint { get; set; }
        public Vector3d ViewDirection { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public ObjectId LiveSection { get; set; }
        public ObjectId VisualStyleId { get; set; }
    }

    public class UcsTableRecord : SymbolTableRecord
    {
        public Point3d Origin { get; set; }
        public Vector3d XAxis { get; set; }
        public Vector3d YAxis { get; set; }
    }

    public class BlockTableRecord : SymbolTableRecord
    {
        public const string ModelSpace = "*Model_Space";

        private readonly List<ObjectId> entities = new List<ObjectId>();

        internal Database XrefDatabase;

        public UnitsValue Units { get; set; }
        public string PathName { get; set; }

        public ObjectId AppendEntity(Entity entity)
        {
            Database database = ObjectId.Database;
            if (entity.Layer == null)
                entity.Layer = ((LayerTableRecord)database.Find(database.Clayer)).Name;
            entities.Add(database.Add(entity, this));
            database.RaiseObjectAppended(entity);
            return entity.ObjectId;
        }

        internal override void RemoveEntry(ObjectId id)
        {
            entities.Remove(id);
        }

        public BlockTableRecordEnumerator GetEnumerator()
        {
            return new BlockTableRecordEnumerator(entities.ToList());
        }
    }

    public sealed class BlockTableRecordEnumerator : IDisposable
    {
        private readonly List<ObjectId> ids;
        private int index = -1;

        internal BlockTableRecordEnumerator(List<ObjectId> ids)
        {
            this.ids = ids;
        }

        public ObjectId Current => ids[index];

        public bool MoveNext()
        {
            return ++index < ids.Count;
        }

        public void Dispose()
        {
        }
    }

    public struct DBDictionaryEntry
    {
        internal DBDictionaryEntry(string key, ObjectId value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public ObjectId Value { get; }
    }

    public class DBDictionary : DBObject, IEnumerable
    {
        private readonly Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(string name)
        {
            return entries.ContainsKey(name);
        }

        public ObjectId GetAt(string name)
        {
            return Contains(name) ? entries[name] : throw new Exception("eKeyNotFound");
        }

        public ObjectId SetAt(string name, DBObject obj)
        {
            entries[name] = ObjectId.Database.Add(obj, this);
            return obj.ObjectId;
        }

        public void Remove(ObjectId id)
        {
            RemoveEntry(id);
        }

        internal override void RemoveEntry(ObjectId id)
        {
            foreach (string name in entries.Where(e => e.Value == id).Select(e => e.Key).ToList())
                entries.Remove(name);
        }

        public IEnumerator GetEnumerator()
        {
            return entries.Select(e => new DBDictionaryEntry(e.Key, e.Value)).ToList().GetEnumerator();
        }
    }

    public enum DxfCode : short
    {
        Start = 0,
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }
    }

    /// <summary>
    /// This stub derives from List, whereas AutoCAD's ResultBuffer is not a list and offers Add and
    /// AsArray instead.
    /// </summary>
    public class ResultBuffer : List<TypedValue>, IDisposable
    {
        /// <summary>
        /// This stub frees nothing, whereas AutoCAD's ResultBuffer releases its unmanaged buffer
        /// when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
