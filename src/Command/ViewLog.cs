/*
 * Opens the log file with its associated program. Overriding CommandShouldBeRun lets it run
 * without a valid license.
 */
using TELRINEX.Common.Logs;
using ELNERIO.Clss;
using System.Windows;

namespace ELNERIO.Command
{
    class ViewLog : BCADCommand
    {
        protected override bool CommandShouldBeRun()
        {
            return true;
        }

        protected override void _RunCommand()
        {
            using (System.Diagnostics.Process.Start(Log.GetLogFilename()))
            {

            }
        }
    }
}
