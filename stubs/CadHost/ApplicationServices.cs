// Host stand-in: the application, its one open document and the system variables, a table of
// values. Not the CAD host.
using System;
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZwSoft.ZwCAD.ApplicationServices
{
    public static class Application
    {
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static object GetSystemVariable(string name)
        {
            object value;
            return variables.TryGetValue(name, out value) ? value : null;
        }

        public static void SetSystemVariable(string name, object value) { variables[name] = value; }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; } = new Document();
    }

    public class Document
    {
        public Document()
        {
            Editor = new Editor(Database);
            TransactionManager = new TransactionManager(Database);
        }

        public Database Database { get; } = new Database();
        public Editor Editor { get; }
        public TransactionManager TransactionManager { get; }
        /// <summary>
        /// LockDocument takes no lock in this stub and its Dispose does nothing, unlike the host,
        /// which keeps the document locked until the lock is disposed.
        /// </summary>
        public DocumentLock LockDocument() => new DocumentLock();
    }

    public class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }
}
