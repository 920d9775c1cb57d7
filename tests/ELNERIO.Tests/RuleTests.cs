/*
 * Tests how CONNECT_OBLERA types picked points and the import and drawing commands built on that.
 * Typed makes a point element with a given scanner origin, calls the private pick handler by name
 * for each point text and returns the printed output, so most asserts check the typed command-line
 * text. Static flags such as LockOrFix, SetZ and P_XY_Z change the typing. A new drawing scales
 * picked metres by 1000, so 1 2 3 is typed as 1000,2000,3000.
 */
using System.Globalization;
using System.Threading;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using ELNERIO.Clss;
using ELNERIO.Clss._4CAD;
using ELNERIO.Command;
using ELNERIO.Views;
using PCViews;
using TELRINEX.Common.Interface;
using Xunit;

namespace ELNERIO.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Points go to the handler in order, so later picks see the state earlier ones left, which
        /// the fix, XY-then-Z and box tests rely on.
        /// </summary>
        private static string Typed(string origin, params string[] points)
        {
            LSEElement element = Cad.Parse("point", "<Geometry><Origin3d>" + origin + "</Origin3d></Geometry>");
            return Cad.Output(() =>
            {
                foreach (string point in points)
                    Cad.Call(typeof(CONNECT_OBLERA), "InterfaceListener_OnPointPicked", null, point, element);
            });
        }

        [Fact]
        public void PointTextsInBothFormatsAreRoundedAndConvertedToDrawingUnits()
        {
            Database db = Cad.NewDrawing().Database;
            // Without the flag the point is only rounded to four decimals: 1.123456 becomes
            // 1.1235.
            Assert.Equal(new Vector3d(1.5, 2, 1.1235), PointUtil.StringToXYZPoint("1.5 2 1.123456"));
            Assert.Equal(new Vector3d(1500, 2000, -3000), PointUtil.StringToXYZPoint("x=1.5 y=2 z=-3", true));
            // Centimetres change the factor to 100, so 1.5 2 3 gives 150,200,300.
            db.Insunits = UnitsValue.Centimeters;
            Assert.Equal(new Vector3d(150, 200, 300), PointUtil.StringToXYZPoint("1.5 2 3", true));
        }

        [Fact]
        public void LockSetsAnAxisToZeroFixKeepsTheFirstPickPerAxis()
        {
            Cad.NewDrawing();
            string locked = null, fixedOutput = null;
            Cad.Connected(() =>
            {
                CONNECT_OBLERA.Is_LockOrFixY = CONNECT_OBLERA.Is_LockOrFixZ = true;
                // Lock mode zeroes the flagged Y and Z, so 1 2 3 types as 1000,0,0.
                locked = Typed("0 0 0", "1 2 3");
                CONNECT_OBLERA.LockOrFix = LockOrFix.Fix;
                // Fix mode keeps the first pick's Y and Z, 2000 and 3000, so 4 5 6 types as
                // 4000,2000,3000.
                fixedOutput = Typed("0 0 0", "1 2 3", "4 5 6");
            });
            Assert.Contains("1000,0,0 ", locked);
            Assert.Contains("Set Y fixed is:2000", fixedOutput);
            Assert.Contains("Set Z fixed is:3000", fixedOutput);
            Assert.Contains("4000,2000,3000 ", fixedOutput);
        }

        [Fact]
        public void SetZReplacesZAnd2DLeavesItOut()
        {
            Cad.NewDrawing();
            string output = null;
            Cad.Connected(() =>
            {
                CONNECT_OBLERA.Z_Coordinate = 7;
                CONNECT_OBLERA.SetZ = true;
                // SetZ announces Z as 7, but 2D mode drops Z, leaving 1000,2000.
                CONNECT_OBLERA.Is_2D = true;
                output = Typed("0 0 0", "1 2 3");
            });
            Assert.Contains("Z is set to:7", output);
            Assert.Contains("1000,2000 ", output);
            Assert.DoesNotContain("1000,2000,", output);
        }

        [Fact]
        public void XYThenZTakesXYFromATopViewPickAndZFromTheNext()
        {
            Cad.NewDrawing();
            string output = null;
            Cad.Connected(() =>
            {
                CONNECT_OBLERA.P_XY_Z = true;
                // From origin 5 5 50 the sight line to 1 2 3 is not vertical, so no full point
                // with 3000 is typed; any dialog is closed without action.
                Cad.Dialogs(() => output = Typed("5 5 50", "1 2 3"), f => { });
                // Origin 1 2 50 lies straight above 1 2 3, so that top view pick gives X and Y,
                // and 7 8 4 supplies only Z: 1000,2000,4000.
                output += Typed("1 2 50", "1 2 3", "7 8 4");
            });
            Assert.DoesNotContain("1000,2000,3000", output);
            Assert.Contains("1000,2000,4000 ", output);
            Assert.DoesNotContain("7000", output);
        }

        [Fact]
        public void DecimalCommasOfTheCultureAreTypedAsPoints()
        {
            // Metres give a factor of 1, so typed values equal picked ones.
            Cad.NewDrawing().Database.Insunits = UnitsValue.Meters;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German culture writes decimals with commas, but the asserts expect points, as commas
            // separate coordinates in typed text.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string output = null;
            try
            {
                Cad.Connected(() =>
                {
                    BCADCommandUtil.SendCommand("BOX ");
                    // Inside BOX two corners are typed in X,Y, then the third pick's Z as height:
                    // 1.5,2.25 1,1 2.5.
                    output = Typed("0 0 0", "1.5 2.25 3", "1 1 1", "2.5 2.5 2.5");
                    BCADCommandUtil.SendCommand("\n");
                    output += Typed("0 0 0", "1.5 2.25 3");
                });
            }
            finally
            {
                // Restored so later tests keep their culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Contains("1.5,2.25,3 ", output);
            Assert.Contains("1.5,2.25 1,1 2.5 ", output);
        }

        [Fact]
        public void BoxTakesTwoCornersThenAHeight()
        {
            Cad.NewDrawing();
            string output = null;
            Cad.Connected(() =>
            {
                BCADCommandUtil.SendCommand("BOX ");
                // 1 2 3, 4 5 6, 7 8 9 become corners 1000,2000 and 4000,5000 and height 9000.
                output = Typed("0 0 0", "1 2 3", "4 5 6", "7 8 9");
                BCADCommandUtil.SendCommand("\nBOX ");
                // This BOX stops after one corner; the next BOX must count picks from the first
                // corner again.
                Typed("0 0 0", "1 1 1");
                BCADCommandUtil.SendCommand("\nBOX ");
                output += Typed("0 0 0", "2 2 2", "3 3 3", "4 4 4");
            });
            Assert.Contains("1000,2000 4000,5000 9000 ", output);
            Assert.Contains("2000,2000 3000,3000 4000 ", output);
        }

        [Fact]
        public void SetZReadsCommaDecimalsAndKeepsZOnInvalidInput()
        {
            Cad.NewDrawing();
            Cad.Connected(() =>
            {
                CONNECT_OBLERA.SetZ = true;
                // The comma in "2,5" reads as a decimal point, giving 2.5; non-numeric text keeps
                // Z.
                Cad.Output(() => Cad.Run(new SET_Z()), "2,5\n");
                Assert.Equal(2.5, CONNECT_OBLERA.Z_Coordinate);
                Cad.Output(() => Cad.Run(new SET_Z()), "high\n");
                Assert.Equal(2.5, CONNECT_OBLERA.Z_Coordinate);
            });
        }

        [Fact]
        public void PointCloudUnitLettersAndUnsupportedFormats()
        {
            Cad.NewDrawing();
            // Cases are version, unit, file and expected text: meter E, millimeter L, inch I, usft
            // F, any other unit Y; under 3.3 inch still gives E, and .e57 is refused.
            string[][] cases =
            {
                new[] { "3.4", "meter", "a.rcs", "\"a.rcs\" \"E\"" },
                new[] { "3.4", "millimeter", "a.rcp", "\"a.rcp\" \"L\"" },
                new[] { "3.4", "inch", "a.rcp", "\"a.rcp\" \"I\"" },
                new[] { "3.4", "usft", "a.rcp", "\"a.rcp\" \"F\"" },
                new[] { "3.4", "furlong", "a.rcp", "\"a.rcp\" \"Y\"" },
                new[] { "3.3", "inch", "b.rcp", "\"b.rcp\" \"E\"" },
                new[] { "3.4", "meter", "a.e57", "Point Cloud Type not supported: e57" },
            };
            foreach (string[] c in cases)
            {
                // Version 3.3 holds the path directly under Process, 3.4 under References.
                string body = c[0] == "3.3" ? "<Process><FilePath>" + c[2] + "</FilePath></Process>" : "<Process><References><FilePath>" + c[2] + "</FilePath></References></Process>";
                Assert.Contains(c[3], Cad.Output(() => PointCloudImport.Import(Cad.Parse("cloudexport", body + "<Export unit=\"" + c[1] + "\"/>", c[0]))));
            }
        }

        [Fact]
        public void SectionFromA33DocumentInsertsAndDeletes()
        {
            Database db = Cad.NewDrawing().Database;
            string tiles = Cad.Write("sec33.lse", "<LSE version=\"3.3\"><Layer>" + Cad.Tile("sec33_1.png", "0 0 0", "0 1 0", "1 0 0", "1 1 0")
                + Cad.Tile("sec33_2.png", "1 0 0", "1 1 0", "2 0 0", "2 1 0") + "</Layer></LSE>");
            LSEElement section = Cad.Parse("layout", "<Process><FilePath>" + tiles + "</FilePath></Process><Geometry><PX>2 0 0</PX><NX>0 0 0</NX><PY>1 1 0</PY><NY>1 -1 0</NY><PZ>1 0 1</PZ><NZ>1 0 0</NZ></Geometry>", "3.3");
            string output = Cad.Output(() => ObleRaCommandProcessor.Insert(section));
            Assert.Equal(2, Cad.All<RasterImage>(db).Count);
            // A one-unit tile edge becomes 1000 drawing units.
            Assert.Equal(new Vector3d(0, 1000, 0), Cad.All<RasterImage>(db)[0].Orientation.Yaxis);
            Assert.Equal(new Vector3d(0, 0, 1), Assert.Single(Cad.All<Section>(db)).ViewingDirection);
            Assert.Contains("_UCS\nNA\nR\nsec33\n", output);
            // Deleting must remove every inserted entity and the E_View view.
            Cad.Output(() => ObleRaCommandProcessor.Delete(section));
            Assert.Empty(Cad.All<Entity>(db));
            Assert.False(Cad.Table<ViewTable>(db, d => d.ViewTableId).Has("E_View"));
        }

        /// <summary>
        /// Each mode zeroes the coordinate outside its plane, so pick 1 2 3 ends the line at
        /// 1000,2000,0 for XY, 1000,0,3000 for XZ and 0,2000,3000 for YZ.
        /// </summary>
        [Theory]
        [InlineData(FrmBasePlaneSelection.PlaneMode.XY, 1000, 2000, 0)]
        [InlineData(FrmBasePlaneSelection.PlaneMode.XZ, 1000, 0, 3000)]
        [InlineData(FrmBasePlaneSelection.PlaneMode.YZ, 0, 2000, 3000)]
        public void ModelLinesFlattenEachPickOntoThePlane(FrmBasePlaneSelection.PlaneMode mode, double x, double y, double z)
        {
            Database db = Cad.NewDrawing().Database;
            Cad.Dialogs(() =>
            {
                using (ModelLinesCreation form = new ModelLinesCreation { PlaneMode = mode })
                    Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(form);
            }, f =>
            {
                Cad.Pick("0 0 0");
                Cad.Pick("1 2 3");
            });
            Assert.Equal(new Point3d(x, y, z), Assert.Single(Cad.All<Line>(db)).EndPoint);
        }
    }
}
