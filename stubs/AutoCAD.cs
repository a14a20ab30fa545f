// A plain stand-in for AutoCAD's .NET API, which exists only inside AutoCAD:
// an in-memory drawing with the members that PdfMerger and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.Runtime
{
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }

    public class Document
    {
        public Database Database { get; } = new Database();
        public Editor Editor { get; } = new Editor();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        /// <summary>
        /// This stub writes to the console, whereas AutoCAD's Editor writes to its command line.
        /// </summary>
        public void WriteMessage(string message) => Console.Write(message);
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    public struct ObjectId
    {
        internal object Target;
    }

    public class DBDictionary
    {
        private readonly Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>();

        public bool Contains(string key) => entries.ContainsKey(key);
        public ObjectId GetAt(string key) => entries[key];
        public ObjectId SetAt(string key, object value) => entries[key] = new ObjectId { Target = value };
    }

    public class Xrecord
    {
        public ResultBuffer Data { get; set; }
    }

    public class ResultBuffer : IEnumerable
    {
        private readonly TypedValue[] values;

        public ResultBuffer(params TypedValue[] values) => this.values = values;
        public IEnumerator GetEnumerator() => values.GetEnumerator();
    }

    public struct TypedValue
    {
        /// <summary>
        /// The type code is dropped here, unlike AutoCAD, whose TypedValue keeps it in TypeCode.
        /// </summary>
        public TypedValue(int typeCode, object value) => Value = value;
        public object Value { get; }
    }

    public class Database
    {
        public ObjectId NamedObjectsDictionaryId { get; } = new ObjectId { Target = new DBDictionary() };
        public TransactionManager TransactionManager { get; } = new TransactionManager();
    }

    public class TransactionManager
    {
        public Transaction StartTransaction() => new Transaction();
    }

    public class Transaction : IDisposable
    {
        public object GetObject(ObjectId id, OpenMode mode) => id.Target;

        /// <summary>
        /// This Commit does nothing, whereas AutoCAD's commit saves the transaction's changes.
        /// </summary>
        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }
}
