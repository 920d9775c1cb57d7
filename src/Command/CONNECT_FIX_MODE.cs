/*
 * Switches point handling to fix mode. The setter also clears all fixed coordinates, so later
 * picks set them afresh.
 */
using Autodesk.AutoCAD.Geometry;

using ELNERIO.Command;

using ELNERIO.Clss;

using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;

using System.Windows.Forms;

using TELRINEX.Common.Interface;

namespace ELNERIO.Command
{
	class CONNECT_FIX_MODE : BCADCommand
	{
        protected override void _RunCommand()
        {
                CONNECT_OBLERA.LockOrFix = LockOrFix.Fix;
        }
    }
}
