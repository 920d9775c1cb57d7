/*
 * Asks for confirmation, then deactivates the license. On failure an alert is shown; on success
 * the point connection is dropped, so picks no longer reach the drawing.
 */
using ELNERIO.Clss;
using System.Windows;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;

using Autodesk.AutoCAD.ApplicationServices;

namespace ELNERIO.Command
{
    class DeActive : BCADCommand
    {
        protected override void _RunCommand()
        {

        if (MessageBox.Show("Are you sure you want to deactivate license?", "ObleRa " + PluginInfo.plugin, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                if (!TELRINEX.LicenseValidator.DeActive())
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Deactivate license command was unsuccessful");
                }
                else
                {
                    CONNECT_OBLERA.Disconnect();
                }
            }

        }
    }
}
