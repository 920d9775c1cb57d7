// Stand-in for the AutoCAD .NET API (Autodesk.AutoCAD.ApplicationServices): one document, its command line on standard output, modal dialogs and system variables.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public enum DocumentLockMode { NotLocked, Write }

    public class DocumentLock : IDisposable
    {
        private Document document;

        internal DocumentLock(Document document)
        {
            this.document = document;
        }

        public void Dispose()
        {
            if (document != null)
                document.Locks--;
            document = null;
        }
    }

    public class CommandEventArgs : EventArgs
    {
        internal CommandEventArgs(string globalCommandName)
        {
            GlobalCommandName = globalCommandName;
        }

        public string GlobalCommandName { get; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class Document
    {
        private readonly object commandLine = new object();

        internal Document()
        {
            Database = new Database();
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        internal string ActiveCommand = "";
        internal string CurrentView;
        internal int Locks;

        public event CommandEventHandler CommandWillStart;

        public DocumentLock LockDocument()
        {
            Locks++;
            return new DocumentLock(this);
        }

        public DocumentLockMode LockMode()
        {
            return Locks == 0 ? DocumentLockMode.NotLocked : DocumentLockMode.Write;
        }

        /// <summary>
        /// Runs the text at once and echoes it to standard output, unlike AutoCAD, which queues it
        /// to run once the command line is idle. The activate, wrapUpInactiveDoc and echoCommand
        /// flags are ignored, and text starting with a parenthesis is skipped, not evaluated.
        /// </summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            lock (commandLine)
            {
                Console.Write(command.Replace('\r', '\n'));
                Execute(command);
            }
        }

        internal void Execute(string text)
        {
            if (text.TrimStart().StartsWith("("))
                return;
            string[] inputs = text.Split('\r', '\n', ' ');
            int count = inputs[inputs.Length - 1].Length == 0 ? inputs.Length - 1 : inputs.Length;
            for (int i = 0; i < count; i++)
            {
                if (inputs[i].Length == 0)
                    ActiveCommand = "";
                else if (ActiveCommand.Length == 0)
                {
                    ActiveCommand = inputs[i].ToUpperInvariant();
                    CommandWillStart?.Invoke(this, new CommandEventArgs(ActiveCommand));
                }
            }
        }
    }

    public class DocumentCollectionEventArgs : EventArgs
    {
        internal DocumentCollectionEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentCollection
    {
        public event DocumentCollectionEventHandler DocumentCreated;

        public Document MdiActiveDocument { get; set; }

        /// <summary>
        /// The template file name is ignored: every new document starts from an empty Database.
        /// </summary>
        public Document Add(string templateFileName)
        {
            Document document = new Document();
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(document));
            return document;
        }
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;

        public static DialogResult ShowModalDialog(Form formToShow) => Core.Application.ShowModalDialog(formToShow);

        public static void ShowAlertDialog(string message) => Core.Application.ShowAlertDialog(message);

        public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        private static readonly Dictionary<string, object> systemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "COLORTHEME", (short)0 },
            { "PSOLHEIGHT", 80.0 },
            { "PSOLWIDTH", 5.0 }
        };

        static Application()
        {
            DocumentManager = new DocumentCollection();
            DocumentManager.MdiActiveDocument = DocumentManager.Add("acadiso.dwt");
        }

        public static DocumentCollection DocumentManager { get; }

        public static DialogResult ShowModalDialog(Form formToShow)
        {
            return formToShow.ShowDialog();
        }

        /// <summary>
        /// Prints the message to standard output instead of showing AutoCAD's alert box.
        /// </summary>
        public static void ShowAlertDialog(string message)
        {
            Console.WriteLine(message);
        }

        public static object GetSystemVariable(string name)
        {
            if (string.Equals(name, "CMDNAMES", StringComparison.OrdinalIgnoreCase))
                return DocumentManager.MdiActiveDocument.ActiveCommand;
            return systemVariables[name];
        }
    }
}
