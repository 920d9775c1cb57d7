/*
 * Starts the command-line MTEXT command; the trailing space submits it.
 */
using ELNERIO.Clss;
using Autodesk.AutoCAD.ApplicationServices;

namespace ELNERIO.Command
{
	class AddText : BCADCommand
	{
		protected override void _RunCommand()
		{
			BCADCommandUtil.SendCommand("-mtext ", "");
		}
	}
}
