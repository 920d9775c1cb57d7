/*
 * Sends the command string given at construction to the active document. Unlike
 * BCADCommandUtil.SendCommand, the string is not echoed to the command line.
 */
using ELNERIO.Clss;
using Autodesk.AutoCAD.ApplicationServices;

namespace ELNERIO.Command
{
    class LispCommands : BCADCommand
    {
        protected string command;

        public LispCommands(string lspCommand)
        {
            this.command = lspCommand;
        }

        protected override void _RunCommand()
        {
            Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command, true, false, false);
        }
    }
}
