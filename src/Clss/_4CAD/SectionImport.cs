/*
 * Imports an element described by an LSE file into the active CAD drawing, either as an attached
 * "<name>_layout.dwg" xref or as raster tiles with a live Section and a named view, and can also
 * remove those objects again. Import reads six control points from the element, decides with
 * IsSection whether the element is tilted or flat, and then takes one of the two paths; it may
 * also call UCSforSection or UCSforLayout to build a coordinate system from the tile corners. The
 * tile list is read from the file the element references, and InsertImages, Delete and both UCS
 * helpers all reparse that file. Any version above 3.3 reads points, paths and tiles from the
 * newer Controls/References/Sheets nodes instead of the flat PX…NZ, Process.FilePath and Layer
 * nodes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using ELNERIO.Views;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using System;
using System.IO;
using System.Linq;
using PW = System.Windows.Forms;

namespace ELNERIO.Clss._4CAD
{
    internal static partial class SectionImport
    {
        /// <summary>
        /// Set by Import through IsSection and read again later in the same call, when choosing the
        /// Section direction, the view direction and the UCS helper; it keeps its value between
        /// imports.
        /// </summary>
        static bool isSection;

        /// <summary>
        /// Compares the third space-separated token, the Z text, of the first four points as
        /// strings: "10 20 5" and "30 20 5" both give "5". Equal Z for points 0 and 1 and for
        /// points 2 and 3 counts as flat (false); any other mismatch counts as a section. "5" and
        /// "5.0" differ as text and would give true.
        /// </summary>
        static bool IsSection(LSEElement element)
        {
            var points = element.Geometry.Controls?.Point3d ?? new[] { element.Geometry.PX, element.Geometry.NX, element.Geometry.PY, element.Geometry.NY };
            var p0 = points[0].Value.Split(' ')[2];
            var p1 = points[1].Value.Split(' ')[2];
            var p2 = points[2].Value.Split(' ')[2];
            var p3 = points[3].Value.Split(' ')[2];
            if (p0 == p1 && p2 == p3)
                return false;
            else
                return true;
        }

        internal static void Import(LSEElement element)
        {
            string px, nx, py, ny, pz, nz;
            // Decimal comparison, so only versions strictly above 3.3 take the Controls path,
            // which needs at least six entries in Point3d.
            if (InterfaceListener.LSE_VERSION > 3.3M)
            {
                px = element.Geometry.Controls.Point3d[0].Value;
                nx = element.Geometry.Controls.Point3d[1].Value;
                py = element.Geometry.Controls.Point3d[2].Value;
                ny = element.Geometry.Controls.Point3d[3].Value;
                pz = element.Geometry.Controls.Point3d[4].Value;
                nz = element.Geometry.Controls.Point3d[5].Value;
            }
            else
            {
                px = element.Geometry.PX.Value;
                nx = element.Geometry.NX.Value;
                py = element.Geometry.PY.Value;
                ny = element.Geometry.NY.Value;
                pz = element.Geometry.PZ.Value;
                nz = element.Geometry.NZ.Value;
            }

            // The six points come in the order +X, -X, +Y, -Y, +Z, -Z, and the later extent
            // calculations depend on that pairing.
            var _p0 = PointUtil.StringToXYZPoint(px, true);
            var _p1 = PointUtil.StringToXYZPoint(nx, true);
            var _p2 = PointUtil.StringToXYZPoint(py, true);
            var _p3 = PointUtil.StringToXYZPoint(ny, true);
            var _p4 = PointUtil.StringToXYZPoint(pz, true);
            var _p5 = PointUtil.StringToXYZPoint(nz, true);
            var filePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            var dirName = Path.GetDirectoryName(filePath);
            var filename = Path.GetFileNameWithoutExtension(filePath);
            isSection = IsSection(element);
            // A stored setting wins; only when ReadSettings returns null does the form's ImpAsDwg
            // flag decide.
            if (TELRINEXSettings.ReadSettings()?.ImportAsDwg ?? FrmSettings.ImpAsDwg)
            {
                Document acDoc = Application.DocumentManager.MdiActiveDocument;
                Database acCurDb = acDoc.Database;

                // dirName now holds the full path of the sibling drawing, e.g. C:\a\plan.lse
                // becomes C:\a\plan_layout.dwg.
                dirName = Path.Combine(dirName, filename + "_layout.dwg");
                // Insertion point: a1 holds the negated distances of the -X, -Y and -Z points from
                // the X midpoint, a2 the distances of the +X, +Y and +Z points, and v is their
                // average. Since ctr is the midpoint of p0 and p1, v.X is always 0; with
                // |p2-ctr|=8 and |p3-ctr|=4, v.Y = (8-4)/2 = 2.
                Vector3d ctr = (_p0 + _p1) * 0.5;
                Vector3d a1 = new Vector3d((_p1 - ctr).Length, (_p3 - ctr).Length, (_p5 - ctr).Length) * -1;
                Vector3d a2 = new Vector3d((_p0 - ctr).Length, (_p2 - ctr).Length, (_p4 - ctr).Length);
                Vector3d v = (a1 + a2) * 0.5;
                // The lock is required because the xref is attached to the database outside a
                // command; the bool result is ignored, so a missing drawing file only means
                // nothing is inserted.
                using (acDoc.LockDocument())
                    XrefAttachAndInsert(acCurDb, dirName, new Point3d(v.X, v.Y, v.Z), filename);
            }
            else
            {
                var db = HostApplicationServices.WorkingDatabase;
                string ViewName = element.name + "_View";
                bool existed = UtilsBricsCAD.IsNamedViewExists(db, ViewName);

                // An existing view means the element was imported before: the view is made current
                // and the method returns, skipping image insertion, UCS creation and
                // BringViewForward.
                if (existed)
                {
                    UtilsBricsCAD.SetCurrentView(ViewName);
                    return;
                }

                InsertImages(element);

                // The section line runs from the -X point to the +X point; a section gets a Z
                // vertical direction, while a flat layout gets Y, so its cutting plane stands
                // vertically along that line.
                Point3dCollection points = new Point3dCollection();
                points.Add(new Point3d(_p1.X, _p1.Y, _p1.Z));
                points.Add(new Point3d(_p0.X, _p0.Y, _p0.Z));
                Vector3d vDir = isSection ? Vector3d.ZAxis : Vector3d.YAxis;
                ObjectId sectionId = UtilsBricsCAD.PostToDatabase(new Section(points, vDir)
                {
                    Name = element.name,
                    State = SectionState.Plane,
                    Elevation = _p0.Z
                });


                // For flat layouts the view looks along Z; for sections the direction is read back
                // from the posted Section entity, which needs a transaction.
                Vector3d vectorDir = Vector3d.ZAxis;
                if (isSection)
                {
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        vectorDir = (trans.GetObject(sectionId, OpenMode.ForRead) as Section).ViewingDirection;
                        trans.Commit();
                    }

                }
                using (ViewTableRecord v = new ViewTableRecord())
                {
                    v.Name = ViewName;
                    // Width is a2.X - a1.X = |p0-ctr| + |p1-ctr|, the distance between the ±X
                    // points (10 for (10,0,0) and (0,0,0)); height is the sum of the ±Y distances
                    // from ctr.
                    Vector3d ctr = (_p0 + _p1) * 0.5;
                    Vector3d a1 = new Vector3d((_p1 - ctr).Length, (_p3 - ctr).Length, (_p5 - ctr).Length) * -1;
                    Vector3d a2 = new Vector3d((_p0 - ctr).Length, (_p2 - ctr).Length, (_p4 - ctr).Length);
                    Point3d origin = Point3d.Origin;
                    Point3d Eye = origin.Add(vectorDir);
                    double width = a2.X - a1.X;
                    double height = a2.Y - a1.Y;
                    v.Target = origin;
                    v.CenterPoint = new Point2d(0.0, 0.0);
                    // ViewDirection points from target toward the eye; sections use the reversed
                    // viewing direction, layouts use +Z itself.
                    v.ViewDirection = isSection ? Eye.GetVectorTo(origin) : origin.GetVectorTo(Eye);
                    v.Width = width;
                    v.Height = height;
                    // Linking the Section makes the named view show the live cut.
                    v.LiveSection = sectionId;
                    UtilsBricsCAD.CreateNamedView(v, true);
                }
            }
            // Runs after both import branches; the early return for an existing view skips it.
            if (GetSettingBuildUCS())
            {
                if (isSection)
                {
                    UCSforSection(element, filename);
                }
                else
                {
                    UCSforLayout(element, filename);
                }
            }

            UtilsBricsCAD.BringViewForward();
        }

        /// <summary>
        /// Builds the UCS origin from the left-bottom tile corners. The right and upper axes come
        /// from the first tile only; each tile is classified by how its right-bottom corner lies
        /// relative to its left-bottom corner, and the matching running extremes form the origin.
        /// </summary>
        static void UCSforSection(LSEElement element, string filename)
        {
            var locationFilePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            if (!File.Exists(locationFilePath))
            {
                PW.MessageBox.Show(locationFilePath + " does not exist.");
                return;
            }
            try
            {
                LSE locationFormat = Serializer.Deserialize<LSE>(File.ReadAllText(locationFilePath));
                LSELayerTile[] locations = InterfaceListener.LSE_VERSION > 3.3M ? locationFormat.Sheets.Sheet[0].Tile : locationFormat.Layer[0].Tile;
                double xMin = double.MaxValue;
                double yMin = double.MaxValue;
                double xMax = double.MinValue;
                double yMax = double.MinValue;
                // Despite its name this tracks the smallest left-bottom Z seen, starting at
                // MaxValue.
                double zMax = double.MaxValue;
                var lb = PointUtil.StringToXYZPoint(locations.First().CornerLeftBottom, true);
                var ml = PointUtil.StringToXYZPoint(locations.First().CornerLeftUpper, true);
                var lr = PointUtil.StringToXYZPoint(locations.First().CornerRightBottom, true);
                var rm = PointUtil.StringToXYZPoint(locations.First().CornerRightUpper, true);
                Point3d LB = Point3d.Origin;

                Vector3d right = lr - lb;
                Vector3d upper = ml - lb;
                foreach (LSELayerTile location in locations)
                {
                    lb = PointUtil.StringToXYZPoint(location.CornerLeftBottom, true);
                    ml = PointUtil.StringToXYZPoint(location.CornerLeftUpper, true);
                    lr = PointUtil.StringToXYZPoint(location.CornerRightBottom, true);
                    rm = PointUtil.StringToXYZPoint(location.CornerRightUpper, true);
                    if (zMax > lb.Z)
                    {
                        zMax = lb.Z;
                    }
                    // X rising and Y falling along the bottom edge: the origin is (smallest X,
                    // largest Y). Example: lb (0,10) and lr (5,2) land here.
                    if (lb.X < lr.X && lb.Y > lr.Y)
                    {
                        if (xMin > lb.X)
                        {
                            xMin = lb.X;
                        }
                        if (yMax < lb.Y)
                        {
                            yMax = lb.Y;
                        }

                        LB = new Point3d(xMin, yMax, zMax);
                    }
                    else if (lb.X > lr.X && lb.Y < lr.Y)
                    {
                        if (xMax < lb.X)
                        {
                            xMax = lb.X;
                        }
                        if (yMin > lb.Y)
                        {
                            yMin = lb.Y;
                        }

                        LB = new Point3d(xMax, yMin, zMax);
                    }
                    else if (lb.X < lr.X && lb.Y < lr.Y)
                    {
                        if (xMin > lb.X)
                        {
                            xMin = lb.X;
                        }
                        if (yMin > lb.Y)
                        {
                            yMin = lb.Y;
                        }

                        LB = new Point3d(xMin, yMin, zMax);
                    }
                    else if (lb.X > lr.X && lb.Y > lr.Y)
                    {
                        if (xMax < lb.X)
                        {
                            xMax = lb.X;
                        }
                        if (yMax < lb.Y)
                        {
                            yMax = lb.Y;
                        }

                        LB = new Point3d(xMax, yMax, zMax);
                    }
                }



                // LB reflects the branch of the last classified tile combined with the extremes
                // gathered so far; it stays at the origin if no tile matched.
                NewUCS(LB, right, upper, filename);
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex);
            }
        }

        /// <summary>
        /// For flat layouts the origin is the smallest X and smallest Y over all left-bottom
        /// corners, e.g. corners (0,5) and (3,2) give (0,2). Z comes from the first tile's
        /// right-upper corner, and the axes from the first tile's edges.
        /// </summary>
        static void UCSforLayout(LSEElement element, string filename)
        {
            var locationFilePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            if (!File.Exists(locationFilePath))
            {
                PW.MessageBox.Show(locationFilePath + " does not exist.");
                return;
            }
            try
            {
                LSE locationFormat = Serializer.Deserialize<LSE>(File.ReadAllText(locationFilePath));
                LSELayerTile[] locations = InterfaceListener.LSE_VERSION > 3.3M ? locationFormat.Sheets.Sheet[0].Tile : locationFormat.Layer[0].Tile;
                Vector3d lb = PointUtil.StringToXYZPoint(locations.First().CornerLeftBottom, true);
                Vector3d ml = PointUtil.StringToXYZPoint(locations.First().CornerLeftUpper, true);
                Vector3d lr = PointUtil.StringToXYZPoint(locations.First().CornerRightBottom, true);
                Vector3d rm = PointUtil.StringToXYZPoint(locations.First().CornerRightUpper, true);
                double xMin = double.MaxValue;
                double yMin = double.MaxValue;
                double zPos = rm.Z;
                Point3d LB = Point3d.Origin;

                Vector3d right = lr - lb;
                Vector3d upper = ml - lb;
                foreach (LSELayerTile location in locations)
                {
                    lb = PointUtil.StringToXYZPoint(location.CornerLeftBottom, true);
                    ml = PointUtil.StringToXYZPoint(location.CornerLeftUpper, true);
                    lr = PointUtil.StringToXYZPoint(location.CornerRightBottom, true);
                    rm = PointUtil.StringToXYZPoint(location.CornerRightUpper, true);
                    if (xMin > lb.X)
                    {
                        xMin = lb.X;
                    }
                    if (yMin > lb.Y)
                    {
                        yMin = lb.Y;
                    }
                }

                LB = new Point3d(xMin, yMin, zPos);

                NewUCS(LB, right, upper, filename);
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex);
            }
        }

        /// <summary>
        /// Builds a UCS unless settings exist with ObleRaProtocol enabled; only then does
        /// BuildUCSOption decide.
        /// </summary>
        static bool GetSettingBuildUCS()
        {
            var setting = TELRINEXSettings.ReadSettings();
            if (setting is null)
                return true;
            if (!setting.ObleRaProtocol)
                return true;
            return setting.BuildUCSOption;
        }

        /// <summary>
        /// Returns false when the file is missing or attaching throws; exceptions are logged, not
        /// rethrown. The reference is scaled by the factor between the xref's units and the host's
        /// insertion units, e.g. millimetres into metres gives 0.001, and goes into the current
        /// space rather than always model space.
        /// </summary>
        static bool XrefAttachAndInsert(this Database db, string path, Point3d pos, string name = null)
        {
            var result = false;
            if (!File.Exists(path))
                return result;

            if (string.IsNullOrEmpty(name))
                name = Path.GetFileNameWithoutExtension(path);
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    ObjectId id = db.AttachXref(path, name);
                    if (id.IsValid)
                    {
                        double factor = UnitsConverter.GetConversionFactor(((BlockTableRecord)trans.GetObject(id, OpenMode.ForRead)).Units, db.Insunits);
                        BlockReference bref = new BlockReference(pos, id)
                        {
                            ScaleFactors = new Scale3d(factor)
                        };
                        ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(bref);
                        trans.AddNewlyCreatedDBObject(bref, true);
                        result = true;
                    }

                    // Committed even when AttachXref returned an invalid id, in which case nothing
                    // was inserted and the result stays false.
                    trans.Commit();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Each tile's image path is resolved relative to the tile file's folder. The image
        /// dictionary is created if the drawing has none, and everything happens in one locked
        /// transaction, so an exception rolls back every image added before it.
        /// </summary>
        internal static void InsertImages(LSEElement element)
        {
            var locationFilePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            if (!File.Exists(locationFilePath))
            {
                PW.MessageBox.Show(locationFilePath + " does not exist.");
                return;
            }
            try
            {

                LSE locationFormat = Serializer.Deserialize<LSE>(File.ReadAllText(locationFilePath));
                string locationsDir = Path.GetDirectoryName(locationFilePath);
                RasterImageDef rasterDef = null;
                bool hasRasterLoaded = false;

                Document Doc = Application.DocumentManager.MdiActiveDocument;
                var db = Doc.Database;

                using (Doc.LockDocument())
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    //Get image dictionary 
                    ObjectId imgDictId = RasterImageDef.GetImageDictionary(db);
                    if (imgDictId == ObjectId.Null)
                        imgDictId = RasterImageDef.CreateImageDictionary(db);

                    foreach (LSELayerTile locationInfo in InterfaceListener.LSE_VERSION > 3.3M ? locationFormat.Sheets.Sheet[0].Tile : locationFormat.Layer[0].Tile)
                    {
                        var locationName = Path.GetFileName(locationInfo.FilePath);
                        var locationPath = Path.GetFullPath(Path.Combine(locationsDir, locationInfo.FilePath));
                        if (!File.Exists(locationPath))
                        {
                            PW.MessageBox.Show(locationPath + " does not exist.");
                            continue;
                        }
                        DBDictionary imgDict = tr.GetObject(imgDictId, OpenMode.ForRead) as DBDictionary;
                        ObjectId rasterDefId;
                        // Definitions are keyed by bare file name, so a tile whose name already
                        // exists, from an earlier import or another folder, is skipped entirely,
                        // with no second image inserted.
                        if (!imgDict.Contains(locationName))
                        {
                            rasterDef = new RasterImageDef
                            {
                                SourceFileName = locationPath
                            };

                            // The dictionary is opened for read each time and upgraded only when a
                            // new entry must be written.
                            if (!imgDict.IsWriteEnabled)
                                imgDict.UpgradeOpen();
                            rasterDefId = imgDict.SetAt(locationName, rasterDef);
                            rasterDef.Load();
                            tr.AddNewlyCreatedDBObject(rasterDef, true);
                            hasRasterLoaded = true;
                        }
                        else
                        {
                            continue;
                        }
                        BlockTable blkTbl = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                        BlockTableRecord btr = tr.GetObject(blkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        Vector3d lbIn = PointUtil.StringToXYZPoint(locationInfo.CornerLeftBottom, true);
                        Vector3d mlIn = PointUtil.StringToXYZPoint(locationInfo.CornerLeftUpper, true);
                        Vector3d lrIn = PointUtil.StringToXYZPoint(locationInfo.CornerRightBottom, true);
                        Vector3d rmIn = PointUtil.StringToXYZPoint(locationInfo.CornerRightUpper, true);
                        // 直接CAD.CoordSystem
                        using (RasterImage rasterObj = new RasterImage())
                        {
                            rasterObj.ImageDefId = rasterDefId;
                            Vector3d right = lrIn - lbIn;
                            Vector3d upper = mlIn - lbIn;
                            Point3d LB = new Point3d(lbIn.X, lbIn.Y, lbIn.Z);
                            Log.WriteAsync($"#InsPt:{LB.ToString()},width:{right.ToString()},height:{upper.ToString()}");

                            // The raster's orientation vectors carry both direction and size: a
                            // right edge of (4,0,0) makes the image four units wide in the
                            // drawing.
                            var coordSystem = new CoordinateSystem3d(LB, right, upper);

                            rasterObj.Orientation = coordSystem;

                            // Add the image object to the database
                            btr.AppendEntity(rasterObj);
                            tr.AddNewlyCreatedDBObject(rasterObj, true);

                            // Connect the image and the image def together
                            rasterObj.AssociateRasterDef(rasterDef);
                        }
                    }
                    if (hasRasterLoaded)
                    {
                        rasterDef.Dispose();
                    }
                    tr.Commit();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and logged; the transaction is then disposed
                // without Commit, which aborts it.
                PW.MessageBox.Show(ex.ToString());
                Log.WriteAsync(ex);
            }
        }

        /// <summary>
        /// The xref is detached first, so it is removed even when the tile file no longer exists
        /// and the rest returns early. Image cleanup uses the raw tile paths from the file, and the
        /// Section and the "_View" view are matched by the element's name as Import created them.
        /// </summary>
        internal static void Delete(LSEElement element)
        {
            DettachDWG(element);
            var locationFilePath = Path.GetFullPath(InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
            if (!File.Exists(locationFilePath))
            {
                PW.MessageBox.Show(locationFilePath + " does not exist.");
                return;
            }
            try
            {
                LSE locationFormat = Serializer.Deserialize<LSE>(File.ReadAllText(locationFilePath));
                var names = from t in InterfaceListener.LSE_VERSION > 3.3M ? locationFormat.Sheets.Sheet[0].Tile : locationFormat.Layer[0].Tile
                            select t.FilePath;
                ImageUtil.Delete(names);
                DeleteView(element.name);

                UtilsBricsCAD.DeleteNamedView(element.name + "_View");
            }
            catch (Exception ex)
            {
                PW.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Erases only the first Section whose Name equals layoutName; further sections with the
        /// same name stay.
        /// </summary>
        internal static void DeleteView(string layoutName)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (Section section in UtilsBricsCAD.GetEntities<Section>(tr, db))
                {
                    if (section.Name == layoutName)
                    {
                        section.UpgradeOpen();
                        section.Erase();
                        break;
                    }
                }
                tr.Commit();
            }
        }

        internal static void DettachDWG(LSEElement element)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (doc.LockDocument())
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // Resolving first refreshes each xref's status; only nodes reported as Resolved
                // are considered below.
                db.ResolveXrefs(true, false);
                // The root is the host drawing, and only its direct children (nested xrefs
                // excluded) are scanned.
                GraphNode nodeTree = db.GetHostDwgXrefGraph(true).RootNode;
                // Scan the host drawing's external reference tree for external references that are attached. Detach it when found.
                for (int i = 0; i < nodeTree.NumOut; i++)
                {
                    if (nodeTree.Out(i) is XrefGraphNode node)
                    {
                        if (node.XrefStatus == XrefStatus.Resolved)
                        {
                            BlockTableRecord blockRecord = trans.GetObject(node.BlockTableRecordId, OpenMode.ForRead) as BlockTableRecord;
                            // Matches the name Import gave the layout drawing, source file name
                            // plus "_layout", against each xref's file name; only the first match
                            // is detached.
                            string name = Path.GetFileNameWithoutExtension(InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value) + "_layout";
                            if (Path.GetFileNameWithoutExtension(node.Database.Filename) == name)
                            {
                                ObjectId blockRecordId = blockRecord.ObjectId;
                                if (blockRecordId != ObjectId.Null)
                                {
                                    db.DetachXref(blockRecordId);
                                    break;
                                }
                            }
                        }

                    }
                }
                trans.Commit();
            }
        }
    }
}
