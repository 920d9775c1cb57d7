/*
 * Command that activates the plugin's license and reports the outcome in an alert dialog. Failures
 * are told apart by the validator's error code, and a successful activation shows an alert only
 * when it ran in trial mode. The run check always returns true, so activation stays reachable
 * without a valid license.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using TELRINEX.Licence;
using ELNERIO.Command;
using WF = System.Windows.Forms;

namespace ELNERIO.Command
{
    internal class Active : BCADCommand
    {
        protected override void _RunCommand()
        {
            // Active returns only pass or fail, and the reason is read afterwards from the static
            // ErrorCode, so that property must be read after this call.
            bool validate = LicenseValidator.Active();

            if (!validate)
            {
                if (LicenseValidator.ErrorCode == ErrorCode.LicenseKeyCannotBeUsedForThisProduct)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("The license file is not valid for this version of the 4BricsCAD - Plugin.\nPlease contact our support.");
                }
                else if (LicenseValidator.ErrorCode == ErrorCode.LicenseNotFound)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("No license file was found! You also have no time left on Evaluation Mode!\nLicense activation failed.");
                }
                else
                {
                    // Every error code other than the two above ends here, including failures of
                    // the online check.
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Verification of the online license failed. \nYour license may currently be in use or you don't have an internet connection to verify the license.");
                }
            }
            else
            {
                // A passing result can still carry the trial-mode code, which gets its own notice.
                if (LicenseValidator.ErrorCode == ErrorCode.LicenceTrialMode)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("No license file was found! You are running on Evaluation Mode!");
                }
            }
        }

        protected override bool CommandShouldBeRun()
        {
            return true;
        }
    }
}
