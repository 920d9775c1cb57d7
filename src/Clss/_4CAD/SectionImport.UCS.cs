using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace ELNERIO.Clss._4CAD
{
    internal static partial class SectionImport
    {
        /// <summary>
        /// Creates or overwrites the named UCS, so a re-import replaces its origin and axes. The
        /// command is sent after Commit so it sees the saved record.
        /// </summary>
        static void NewUCS(Point3d origin, Vector3d xAxis, Vector3d yAxis, string name)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (doc.LockDocument())
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                UcsTable ucsTable = tr.GetObject(db.UcsTableId, OpenMode.ForRead) as UcsTable;
                UcsTableRecord ucs;
                if (ucsTable.Has(name))
                {
                    ucs = tr.GetObject(ucsTable[name], OpenMode.ForWrite) as UcsTableRecord;
                }
                else
                {
                    ucs = new UcsTableRecord { Name = name };
                    ucsTable.UpgradeOpen();
                    ucsTable.Add(ucs);
                    tr.AddNewlyCreatedDBObject(ucs, true);
                }
                ucs.Origin = origin;
                ucs.XAxis = xAxis;
                ucs.YAxis = yAxis;
                tr.Commit();
            }
            BCADCommandUtil.SendCommand("_UCS\rNA\rR\r" + name + "\r");
        }
    }
}
