/*
 * Command that opens the about dialog modally in the host application. Its run check always
 * returns true, so it can run in any state.
 */
using Autodesk.AutoCAD.ApplicationServices;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using TELRINEX.Licence;
using ELNERIO.Command;
using WF = System.Windows.Forms;
using ELNERIO.Views;

namespace ELNERIO.Command
{
    internal class ABOUT : BCADCommand
    {
        protected override void _RunCommand()
        {
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(new FrmAbout());
        }

        protected override bool CommandShouldBeRun()
        {
            return true;
        }
    }
}
