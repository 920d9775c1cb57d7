using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using Application = System.Windows.Forms.Application;
using CadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ELNERIO.Tests
{
    /// <summary>The drawing, the interface file and the dialogs as a test drives them.</summary>
    static class Cad
    {
        internal static readonly string Dir = Path.Combine(Path.GetTempPath(), "oblera-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        internal static readonly string InterfaceFile = Path.Combine(Dir, "oblera4cad.lse");
        private static int counter;

        static Cad()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Dir, "config"));
        }

        internal static Document NewDrawing(bool importAsDwg = false)
        {
            TELRINEXSettings.WriteSettings(new SettingInfo { InterfacePath = InterfaceFile, PlaySound = false, ImportAsDwg = importAsDwg });
            Document document = CadApplication.DocumentManager.Add("");
            CadApplication.DocumentManager.MdiActiveDocument = document;
            return document;
        }

        internal static List<T> All<T>(Database db) where T : Entity
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable blockTable = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                BlockTableRecord modelSpace = (BlockTableRecord)tr.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                List<T> found = new List<T>();
                foreach (ObjectId id in modelSpace)
                    if (tr.GetObject(id, OpenMode.ForRead) is T entity)
                        found.Add(entity);
                return found;
            }
        }

        internal static T Table<T>(Database db, Func<Database, ObjectId> id) where T : DBObject
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return (T)tr.GetObject(id(db), OpenMode.ForRead);
        }

        internal static StringWriter Captured = new StringWriter();

        internal static string Output(Action action, string input = "")
        {
            TextWriter output = Console.Out;
            StringWriter writer = Captured = new StringWriter();
            Console.SetOut(writer);
            Console.SetIn(new StringReader(input));
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
            }
            return writer.ToString();
        }

        internal static void Run(object command)
        {
            try
            {
                command.GetType().GetMethod("_RunCommand", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(command, null);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        internal static object Call(Type type, string method, object target = null, params object[] args)
        {
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).Invoke(target, args);
        }

        internal static string Send(string elements, string version = "3.4")
        {
            using (StreamWriter writer = new StreamWriter(new FileStream(InterfaceFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete)))
                writer.Write("<LSE version=\"" + version + "\">" + elements + "</LSE>");
            return elements;
        }

        internal static string Point(string xyz, string origin = "0 0 100")
        {
            counter++;
            return "<Element type=\"point\" uuid=\"p" + counter + "\" time=\"" + counter + "\"><Geometry><Origin3d>" + origin + "</Origin3d><Point3d>" + xyz + "</Point3d></Geometry></Element>";
        }

        /// <summary>Picks a point in ObleRa and waits until the listener has handed it on.</summary>
        internal static void Pick(string xyz, string origin = "0 0 100")
        {
            bool delivered = false;
            Action<string, LSEElement> handler = (p, e) => delivered = true;
            InterfaceListener.OnPointPicked += handler;
            Send(Point(xyz, origin));
            Xunit.Assert.True(Until(() => delivered));
            InterfaceListener.OnPointPicked -= handler;
        }

        /// <summary>Connects as ObleRa_CONNECT_OBLERA does, with the ribbon's connect button that CreateButtons would make; disconnects and clears the modes after.</summary>
        internal static void Connected(Action action)
        {
            typeof(Buttons).GetField("btnConnect_oblera", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Autodesk.Windows.RibbonButton());
            Command.CONNECT_OBLERA.Connect();
            try
            {
                action();
            }
            finally
            {
                Command.CONNECT_OBLERA.Disconnect();
                Command.CONNECT_OBLERA.Is_LockOrFixX = Command.CONNECT_OBLERA.Is_LockOrFixY = Command.CONNECT_OBLERA.Is_LockOrFixZ = false;
                Command.CONNECT_OBLERA.SetZ = Command.CONNECT_OBLERA.Is_2D = Command.CONNECT_OBLERA.P_XY_Z = false;
                Command.CONNECT_OBLERA.LockOrFix = Command.LockOrFix.Lock;
                Command.CONNECT_OBLERA.Z_Coordinate = 0;
            }
        }

        internal static LSEElement Parse(string type, string body, string version = "3.4")
        {
            InterfaceListener.LSE_VERSION = decimal.Parse(version, System.Globalization.CultureInfo.InvariantCulture);
            return Serializer.Deserialize<LSE>("<LSE><Element type=\"" + type + "\" uuid=\"u\" name=\"E\">" + body + "</Element></LSE>").Element[0];
        }

        internal static string DataFile(string name)
        {
            return Path.Combine(Dir, "config", "TELRINEX", "ObleRa", name);
        }

        internal static string Tile(string file, string leftBottom, string leftUpper, string rightBottom, string rightUpper)
        {
            Write(file, "png");
            return "<Tile FilePath=\"" + file + "\" CornerLeftBottom=\"" + leftBottom + "\" CornerLeftUpper=\"" + leftUpper + "\" CornerRightBottom=\"" + rightBottom + "\" CornerRightUpper=\"" + rightUpper + "\"/>";
        }

        internal static void UpdateUrl(string url)
        {
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(typeof(Serializer).Assembly.Location), "Servers.xml"),
                "<Servers><LicenseServer>http://127.0.0.1:48080/licence</LicenseServer><UpdateUrl>" + url + "</UpdateUrl></Servers>");
        }

        /// <summary>Sends one element as ObleRa exports it and returns it as the listener hands it on.</summary>
        internal static LSEElement Element(string type, string body, string version = "3.4", string name = "E")
        {
            LSEElement received = null;
            Action<LSEElement> handler = e => received = e;
            InterfaceListener.OnNewElement += handler;
            counter++;
            Send("<Element type=\"" + type + "\" uuid=\"e" + counter + "\" time=\"" + counter + "\" name=\"" + name + "\">" + body + "</Element>", version);
            Until(() => received != null);
            InterfaceListener.OnNewElement -= handler;
            return received;
        }

        internal static bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>Runs show, which opens modal dialogs; drive is called once for each dialog that opens, which is closed after it.</summary>
        internal static void Dialogs(Action show, Action<Form> drive)
        {
            HashSet<Form> driven = new HashSet<Form>();
            Exception failure = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !driven.Contains(f));
                    if (form == null || failure != null)
                        return;
                    driven.Add(form);
                    try
                    {
                        drive(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    if (!form.IsDisposed && form.Visible)
                        form.Close();
                };
                timer.Start();
                show();
            }
            if (failure != null)
                throw failure;
        }

        internal static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static string Write(string name, string content)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, content);
            return path;
        }
    }
}
