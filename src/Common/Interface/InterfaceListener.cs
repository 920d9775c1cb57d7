/*
 * Watches the interface file named in the settings and turns each new element in it into an event.
 * Point elements go to OnPointPicked with their first point's text, and all others go to
 * OnNewElement. Subscribing to either event starts or restarts the watcher, and each change
 * rereads the whole file with retries. One lock guards the watcher and the set of raised elements,
 * so an element with the same uuid and time fires only once. Handlers run on the
 * SynchronizingObject's thread when one is set and not disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;

namespace TELRINEX.Common.Interface
{
    public static class InterfaceListener
    {
        private const string POINT_TYPE = "point";

        /// <summary>
        /// Overwritten with the version attribute of every interface document that is read.
        /// </summary>
        public static decimal LSE_VERSION = 3.4m;
        /// <summary>
        /// When set to a live control, handlers are marshalled to its thread; otherwise they run on
        /// the watcher's callback thread.
        /// </summary>
        public static ISynchronizeInvoke SynchronizingObject;

        private static readonly object listenerLock = new object();
        /// <summary>
        /// Keys are uuid|time. The set is never cleared, so an element rewritten with an unchanged
        /// time stays silent even after the watcher is recreated.
        /// </summary>
        private static readonly HashSet<string> raised = new HashSet<string>();
        private static FileSystemWatcher watcher;
        private static string watchedPath;
        private static Action<string, LSEElement> pointPicked;
        private static Action<LSEElement> newElement;

        public static event Action<string, LSEElement> OnPointPicked
        {
            // Start runs before the handler is added, so every subscription rereads the settings
            // and picks up a changed InterfacePath.
            add { Start(); pointPicked += value; }
            remove { pointPicked -= value; }
        }

        public static event Action<LSEElement> OnNewElement
        {
            add { Start(); newElement += value; }
            remove { newElement -= value; }
        }

        private static void Start()
        {
            // With no path configured no watcher is created. Handlers are still kept and will fire
            // once a later subscription finds a path.
            string path = TELRINEXSettings.ReadSettings()?.InterfacePath;
            if (string.IsNullOrEmpty(path))
                return;
            // Normalising to a full path lets the same-path check below compare like with like.
            path = Path.GetFullPath(path);
            lock (listenerLock)
            {
                // A repeat subscription for the same file reuses the running watcher.
                if (watcher != null && watchedPath == path)
                    return;
                // Stop(false) disposes the old watcher but keeps the handlers; the nested lock is
                // allowed because Monitor locks are re-entrant.
                Stop(false);
                watchedPath = path;
                // Watches the directory filtered to the file's name. Created and Renamed also
                // trigger a read, which covers the file being replaced instead of written in
                // place.
                watcher = new FileSystemWatcher(Path.GetDirectoryName(path), Path.GetFileName(path))
                {
                    NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size | NotifyFilters.FileName
                };
                watcher.Changed += Watcher_Changed;
                watcher.Created += Watcher_Changed;
                watcher.Renamed += Watcher_Changed;
                watcher.EnableRaisingEvents = true;
            }
        }

        public static void Stop(bool removeHandlers)
        {
            lock (listenerLock)
            {
                if (watcher != null)
                {
                    watcher.EnableRaisingEvents = false;
                    watcher.Dispose();
                    watcher = null;
                }
                if (removeHandlers)
                {
                    pointPicked = null;
                    newElement = null;
                }
            }
        }

        private static void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            LSE document = Read(e.FullPath);
            if (document?.Element == null)
                return;
            LSE_VERSION = document.version;
            foreach (LSEElement element in document.Element)
            {
                lock (listenerLock)
                {
                    // Events from a replaced watcher are dropped by comparing the sender, and a
                    // false result from Add skips elements already raised.
                    if (sender != watcher || !raised.Add(element.uuid + "|" + element.time))
                        continue;
                }
                // Raising outside the lock means handlers never run while holding it.
                Raise(element);
            }
        }

        private static LSE Read(string path)
        {
            // Up to 10 attempts 100 ms apart, about one second in all. Parse errors retry too,
            // since a half-written file fails to deserialize.
            for (int attempt = 0; attempt < 10; attempt++)
            {
                try
                {
                    // Sharing ReadWrite and Delete lets the writing program keep the file open, or
                    // replace it, while it is being read.
                    using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                        return Serializer.Deserialize<LSE>(reader.ReadToEnd());
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException)
                {
                    Thread.Sleep(100);
                }
            }
            Log.Write("Interface file could not be read: " + path);
            return null;
        }

        private static void Raise(LSEElement element)
        {
            // The delegates are read when the action runs, so a handler removed before marshalling
            // is not called.
            Action raise = () =>
            {
                if (element.type == POINT_TYPE)
                    pointPicked?.Invoke(element.Geometry.Point3d[0].Value, element);
                else
                    newElement?.Invoke(element);
            };
            try
            {
                ISynchronizeInvoke sync = SynchronizingObject;
                // A disposed form cannot Invoke, so handlers then run on the current thread
                // instead.
                if (sync is Control control && control.IsDisposed)
                    sync = null;
                // Invoke blocks until the UI thread has run the handlers, so elements are handled
                // in file order.
                if (sync != null && sync.InvokeRequired)
                    sync.Invoke(raise, null);
                else
                    raise();
            }
            catch (Exception ex)
            {
                // Handler and marshalling exceptions are logged, so one failure does not stop the
                // remaining elements.
                Log.Write(ex.ToString());
            }
        }
    }
}
