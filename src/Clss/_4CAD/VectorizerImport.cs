/*
 * Draws an element's line geometry into the model space of the active drawing, and removes it
 * again by layer. Import first calls CreateLayer, which makes a layer named after the element
 * current. It then resolves each line's two point references against the element's point list and
 * adds a blue line tagged with the element's uuid as XData. Delete passes the element's name to
 * LayerDelete, which erases every entity on that layer across all block table records and then
 * erases the layer itself.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TELRINEX.Common.Logs;
using TELRINEX.Common.Interface;
using Database = Autodesk.AutoCAD.DatabaseServices.Database;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using ResultBuffer = Autodesk.AutoCAD.DatabaseServices.ResultBuffer;
using Color = Autodesk.AutoCAD.Colors.Color;
using ColorMethod = Autodesk.AutoCAD.Colors.ColorMethod;
using Editor = Autodesk.AutoCAD.EditorInput.Editor;
using LayerTable = Autodesk.AutoCAD.DatabaseServices.LayerTable;
using LayerTableRecord = Autodesk.AutoCAD.DatabaseServices.LayerTableRecord;

namespace ELNERIO.Clss._4CAD
{
    internal static class VectorizerImport
    {
        /// <summary>
        /// Next color index for a newly created layer. It is shared by all calls and advances only
        /// when a layer is actually added, so successive new layers get 0, 1, 2 and so on.
        /// </summary>
        static private short _colorIndex;
        internal static void Import(LSEElement element)
        {
            CreateLayer(element);
            var points = element.Geometry.Point3d;

            if (element.Geometry.Group.Line != null)
            {
                foreach (LSEAnnotationElementGeometryGroupLine line in element.Geometry.Group.Line)
                {
                    // Points are matched to the line by id. SingleOrDefault yields null when no
                    // point has that id and throws when more than one does, so point ids must be
                    // unique within the element.
                    LSEElementGeometryPoint3d point1 = points.Where(p => p.id == line.pref1).SingleOrDefault();
                    LSEElementGeometryPoint3d point2 = points.Where(p => p.id == line.pref2).SingleOrDefault();

                    // A line with either reference unresolved is skipped silently instead of
                    // aborting the whole import.
                    if (point1 != null && point2 != null)
                    {
                        var ptStart = PointUtil.StringToXYZPoint(point1.Value, true);
                        var ptEnd = PointUtil.StringToXYZPoint(point2.Value, true);

                        var doc = Application.DocumentManager.MdiActiveDocument;
                        var db = doc.Database;
                        // Every line gets its own lock and transaction, so lines already committed
                        // stay in the drawing if a later one fails.
                        using (doc.LockDocument())
                        using (var tr = db.TransactionManager.StartTransaction())
                        {
                            // The application name must be registered in the drawing before XData
                            // naming it can be attached. The first XData value is that name,
                            // followed by the element uuid that ties the line back to its element.
                            UtilsBricsCAD.AddRegAppTableRecord(tr, db, "Vectorizer");
                            ResultBuffer xData = new ResultBuffer()
                            {
                                new Autodesk.AutoCAD.DatabaseServices.TypedValue((short)Autodesk.AutoCAD.DatabaseServices.DxfCode.ExtendedDataRegAppName, "Vectorizer"),
                                new Autodesk.AutoCAD.DatabaseServices.TypedValue((short)Autodesk.AutoCAD.DatabaseServices.DxfCode.ExtendedDataAsciiString, element.uuid)
                            };
                            using (var line_entity = new Autodesk.AutoCAD.DatabaseServices.Line(PointUtil.FromVector(ptStart), PointUtil.FromVector(ptEnd)) { Color = Color.FromRgb(0, 0, 255) })
                            {
                                // Definindo as TypedValue para o XData
                                if (xData != null) line_entity.XData = xData;
                                // The block table is opened read-only just to look up model space,
                                // which is then opened for write so the line can be appended.
                                var bt = tr.GetObject(db.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTable;
                                var btr = tr.GetObject(bt[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
                                btr.AppendEntity(line_entity);
                                // Registering the appended line with the transaction lets the
                                // commit persist it.
                                tr.AddNewlyCreatedDBObject(line_entity, true);
                                tr.Commit();
                            }
                        }

                    }

                }
                // The view is brought forward once, after all lines are drawn.
                UtilsBricsCAD.BringViewForward();
            }
            else
            {
                // With no line group nothing is drawn, though CreateLayer has already run, so the
                // element's layer exists and is current.
                MessageBox.Show("Curve import is not implemented yet!");
            }

        }
        /// <summary>
        /// The layer is found by element.name, the same name CreateLayer used, so this reverses an
        /// import. The result text is echoed to the command line.
        /// </summary>
        internal static void Delete(LSEElement element)
        {
            var document = Application.DocumentManager.MdiActiveDocument;
            using (document.LockDocument())
                BCADCommandUtil.WriteMessage("\n" + LayerDelete(document.Database, element.name));
        }
        internal static string LayerDelete(Database db, string layerName)
        {
            // Layer 0 always exists in a drawing and cannot be removed, so it is refused before
            // any transaction starts.
            if (layerName == "0")
            {
                return "Layer '0' cannot be deleted.";
            }

            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable =
                (LayerTable)trans.GetObject(db.LayerTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                if (!layerTable.Has(layerName))
                {
                    return "Layer '" + layerName + "' not found.";
                }

                // Switching the current layer to 0 first keeps the target from being current when
                // it is erased.
                db.Clayer = layerTable["0"];

                try
                {
                    Autodesk.AutoCAD.DatabaseServices.ObjectId layerId = layerTable[layerName];

                    if (db.Clayer == layerId)
                    {
                        return "Current layer cannot be deleted.";
                    }

                    Autodesk.AutoCAD.DatabaseServices.LayerTableRecord layer =
                    (LayerTableRecord)trans.GetObject(layerId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                    // Unlocking lets the entities on the layer be opened for write and erased.
                    layer.IsLocked = false;

                    // Walks every block table record, not just model space, so entities on the
                    // layer inside layouts and block definitions are erased too.
                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objectId0 in (Autodesk.AutoCAD.DatabaseServices.SymbolTable)trans.GetObject(db.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead))
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objectId in (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)trans.GetObject(objectId0, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead))
                        {
                            Autodesk.AutoCAD.DatabaseServices.Entity entity = (Autodesk.AutoCAD.DatabaseServices.Entity)trans.GetObject(objectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                            if (entity.Layer == layerName)
                            {
                                // Each entity is opened read-only and upgraded only when it
                                // matches, so unrelated entities are never opened for write.
                                entity.UpgradeOpen();
                                entity.Erase();
                            }
                        }

                    layer.Erase();
                    trans.Commit();
                    return "Layer '" + layerName + "' have been deleted.";
                }
                catch (Exception e)
                {
                    // Any failure returns the message instead of throwing. The transaction is
                    // disposed without a commit, so no erasure takes effect.
                    return "Error: " + e.Message;
                }
            }
        }

        public static void CreateLayer(LSEElement element)
        {
            try
            {
                Autodesk.AutoCAD.ApplicationServices.Document doc =
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

                Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;

                Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

                using (doc.LockDocument())
                using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
                {
                    LayerTable layerTable =
                        (LayerTable)trans.GetObject(db.LayerTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                    var layerName = element.name;
                    // An existing layer is reused and made current rather than recreated, and the
                    // color counter is not advanced.
                    if (layerTable.Has(layerName))
                    {
                        ed.WriteMessage("\nA layer with this name already exists.");
                        db.Clayer = layerTable[layerName];
                        return;
                    }

                    // Example: with _colorIndex at 257, the layer gets index 257 % 256 = 1 and the
                    // counter becomes 258.
                    Autodesk.AutoCAD.DatabaseServices.LayerTableRecord layer = new Autodesk.AutoCAD.DatabaseServices.LayerTableRecord
                    {
                        Name = layerName,
                        Color = Color.FromColorIndex(ColorMethod.ByColor, (short)(_colorIndex++ % 256))
                    };

                    // The layer table was opened read-only for the lookup and must be upgraded
                    // before a record can be added.
                    layerTable.UpgradeOpen();
                    Autodesk.AutoCAD.DatabaseServices.ObjectId layerID = layerTable.Add(layer);

                    trans.AddNewlyCreatedDBObject(layer, true);

                    db.Clayer = layerID;

                    trans.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime errors are caught and logged; other exception types reach
                // the caller.
                Log.Write(ex.Message);
            }
        }
    }
}
