using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Windows;
using ELNERIO.Clss;
using ELNERIO.Clss._4CAD;
using ELNERIO.Command;
using ELNERIO.Views;
using PCViews;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Clss.Packages;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using Xunit;

namespace ELNERIO.Tests
{
    /// <summary>One test a job of the plug-in, as the host and ObleRa drive it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Load.lsp is read from and restored to the folder the App assembly was loaded from.
        /// </summary>
        private static readonly string PluginDir = Path.GetDirectoryName(typeof(App).Assembly.Location);

        /// <summary>
        /// Only the z of the first two control points varies; the other four points are the same
        /// for every section built here.
        /// </summary>
        private static string Controls(string z0, string z1)
        {
            return "<Controls><Point3d>1 0 " + z0 + "</Point3d><Point3d>0 0 " + z1 + "</Point3d><Point3d>1 1 1</Point3d><Point3d>1 -1 1</Point3d><Point3d>1 0 2</Point3d><Point3d>1 0 0</Point3d></Controls>";
        }

        /// <summary>
        /// Two tiles side by side: the second starts at x = 1, which lands at x = 1000 in the
        /// drawing. That is the factor of 1000 every coordinate check below relies on.
        /// </summary>
        private static LSEElement Section(string name, string z1 = "1")
        {
            string tiles = Cad.Write(name + ".lse", "<LSE version=\"3.4\"><Sheets><Sheet>" + Cad.Tile(name + "_1.png", "0 0 0", "0 0 1", "1 0 0", "1 0 1")
                + Cad.Tile(name + "_2.png", "1 0 0", "1 0 1", "2 0 0", "2 0 1") + "</Sheet></Sheets></LSE>");
            return Cad.Element("section", "<Process><References><FilePath>" + tiles + "</FilePath></References></Process><Geometry>" + Controls("0", z1) + "</Geometry>", name: name);
        }

        [Fact]
        public void InitializeSetsPluginInfoLicenceLetterAndLogNameBeforeTheRibbon()
        {
            // Initialize is expected to throw once it reaches the ribbon, so the three values
            // checked after it must already have been set before that point.
            Assert.ThrowsAny<Exception>(() => new App().Initialize());
            Assert.Equal("4AutoCAD", PluginInfo.plugin);
            Assert.Equal("A", LicenseInfo.plugin);
            Assert.Equal("ObleRa4AutoCAD.log", Log.LOG_FILE_NAME);
        }

        [Fact]
        public void AboutShowsNameVersionAndLicence()
        {
            PluginInfo.plugin = "4AutoCAD";
            string[] texts = null;
            Cad.Dialogs(Commands.ELNERIO_ABOUT, f => texts = new[] { "lbName", "lbVersion", "lbLicense" }.Select(n => Cad.Control<Label>(f, n).Text).ToArray());
            Assert.Equal(new[] { "ObleRa 4AutoCAD", "Version " + typeof(App).Assembly.GetName().Version, "No valid licence" }, texts);
        }

        [Fact]
        public void ActivationWithoutLicenceFileIsRefusedAndGuardedCommandsToo()
        {
            Cad.NewDrawing();
            // With no license.xml, activation and every guarded command must both report, and
            // neither may succeed.
            File.Delete(Cad.DataFile("license.xml"));
            string output = Cad.Output(() =>
            {
                Commands.ELNERIO_ACTIVE();
                Commands.ELNERIO_CONNECT_OBLERA();
            });
            Assert.Contains("No license file was found! You also have no time left on Evaluation Mode!", output);
            Assert.Contains("ObleRa License is not valid", output);
        }

        [Fact]
        public void OptionsWriteWhatWasSetReadItBackAndRewriteLoadLsp()
        {
            // The drawing starts with import as DWG on, so reading back false proves the dialog
            // wrote the change.
            Cad.NewDrawing(importAsDwg: true);
            string loadLsp = Path.Combine(PluginDir, "Load.lsp");
            string original = File.ReadAllText(loadLsp);
            try
            {
                Cad.Dialogs(Commands.ELNERIO_OPTIONS, f =>
                {
                    Cad.Control<ComboBox>(f, "ImportAs").SelectedItem = "Images";
                    Cad.Control<CheckBox>(f, "BuildUCS").Checked = false;
                    Cad.Control<ComboBox>(f, "cbLanguage").SelectedItem = "Deutsch";
                });
                SettingInfo info = TELRINEXSettings.ReadSettings();
                // The interface path was not touched in the dialog and must come back unchanged.
                Assert.Equal(new object[] { "Deutsch", Cad.InterfaceFile, false, false }, new object[] { info.Language, info.InterfacePath, info.ImportAsDwg, info.BuildUCSOption });
                Assert.Contains("PC_Tools_DE", File.ReadAllText(loadLsp));
                Assert.Contains("Deutsch", TELRINEX.Common.Statistic.StatisticsHelper.Statistics().System.Languages);
                string[] shown = null;
                Cad.Dialogs(Commands.ELNERIO_OPTIONS, f =>
                {
                    // Only the first form seen fills this; forms passed to the callback later
                    // leave it as it was.
                    shown = shown ?? new[] { f.Text, Cad.Control<ComboBox>(f, "ImportAs").Text, Cad.Control<TextBox>(f, "txtObleRaPath").Text };
                    if (f is FrmSettings)
                        Cad.Dialogs(Cad.Control<Button>(f, "btnBrowse").PerformClick, d => { });
                });
                // The title is German because the first dialog switched the language to Deutsch.
                Assert.Equal(new[] { "ObleRa Optionen", "Images", Cad.InterfaceFile }, shown);
                // Closing the browse dialog without a choice must leave the stored interface path
                // as it was.
                Assert.Equal(Cad.InterfaceFile, TELRINEXSettings.ReadSettings().InterfacePath);
            }
            finally
            {
                // The options dialog rewrites Load.lsp in the plug-in folder, so it is put back
                // for the tests that follow.
                File.WriteAllText(loadLsp, original);
                Cad.NewDrawing();
            }
        }

        [Fact]
        public void SectionAsImagesInsertsTilesSectionViewAndUcs()
        {
            Document doc = Cad.NewDrawing();
            Database db = doc.Database;
            LSEElement section = Section("sec1");
            string output = Cad.Output(() => ObleRaCommandProcessor.Insert(section));
            // Insert must release the document lock before it returns.
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
            Assert.Equal(2, Cad.All<RasterImage>(db).Count);
            Assert.Equal(new Point3d(1000, 0, 0), Cad.All<RasterImage>(db)[1].Orientation.Origin);
            Assert.Equal("sec1", Assert.Single(Cad.All<Section>(db)).Name);
            Assert.True(Cad.Table<ViewTable>(db, d => d.ViewTableId).Has("sec1_View"));
            Assert.True(Cad.Table<UcsTable>(db, d => d.UcsTableId).Has("sec1"));
            // The UCS named after the section is restored through a typed _UCS command.
            Assert.Contains("_UCS\nNA\nR\nsec1\n", output);
            Cad.Output(() => ObleRaCommandProcessor.Delete(section));
            Assert.Empty(Cad.All<RasterImage>(db));
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
        }

        [Fact]
        public void SectionAsDwgAttachesTheLayoutXrefAndDeleteDetachesIt()
        {
            Document doc = Cad.NewDrawing(importAsDwg: true);
            Database db = doc.Database;
            // This section is given "0" for the second control point's z instead of the default
            // "1", and its UCS origin is expected at z 1000 rather than the origin.
            LSEElement layout = Section("secl", "0");
            LSEElement section = Section("secd");
            // A placeholder layout DWG is written for each section under the name
            // "<section>_layout.dwg".
            Cad.Write("secl_layout.dwg", "dwg");
            Cad.Write("secd_layout.dwg", "dwg");
            Cad.Output(() => ObleRaCommandProcessor.Insert(layout));
            Cad.Output(() => ObleRaCommandProcessor.Insert(section));
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
            UcsTable ucs = Cad.Table<UcsTable>(db, d => d.UcsTableId);
            Assert.Equal(new[] { new Point3d(0, 0, 1000), Point3d.Origin }, new[] { "secl", "secd" }.Select(n => Cad.Table<UcsTableRecord>(db, d => ucs[n]).Origin));
            BlockTable blocks = Cad.Table<BlockTable>(db, d => d.BlockTableId);
            // One block reference per section, in insertion order, and no raster images in DWG
            // mode.
            Assert.Equal(new[] { blocks["secl"], blocks["secd"] }, Cad.All<BlockReference>(db).Select(r => r.BlockTableRecord));
            Assert.Empty(Cad.All<RasterImage>(db));
            Cad.Output(() => ObleRaCommandProcessor.Delete(section));
            // Deleting one section detaches only its own block; the other section's reference
            // stays.
            Assert.False(blocks.Has("secd"));
            Assert.Equal(blocks["secl"], Assert.Single(Cad.All<BlockReference>(db)).BlockTableRecord);
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
        }

        [Fact]
        public void PointCloudCallsLoadPCloudWithItsUnit()
        {
            Document doc = Cad.NewDrawing();
            LSEElement cloud = Cad.Element("cloudexport", "<Process><References><FilePath>/data/scan.rcp</FilePath></References></Process><Export unit=\"centimeter\"/>");
            // The unit reaches Lisp as a one-letter code: centimeter gives "C" here and meter
            // gives "E" below.
            Assert.Contains("(PC:LoadPCloud \"/data/scan.rcp\" \"C\" \"\")", Cad.Output(() => ObleRaCommandProcessor.Insert(cloud)));
            LSEElement windowsPath = Cad.Element("cloudexport", "<Process><References><FilePath>C:\\data\\scan.rcp</FilePath></References></Process><Export unit=\"meter\"/>");
            // The backslashes of a Windows path are doubled inside the Lisp string; a
            // forward-slash path passes unchanged.
            Assert.Contains("(PC:LoadPCloud \"C:\\\\data\\\\scan.rcp\" \"E\" \"\")", Cad.Output(() => ObleRaCommandProcessor.Insert(windowsPath)));
            ObleRaCommandProcessor.Delete(cloud);
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
        }

        [Fact]
        public void VectorizerGroupMakesLayerAndLinesWithXdataAndDeleteRemovesThem()
        {
            Document doc = Cad.NewDrawing();
            Database db = doc.Database;
            // A group on its own layer, used to show that deleting "Walls" leaves other groups
            // alone.
            LSEElement other = Cad.Element("vectorizergroup", "<Geometry><Point3d id=\"1\">5 5 0</Point3d><Point3d id=\"2\">6 5 0</Point3d><Group><Line pref1=\"1\" pref2=\"2\"/></Group></Geometry>", name: "Other");
            LSEElement group = Cad.Element("vectorizergroup", "<Geometry><Point3d id=\"1\">0 0 0</Point3d><Point3d id=\"2\">1 0 0</Point3d><Point3d id=\"3\">1 1 0</Point3d>"
                + "<Group><Line pref1=\"1\" pref2=\"2\"/><Line pref1=\"2\" pref2=\"3\"/></Group></Geometry>", name: "Walls");
            Cad.Output(() => ObleRaCommandProcessor.Insert(group));
            Cad.Output(() => ObleRaCommandProcessor.Insert(other));
            // Inserting the same group twice is not merged: 2 lines each, 4 in all.
            Cad.Output(() => ObleRaCommandProcessor.Insert(group));
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
            LayerTable layers = Cad.Table<LayerTable>(db, d => d.LayerTableId);
            Assert.True(layers.Has("Walls"));
            Line[] lines = Cad.All<Line>(db).Where(l => l.Layer != "Other").ToArray();
            Assert.Equal(4, lines.Length);
            Assert.All(lines, l => Assert.Equal("Walls", l.Layer));
            // The line's XData holds the application name "Vectorizer" followed by the element's
            // uuid.
            Assert.Equal(new object[] { "Vectorizer", group.uuid }, lines[0].XData.Select(v => v.Value));
            // Point 3 (1 1 0) times 1000 gives (1000, 1000, 0).
            Assert.Equal(new Point3d(1000, 1000, 0), lines[1].EndPoint);
            Cad.Output(() => ObleRaCommandProcessor.Delete(group));
            Assert.False(layers.Has("Walls"));
            // Both copies of "Walls" and their layer are gone, and only the line of "Other" is
            // left.
            Assert.Equal("Other", Assert.Single(Cad.All<Line>(db)).Layer);
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
        }

        [Fact]
        public void MergerImageCoversItsShapeAndDeleteErasesIt()
        {
            Database db = Cad.NewDrawing().Database;
            string image = Cad.Write("merge.png", "png");
            LSEElement merger = Cad.Element("merger", "<Process><References><FilePath>" + image + "</FilePath></References></Process>"
                + "<Geometry><Shape><Point3d u=\"0.5\" v=\"0\"/><Point3d u=\"2\" v=\"0\"/><Point3d u=\"2\" v=\"1\"/><Point3d u=\"0.5\" v=\"1\"/></Shape></Geometry>");
            LSEElement second = Cad.Element("merger", "<Process><References><FilePath>" + image + "</FilePath></References></Process>"
                + "<Geometry><Shape><Point3d u=\"3\" v=\"0\"/><Point3d u=\"4\" v=\"0\"/><Point3d u=\"4\" v=\"1\"/><Point3d u=\"3\" v=\"1\"/></Shape></Geometry>");
            Cad.Output(() => ObleRaCommandProcessor.Insert(merger));
            CoordinateSystem3d placed = Assert.Single(Cad.All<RasterImage>(db)).Orientation;
            // The shape spans u 0.5 to 2 and v 0 to 1, so the origin is (500, 0, 0), the x axis is
            // (2 − 0.5) × 1000 = 1500 long and the y axis is 1000 long.
            Assert.Equal(new object[] { new Point3d(500, 0, 0), new Vector3d(1500, 0, 0), new Vector3d(0, 1000, 0) }, new object[] { placed.Origin, placed.Xaxis, placed.Yaxis });
            Cad.Output(() => ObleRaCommandProcessor.Insert(second));
            // The second shape starts at u = 3, which gives x = 3000.
            Assert.Equal(new Point3d(3000, 0, 0), Cad.All<RasterImage>(db)[1].Orientation.Origin);
            Cad.Output(() => ObleRaCommandProcessor.Delete(merger));
            Assert.Empty(Cad.All<RasterImage>(db));
        }

        [Fact]
        public void UnknownKindIsNotImplementedAndLeavesTheDrawing()
        {
            Database db = Cad.NewDrawing().Database;
            string shown = null;
            // An unsupported kind only shows a message box and adds no entity.
            Cad.Dialogs(() => ObleRaCommandProcessor.Insert(Cad.Parse("annotation", "")), f => shown = f.GetType().Name);
            Assert.Equal("MessageBoxForm", shown);
            Assert.Empty(Cad.All<Entity>(db));
        }

        [Fact]
        public void ConnectedPicksAreTypedInDrawingUnitsAndNotAfterDisconnect()
        {
            Cad.NewDrawing();
            string output = Cad.Output(() =>
            {
                // Only picks made while connected are typed: 1.5 2 3 becomes "1500,2000,3000 ",
                // and the pick after disconnect adds nothing.
                Cad.Connected(() => Cad.Pick("1.5 2 3"));
                Cad.Pick("4 5 6");
            });
            Assert.Contains("Oblera Connected", output);
            Assert.Contains("1500,2000,3000 ", output);
            Assert.DoesNotContain("4000", output);
        }

        [Fact]
        public void ToggleHandlersChangeWhatIsTyped()
        {
            Cad.NewDrawing();
            RibbonToggleButton toggle = new RibbonToggleButton();
            // The handler is private static and bound by name, so renaming it breaks this test.
            toggle.PropertyChanged += (PropertyChangedEventHandler)Delegate.CreateDelegate(typeof(PropertyChangedEventHandler), typeof(Buttons).GetMethod("BtnLockX_PropertyChanged", BindingFlags.NonPublic | BindingFlags.Static));
            string output = Cad.Output(() => Cad.Connected(() =>
            {
                toggle.IsChecked = true;
                Cad.Pick("1 2 3");
                toggle.IsChecked = false;
                Cad.Pick("4 5 6");
            }));
            // With X locked, x is typed as 0; after unlocking, all three axes are typed again.
            Assert.Contains("0,2000,3000 ", output);
            Assert.Contains("4000,5000,6000 ", output);
        }

        [Fact]
        public void SetZReadsTheTypedZ()
        {
            Cad.NewDrawing();
            string output = Cad.Output(() => Cad.Connected(() =>
            {
                // The typed Z is used as given and is not scaled: 1 2 3 with 7.25 entered gives
                // 1000,2000,7.25.
                CONNECT_OBLERA.SetZ = true;
                Cad.Run(new SET_Z());
                Cad.Pick("1 2 3");
            }), "7.25\n");
            Assert.Contains("Enter Z coordinate: ", output);
            Assert.Contains("1000,2000,7.25 ", output);
        }

        [Fact]
        public void FixModeKeepsTheFirstPicksCoordinate()
        {
            Cad.NewDrawing();
            string output = Cad.Output(() => Cad.Connected(() =>
            {
                Cad.Run(new CONNECT_FIX_MODE());
                // The X of the first pick (1, giving 1000) is kept for the later pick: 4 5 6
                // becomes 1000,5000,6000.
                CONNECT_OBLERA.Is_LockOrFixX = true;
                Cad.Pick("1 2 3");
                Cad.Pick("4 5 6");
            }));
            Assert.Contains("Set X fixed is:1000", output);
            Assert.Contains("1000,5000,6000 ", output);
        }

        [Fact]
        public void LineBetweenTwoPickedMarkers()
        {
            Database db = Cad.NewDrawing().Database;
            UtilsBricsCAD.CreateMarker(new System.Collections.Generic.List<string> { "1 0 0", "2 1 0" });
            // Marker handles are fed as input, one per line, in database order.
            string handles = string.Join("\n", Cad.All<DBPoint>(db).Select(p => p.Handle.ToString())) + "\n";
            Cad.Output(() => Cad.Run(new ConnectMarker()), handles);
            Line line = Assert.Single(Cad.All<Line>(db));
            Assert.Equal(new[] { new Point3d(1000, 0, 0), new Point3d(2000, 1000, 0) }, new[] { line.StartPoint, line.EndPoint });
        }

        [Fact]
        public void PickBecomesAMarker()
        {
            Document doc = Cad.NewDrawing();
            Cad.Dialogs(() => Cad.Run(new CreateMarker()), f => Cad.Pick("1 2 3"));
            Assert.Equal(new Point3d(1000, 2000, 3000), Assert.Single(Cad.All<DBPoint>(doc.Database)).Position);
            Assert.Equal(DocumentLockMode.NotLocked, doc.LockMode());
        }

        [Fact]
        public void TwoPicksMakeALineThreeATriangleWithMarkers()
        {
            Database db = Cad.NewDrawing().Database;
            int[] counts = null;
            // In line mode two picks make one line; in triangle mode three picks add three lines
            // and three markers, 4 lines in all.
            Cad.Dialogs(() => Cad.Run(new CreateModelLine()), f =>
            {
                Cad.Pick("0 0 0");
                Cad.Pick("1 0 0");
                counts = new[] { Cad.All<Line>(db).Count };
                Cad.Control<RadioButton>(f, "rbTriangle").Checked = true;
                Cad.Pick("0 0 1");
                Cad.Pick("1 0 1");
                Cad.Pick("0 1 1");
            });
            Assert.Equal(new[] { 1 }, counts);
            Assert.Equal(4, Cad.All<Line>(db).Count);
            Assert.Equal(3, Cad.All<DBPoint>(db).Count);
        }

        [Fact]
        public void ProjectionOntoAPickedFaceOfABox()
        {
            Database db = Cad.NewDrawing().Database;
            Solid3d box = new Solid3d();
            // CreateBox centres the box on the origin, so a 2000-high box has its top face at z =
            // 1000.
            box.CreateBox(4000, 4000, 2000);
            UtilsBricsCAD.PostToDatabase(box);
            Cad.Output(() => Cad.Dialogs(() => Cad.Run(new CreateModelLineProjection()), f =>
            {
                if (f is PlaneSelection)
                {
                    // The plane dialog is accepted at once; the face comes from the typed handle
                    // and "5".
                    f.DialogResult = DialogResult.OK;
                    return;
                }
                Cad.Pick("0 0 0");
                Cad.Pick("1 0 3");
            }), box.Handle + " 5\n");
            Line line = Assert.Single(Cad.All<Line>(db));
            // Picks 0 0 0 and 1 0 3 are scaled to 1000 and projected onto z = 1000.
            Assert.Equal(new[] { new Point3d(0, 0, 1000), new Point3d(1000, 0, 1000) }, new[] { line.StartPoint, line.EndPoint });
        }

        [Fact]
        public void ViewLogHandsTheLogFileToTheSystem()
        {
            string opened = Path.Combine(Cad.Dir, "opened.txt");
            string previous = Log.LOG_FILE_NAME;
            Log.LOG_FILE_NAME = "viewlog.log";
            try
            {
                // Mono's shell execution runs an executable file itself; this log records what it was started as.
                File.WriteAllText(Log.GetLogFilename(), "#!/bin/sh\necho \"$0\" > " + opened + "\nexit 0\n");
                // The log must be executable for the shell to run it.
                System.Diagnostics.Process.Start("chmod", "+x " + Log.GetLogFilename()).WaitForExit();
                Log.Write("view me");
                Commands.ELNERIO_VIEWLOG();
                // The file is opened in another process, so the test polls until the script has
                // written.
                Assert.True(Cad.Until(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0));
                Assert.Equal(Log.GetLogFilename(), File.ReadAllText(opened).Trim());
            }
            finally
            {
                // The log name is static and shared, so it is restored for the other tests.
                Log.LOG_FILE_NAME = previous;
            }
        }

        [Fact]
        public void TwoPicksMakeAPolysolidCommand()
        {
            Cad.NewDrawing();
            bool pictured = false;
            string output = Cad.Output(() => Cad.Dialogs(() => Cad.Run(new CreateWall()), f =>
            {
                pictured = Cad.Control<PictureBox>(f, "pbPreview").Image != null;
                Cad.Pick("1 2 0");
                Cad.Pick("3 4 5");
                // Under de-DE "1.5" must still read as 1.5, which gives 1500. Z is typed as 0 in
                // both cases, so 3 4 5 becomes 3000,4000,0.
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
                try
                {
                    Cad.Pick("1.5 2 0");
                    Cad.Pick("3 4.25 5");
                }
                finally
                {
                    // The process-wide default culture is reset so other tests parse as before.
                    CultureInfo.DefaultThreadCurrentCulture = null;
                }
            }));
            Assert.True(pictured);
            Assert.Contains("_POLYSOLID\nw\n5\nh\n80\n1000,2000,0\n3000,4000,0\n", output);
            Assert.Contains("_POLYSOLID\nw\n5\nh\n80\n1500,2000,0\n3000,4250,0\n", output);
        }

        [Fact]
        public void AddTextTypesThePickedZ()
        {
            Cad.NewDrawing();
            string output = Cad.Output(() => Cad.Connected(() =>
            {
                // The guarded command is refused without a licence; AddText is then run directly.
                Commands.ELNERIO_ADDTEXT();
                Cad.Run(new AddText());
                Cad.Pick("1 2 3.14159");
            }));
            Assert.Contains("ObleRa License is not valid", output);
            // Only the z is typed: 3.14159 × 1000 = 3141.59, shown as 3141.6.
            Assert.Contains("-mtext 3141.6\n", output);
            Assert.DoesNotContain("1000,2000", output);
        }

        [Fact]
        public void UpdateInfoShowsTheNewerVersion()
        {
            PluginInfo.plugin = "4AutoCAD";
            // The private handler is bound by name; App creates its dialog there.
            Action<LSEPackages> onNewVersion = (Action<LSEPackages>)Delegate.CreateDelegate(typeof(Action<LSEPackages>), new App(), "UpdateChecker_OnNewVersion");
            UpdateChecker.OnNewVersion += onNewVersion;
            string shown = null;
            try
            {
                string list = Cad.Write("packages.xml", "<Packages><Package name=\"4AutoCAD\" version=\"98.1\" url=\"http://example.invalid/oblera\"/></Packages>");
                Cad.UpdateUrl(new Uri(list).AbsoluteUri);
                Cad.Dialogs(() => UpdateChecker.Check4Update(PluginInfo.plugin), f => shown = Cad.Control<Label>(f, "lbNewVersion").Text + " " + Cad.Control<LinkLabel>(f, "llUrl").Text);
            }
            finally
            {
                UpdateChecker.OnNewVersion -= onNewVersion;
                // The static update URL is set back for the tests that follow.
                Cad.UpdateUrl("http://127.0.0.1:48080/packages.xml");
            }
            Assert.Equal("A new version is available: ObleRa 4AutoCAD 98.1 http://example.invalid/oblera", shown);
        }

        [Fact]
        public void RibbonButtonsRunTheirCommandOrSendTheLispCommand()
        {
            Cad.NewDrawing();
            RibbonCommandHandler handler = new RibbonCommandHandler();
            string output = Cad.Output(() =>
            {
                // FIX_MODE goes through the licence check; any other parameter is typed as a
                // command followed by a space.
                handler.Execute(new RibbonButton { CommandParameter = Buttons.FIX_MODE });
                handler.Execute(new RibbonButton { CommandParameter = "PC_Section" });
            });
            Assert.Contains("ObleRa License is not valid", output);
            Assert.Contains("PC_Section ", output);
        }

        [Fact]
        public void AfterTerminateAMessageRaisesNothing()
        {
            Cad.NewDrawing();
            int picks = 0;
            // This handler is never removed; the count shows that only the pick made before
            // Terminate arrived.
            InterfaceListener.OnPointPicked += (p, e) => picks++;
            Cad.Pick("1 2 3");
            new App().Terminate();
            Cad.Send(Cad.Point("4 5 6"));
            // The wait gives a listener still running time to raise the late message.
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(1, picks);
        }
    }
}
