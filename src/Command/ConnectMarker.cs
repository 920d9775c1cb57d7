/*
 * Asks for two point entities in turn, reads their positions in a read-only transaction and draws
 * a line between them with LineUtil.CreateLine. Cancelling either prompt ends the command without
 * drawing.
 */
using System.Text;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using ELNERIO.Clss;
using TELRINEX.Common.Logs;

namespace ELNERIO.Command
{
	class ConnectMarker : BCADCommand
	{
        protected override void _RunCommand()
        {
            Editor mdiActEd = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptEntityOptions peo = new PromptEntityOptions(PCResources.Resx.GetString("MARKER.SELECT_FIRST"));
            peo.SetRejectMessage(PCResources.Resx.GetString("SELECTION.IS_NOT_MARKER"));
            // Both prompts accept only DBPoint and classes derived from it. Other picks get the
            // reject message and the prompt repeats.
            peo.AddAllowedClass(typeof(DBPoint), true);
            PromptEntityResult per = mdiActEd.GetEntity(peo);
            if (per.Status == PromptStatus.OK)
            {
                ObjectId firstMarkerObjectId = per.ObjectId;
                // The same options object is reused, so the second prompt keeps the DBPoint filter
                // and only the message changes.
                peo.Message = PCResources.Resx.GetString("MARKER.SELECT_SECOND");
                per = mdiActEd.GetEntity(peo);
                if (per.Status == PromptStatus.OK)
                {
                    ObjectId secondMarkerObjectId = per.ObjectId;
                    Database db = HostApplicationServices.WorkingDatabase;
                    // Defaults to the origin, so an id that does not open as a DBPoint leaves that
                    // end at (0,0,0).
                    Point3d firstMarker = new Point3d();
                    Point3d secondMarker = new Point3d();
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        DBPoint marker = trans.GetObject(firstMarkerObjectId, OpenMode.ForRead) as DBPoint;
                        if (marker != null)
                        {
                            firstMarker = marker.Position;
                        }
                        marker = trans.GetObject(secondMarkerObjectId, OpenMode.ForRead) as DBPoint;
                        if (marker != null)
                        {
                            secondMarker = marker.Position;
                        }
                        // The positions are copied out before the transaction ends; the line is
                        // created afterwards, outside it.
                        trans.Commit();
                    }
                    if (firstMarkerObjectId != ObjectId.Null && secondMarkerObjectId != ObjectId.Null)
                    {
                        ELNERIO.Clss.LineUtil.CreateLine(firstMarker, secondMarker);
                    }
                }
            }
        }
    }
}
