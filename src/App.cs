/*
 * Acts as the AutoCAD extension entry point. On load it makes sure the ribbon palette set exists,
 * sets the shared plugin name, license letter and log file name, and builds the buttons. It then
 * wires the license and update events and starts both checks. License validity events switch the
 * buttons on or off, and a new-version event opens a modal dialog with the package data. On unload
 * it stops the interface listener, unhooks the license handler and deactivates the license.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Clss.Packages;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;

[assembly: ExtensionApplication(typeof(ELNERIO.App))]
[assembly: CommandClass(typeof(ELNERIO.Commands))]

namespace ELNERIO
{
    public class App : IExtensionApplication
    {
        internal static PaletteSet PCPanel;

        public void Initialize()
        {
            //check ribbon exists 
            if (RibbonServices.RibbonPaletteSet == null)
            {
                // create ribbon
                Autodesk.AutoCAD.Ribbon.RibbonServices.CreateRibbonPaletteSet();
            }
            // Set first so that the license letter, the log file name and the update check below
            // all use this plugin name.
            PluginInfo.plugin = "4AutoCAD";
            LicenseInfo.plugin = PluginInfo.getPluginLicenseLetter();
            Log.LOG_FILE_NAME = PluginInfo.getLOG_FILE_NAME();

            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.DocumentCreated += DocumentManager_DocumentCreated;

            Buttons.CreateButtons();

            // Subscribed before Valid(false) so that a validity change raised during that call
            // reaches the button handler.
            LicenseValidator.OnLicenseValidityChanged += LicenseValidator_OnLicenseValidityChanged;
            LicenseValidator.Valid(false);

            UpdateChecker.OnNewVersion += UpdateChecker_OnNewVersion;
            UpdateChecker.Check4Update(PluginInfo.plugin);

            // Startup ends with the buttons disabled; the license validity handler is what
            // switches them back on.
            Buttons.EnableButtons(false);
        }

        private void DocumentManager_DocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
        }

        private void LicenseValidator_OnLicenseValidityChanged(object sender, bool isValid)
        {
            Buttons.EnableButtons(isValid);
        }

        private void UpdateChecker_OnNewVersion(LSEPackages obj)
        {
            // The using block disposes the dialog after ShowDialog returns.
            using (PCViews.FrmUpdateInfo form = new PCViews.FrmUpdateInfo())
            {
                form.BringToFront();
                form.lSEPackages = obj;
                form.ShowDialog();
            }
        }

        public void Terminate()
        {
            InterfaceListener.Stop(true);
            // The handler is removed before DeActive, so a validity change raised by the
            // deactivation no longer touches the buttons.
            LicenseValidator.OnLicenseValidityChanged -= LicenseValidator_OnLicenseValidityChanged;
            LicenseValidator.DeActive();
        }
    }
}
