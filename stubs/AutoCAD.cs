// Stand-in for the host: the part of its .NET API (Autodesk.AutoCAD.*) that the plug-in calls, over an
// in-memory drawing. It is not the host; it holds only what src/ calls, plus what a host program and
// the tests need to open a drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// Marks a method as the command typed under the given name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string name) { Name = name; }

        public string Name { get; }
    }

    /// <summary>
    /// The host's runtime error.
    /// </summary>
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;

        /// <summary>
        /// The host's COM application, late bound.
        /// </summary>
        public static object AcadApplication { get; } = new Interop.AcadApplication();

        public static DialogResult ShowModalDialog(Form form) => form.ShowDialog();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; private set; }

        /// <summary>
        /// Opens a new, empty drawing and makes it the active one.
        /// </summary>
        public Document Add() => MdiActiveDocument = new Document();
    }

    public class Document
    {
        internal Document()
        {
            Database = new Database();
            Editor = new Editor(Database);
        }

        public Database Database { get; }

        public Editor Editor { get; }

        /// <summary>
        /// Closes the drawing without saving it; its database starts no more transactions.
        /// </summary>
        public void CloseAndDiscard() { Database.Closed = true; }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }

    public struct ObjectId
    {
        internal ObjectId(Database database, int handle)
        {
            Database = database;
            Handle = handle;
        }

        internal Database Database { get; }

        internal int Handle { get; }

        /// <summary>
        /// Opens the object through the top transaction of its drawing.
        /// </summary>
        public DBObject GetObject(OpenMode mode)
        {
            Transaction top = Database?.TransactionManager.TopTransaction;
            if (top == null)
                throw new Runtime.Exception("No transaction is open");
            return top.GetObject(this, mode);
        }
    }

    public class ObjectIdCollection : List<ObjectId> { }

    public class DBObject
    {
        public ObjectId ObjectId { get; internal set; }

        internal DBObject Copy() => (DBObject)MemberwiseClone();

        /// <summary>
        /// Puts back every field of a copy taken before.
        /// </summary>
        internal void CopyFrom(DBObject copy)
        {
            for (Type type = GetType(); type != typeof(object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(this, field.GetValue(copy));
        }
    }

    /// <summary>
    /// An entity of the drawing, selected by its name.
    /// </summary>
    public class Entity : DBObject
    {
        public Entity(string name) { Name = name; }

        public string Name { get; }
    }

    public class Database
    {
        readonly List<DBObject> objects = new List<DBObject>();

        internal Database()
        {
            TransactionManager = new TransactionManager(this);
            PartsLists = new PartsListCollection(this);
        }

        public TransactionManager TransactionManager { get; }

        internal PartsListCollection PartsLists { get; }

        internal bool Closed { get; set; }

        internal IEnumerable<DBObject> Objects => objects;

        /// <summary>
        /// Adds an object to the drawing and gives it its id.
        /// </summary>
        public ObjectId Add(DBObject obj)
        {
            objects.Add(obj);
            return obj.ObjectId = new ObjectId(this, objects.Count);
        }

        internal DBObject Get(ObjectId id)
        {
            if (id.Database != this || id.Handle < 1 || id.Handle > objects.Count)
                throw new Runtime.Exception("Unknown object id");
            return objects[id.Handle - 1];
        }
    }

    public class TransactionManager
    {
        readonly Stack<Transaction> open = new Stack<Transaction>();

        internal TransactionManager(Database database) { Database = database; }

        internal Database Database { get; }

        internal Transaction TopTransaction => open.Count > 0 ? open.Peek() : null;

        public Transaction StartTransaction()
        {
            if (Database.Closed)
                throw new Runtime.Exception("The drawing is closed");
            open.Push(new Transaction(this));
            return open.Peek();
        }

        internal void End() { open.Pop(); }
    }

    /// <summary>
    /// Keeps a copy of each object opened for write, to put back when it is aborted or disposed
    /// uncommitted. A nested transaction that commits hands its copies on to the one around it.
    /// </summary>
    public class Transaction : IDisposable
    {
        readonly TransactionManager manager;
        readonly Dictionary<DBObject, DBObject> before = new Dictionary<DBObject, DBObject>();
        bool ended;

        internal Transaction(TransactionManager manager) { this.manager = manager; }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject obj = manager.Database.Get(id);
            if (mode == OpenMode.ForWrite && !before.ContainsKey(obj))
                before.Add(obj, obj.Copy());
            return obj;
        }

        public void Commit()
        {
            End();
            Transaction outer = manager.TopTransaction;
            if (outer != null)
                foreach (KeyValuePair<DBObject, DBObject> change in before)
                    if (!outer.before.ContainsKey(change.Key))
                        outer.before.Add(change.Key, change.Value);
        }

        public void Abort()
        {
            End();
            foreach (KeyValuePair<DBObject, DBObject> change in before)
                change.Key.CopyFrom(change.Value);
        }

        public void Dispose()
        {
            if (!ended)
                Abort();
        }

        void End()
        {
            ended = true;
            manager.End();
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { OK, Error, Cancel }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
    }

    public class SelectionSet
    {
        readonly ObjectId[] ids;

        internal SelectionSet(ObjectId[] ids) { this.ids = ids; }

        public ObjectId[] GetObjectIds() => (ObjectId[])ids.Clone();
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, ObjectId[] ids = null)
        {
            Status = status;
            Value = ids == null ? null : new SelectionSet(ids);
        }

        public PromptStatus Status { get; }

        public SelectionSet Value { get; }
    }

    /// <summary>
    /// The command line: standard input and output.
    /// </summary>
    public class Editor
    {
        readonly Database database;
        ObjectId[] pickfirst = new ObjectId[0];

        internal Editor(Database database) { this.database = database; }

        /// <summary>
        /// The pickfirst set, or Error when nothing is preselected.
        /// </summary>
        public PromptSelectionResult SelectImplied() => Selected(pickfirst);

        public void SetImpliedSelection(ObjectId[] ids) { pickfirst = (ObjectId[])ids.Clone(); }

        /// <summary>
        /// Selects the entities whose names are typed on one line: some found, OK; none, Error;
        /// end of input, Cancel.
        /// </summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            WriteMessage(options.MessageForAdding);
            string line = Console.In.ReadLine();
            if (line == null)
                return new PromptSelectionResult(PromptStatus.Cancel);
            ObjectId[] ids = line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .SelectMany(name => database.Objects.OfType<Entity>().Where(entity => entity.Name == name))
                .Select(entity => entity.ObjectId).ToArray();
            return Selected(ids);
        }

        static PromptSelectionResult Selected(ObjectId[] ids) =>
            ids.Length > 0 ? new PromptSelectionResult(PromptStatus.OK, ids) : new PromptSelectionResult(PromptStatus.Error);

        public void WriteMessage(string message) { Console.Write(message); }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    /// <summary>
    /// The host's COM application.
    /// </summary>
    public class AcadApplication
    {
        /// <summary>
        /// Makes the COM object of a class registered under the ProgID; an unregistered one throws.
        /// </summary>
        public dynamic GetInterfaceObject(string progId)
        {
            Type type = typeof(AcadApplication).Assembly.GetTypes()
                .FirstOrDefault(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
            if (type == null)
                throw new COMException("Class not registered: " + progId);
            return Activator.CreateInstance(type);
        }
    }
}
