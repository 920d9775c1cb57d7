/*
 * Runs two dialogs in turn. PlaneSelection supplies a plane mode, and ModelLinesCreation then
 * opens with that mode and, for ByFace, the plane of a face picked in between. Cancelling the
 * first dialog or the face pick ends the command before the second dialog.
 */
using ELNERIO.Clss;
using TELRINEX.Common.Clss;
using ELNERIO.Views;
using TELRINEX.Common.Logs;
using PCViews;

using System.Windows;

using Autodesk.AutoCAD.Geometry;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

namespace ELNERIO.Command
{
    class CreateModelLineProjection : BCADCommand
    {
        protected override void _RunCommand()
        {
            FrmBasePlaneSelection.PlaneMode pm;

            using (PlaneSelection frm = new PlaneSelection())
            {
                if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frm) != System.Windows.Forms.DialogResult.OK)
                    return;

                // The mode is read inside the using block, before the form is disposed.
                pm = frm.GetSelectedMode();
            }

            // Stays null for every mode other than ByFace, and the form receives that null.
            Plane facePlane = null;

            //if planeSelectionMode is set to zero then pick a plane
            if (pm == FrmBasePlaneSelection.PlaneMode.ByFace)
            {
                //pick plane first
                Entity ent = UtilsBricsCAD.PickFace();
                if (ent == null)
                    return;

                facePlane = ent.GetPlane();
            }


            using (ModelLinesCreation frm = new ModelLinesCreation())
            {
                frm.plane = facePlane;
                frm.PlaneMode = pm;
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frm);
            }
        }
    }
}
