// Stand-in for the AutoCAD .NET API (Autodesk.AutoCAD.EditorInput): prompts are printed to standard output and answered by a line of standard input.
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, OK = 5100, Error = -5001, Cancel = -5002 }

    public class PromptOptions
    {
        public PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }

    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message)
        {
        }
    }

    public class PromptEntityOptions : PromptOptions
    {
        private string rejectMessage = "";
        private Type allowedClass = typeof(Entity);

        public PromptEntityOptions(string message) : base(message)
        {
        }

        public void SetRejectMessage(string message)
        {
            rejectMessage = message;
        }

        /// <summary>
        /// exactMatch is ignored, and each call replaces the allowed class instead of adding to it,
        /// so only the last type is accepted.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch)
        {
            allowedClass = type;
        }

        internal bool Accepts(DBObject obj, Editor editor)
        {
            if (allowedClass.IsInstanceOfType(obj))
                return true;
            editor.WriteMessage(rejectMessage);
            return false;
        }
    }

    public class PromptSelectionOptions
    {
        public bool SingleOnly { get; set; }
        public bool SinglePickInSpace { get; set; }
        public bool ForceSubSelections { get; set; }
        public string MessageForAdding { get; set; } = "Select objects: ";
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult)
        {
            Status = status;
            StringResult = stringResult;
        }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId objectId) : base(status, "")
        {
            ObjectId = objectId;
        }

        public ObjectId ObjectId { get; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(SelectionSet value)
        {
            Status = value == null ? PromptStatus.Error : PromptStatus.OK;
            Value = value;
        }

        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class SelectedSubObject
    {
        internal SelectedSubObject(FullSubentityPath path)
        {
            FullSubentityPath = path;
        }

        public FullSubentityPath FullSubentityPath { get; }
    }

    public class SelectedObject
    {
        private readonly SubentityId subentityId;

        internal SelectedObject(ObjectId objectId, SubentityId subentityId)
        {
            ObjectId = objectId;
            this.subentityId = subentityId;
        }

        public ObjectId ObjectId { get; }

        public SelectedSubObject[] GetSubentities()
        {
            return new[] { new SelectedSubObject(new FullSubentityPath(new[] { ObjectId }, subentityId)) };
        }
    }

    public class SelectionSet
    {
        private readonly SelectedObject[] objects;

        internal SelectionSet(SelectedObject[] objects)
        {
            this.objects = objects;
        }

        public SelectedObject this[int index] => objects[index];

        public ObjectId[] GetObjectIds()
        {
            return objects.Select(o => o.ObjectId).ToArray();
        }
    }

    public class SelectionFilter
    {
        internal readonly TypedValue[] Values;

        public SelectionFilter(TypedValue[] values)
        {
            Values = values;
        }
    }

    public class Editor
    {
        private readonly Document document;

        internal Editor(Document document)
        {
            this.document = document;
        }

        public void WriteMessage(string message)
        {
            Console.Write(message);
        }

        private string Prompt(string message)
        {
            WriteMessage(message);
            string line = Console.In.ReadLine();
            Console.WriteLine(line);
            return string.IsNullOrEmpty(line) ? null : line.Trim();
        }

        private ObjectId FindHandle(string text)
        {
            long.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long handle);
            ObjectId id = new ObjectId(document.Database, handle);
            return id.IsValid ? id : ObjectId.Null;
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            string line = Prompt(options.Message);
            return new PromptResult(line == null ? PromptStatus.Cancel : PromptStatus.OK, line ?? "");
        }

        /// <summary>
        /// The entity is typed as a hexadecimal handle rather than picked. An unknown handle or a
        /// rejected type just prompts again; an empty line cancels.
        /// </summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string line = Prompt(options.Message);
                if (line == null)
                    return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null);
                ObjectId id = FindHandle(line);
                if (!id.IsNull && options.Accepts(document.Database.Find(id), this))
                    return new PromptEntityResult(PromptStatus.OK, id);
            }
        }

        /// <summary>
        /// Only MessageForAdding is used. The line is a hexadecimal handle, optionally followed by
        /// a face index, and gives at most one object.
        /// </summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            string line = Prompt(options.MessageForAdding);
            if (line == null)
                return new PromptSelectionResult(null);
            string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            ObjectId id = FindHandle(parts[0]);
            if (id.IsNull)
                return new PromptSelectionResult(null);
            SubentityId face = parts.Length > 1 ? new SubentityId(SubentityType.Face, new IntPtr(int.Parse(parts[1], CultureInfo.InvariantCulture))) : new SubentityId();
            return new PromptSelectionResult(new SelectionSet(new[] { new SelectedObject(id, face) }));
        }

        /// <summary>
        /// Only the first type-code-0 value of the filter is used and the other codes are ignored,
        /// unlike AutoCAD, which applies the whole filter.
        /// </summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            string dxfName = filter.Values.Where(v => v.TypeCode == 0).Select(v => v.Value.ToString()).FirstOrDefault();
            SelectedObject[] found = document.Database.All<Entity>()
                .Where(e => dxfName == null || string.Equals(e.DxfName, dxfName, StringComparison.OrdinalIgnoreCase))
                .Select(e => new SelectedObject(e.ObjectId, new SubentityId())).ToArray();
            return new PromptSelectionResult(found.Length == 0 ? null : new SelectionSet(found));
        }

        /// <summary>
        /// Does nothing, unlike AutoCAD, which sets the pickfirst selection.
        /// </summary>
        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
        }

        public void SetCurrentView(ViewTableRecord value)
        {
            document.CurrentView = value.Name;
        }
    }
}
