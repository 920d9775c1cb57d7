using ELNERIO.Views;

namespace ELNERIO.Command
{
    /// <summary>
    /// Opens the wall dialog modally.
    /// </summary>
    class CreateWall : BCADCommand
    {
        protected override void _RunCommand()
        {
            using (WallCreation frm = new WallCreation())
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frm);
            }
        }
    }
}
