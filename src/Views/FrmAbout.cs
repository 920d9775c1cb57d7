using PCResources;
using PCViews;
using System;
using System.Windows.Forms;
using TELRINEX;
using TELRINEX.Common.Clss;

namespace ELNERIO.Views
{
    public class FrmAbout : FrmBase
    {
        private Label lbName;
        private Label lbVersion;
        private Label lbLicense;
        private Button btnClose;

        public FrmAbout()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Texts are filled at Load from resources, so they follow the language chosen in settings.
        /// The license line shows LicenseValidator.IsValid as it is when the dialog opens.
        /// </summary>
        private void FrmAbout_Load(object sender, EventArgs e)
        {
            this.Text = Resx.GetString("RIBBON_NAME_ABOUT");
            this.lbName.Text = "ObleRa " + PluginInfo.plugin;
            // The version is read from the plugin assembly, so it always matches the loaded build.
            this.lbVersion.Text = Resx.GetString("ABOUT.VERSION") + " " + typeof(FrmAbout).Assembly.GetName().Version;
            this.lbLicense.Text = Resx.GetString(LicenseValidator.IsValid ? "ABOUT.LICENSE_VALID" : "ABOUT.LICENSE_INVALID");
            this.btnClose.Text = Resx.GetString("CLOSE");
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbName = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbLicense = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbName
            // 
            this.lbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lbName.Location = new System.Drawing.Point(12, 12);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(260, 24);
            this.lbName.Text = "lbName";
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(12, 44);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(260, 20);
            this.lbVersion.Text = "lbVersion";
            // 
            // lbLicense
            // 
            this.lbLicense.Location = new System.Drawing.Point(12, 68);
            this.lbLicense.Name = "lbLicense";
            this.lbLicense.Size = new System.Drawing.Size(260, 20);
            this.lbLicense.Text = "lbLicense";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(182, 96);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "btnClose";
            // 
            // FrmAbout
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(284, 131);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.lbLicense);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmAbout";
            this.Load += new System.EventHandler(this.FrmAbout_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
