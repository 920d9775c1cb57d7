/*
 * Opens the MarkerCreation form as a modal dialog in the host application and disposes it when the
 * dialog closes.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using ELNERIO.Clss;
using ELNERIO.Views;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;

namespace ELNERIO.Command
{
    class CreateMarker : BCADCommand
    {
        protected override void _RunCommand()
        {
            using (MarkerCreation frm = new MarkerCreation())
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frm);
            }
        }
    }
}
