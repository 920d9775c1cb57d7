/*
 * Base for the plugin commands. RunCommand calls the subclass's _RunCommand only when
 * CommandShouldBeRun returns true, which by default means the license is valid; otherwise it
 * prints a license message.
 */
using Autodesk.AutoCAD.ApplicationServices;

namespace ELNERIO.Command
{
    class BCADCommand
    {
        public void RunCommand()
        {
            if (CommandShouldBeRun())
            {
                _RunCommand();
            }
            else
            {
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\r\nObleRa License is not valid");
            }
        }

        protected virtual bool CommandShouldBeRun()
        {
            return TELRINEX.LicenseValidator.IsValid;
        }

        protected virtual void _RunCommand()
        {
        }
    }
}
