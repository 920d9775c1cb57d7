/*
 * Opens ModelLinesCreation as a modal dialog and disposes it afterwards. Unlike the projection
 * command, it sets neither plane nor plane mode before showing the form.
 */
using ELNERIO.Clss;
using TELRINEX.Common.Clss;
using ELNERIO.Views;

using System.Windows;

using Autodesk.AutoCAD.Geometry;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

namespace ELNERIO.Command
{
    class CreateModelLine : BCADCommand
    {
        protected override void _RunCommand()
        {
            using (ModelLinesCreation frm = new ModelLinesCreation())
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frm);
            }
        }
    }
}
