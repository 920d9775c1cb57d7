/*
 * Shows the plug-in's update details in a fixed dialog. On Load it finds the package for
 * PluginInfo.plugin in lSEPackages, which the caller sets before showing the form, and fills the
 * caption, button and label from Resx strings. If lSEPackages is null or has no match, the version
 * and the link text stay empty.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using PCResources;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Clss.Packages;

namespace PCViews
{
    public class FrmUpdateInfo : FrmBase
    {
        public LSEPackages lSEPackages;

        private Label lbNewVersion;
        private LinkLabel llUrl;
        private Button btnClose;

        public FrmUpdateInfo()
        {
            this.InitializeComponent();
        }

        private void FrmUpdateInfo_Load(object sender, EventArgs e)
        {
            LSEPackage package = lSEPackages?.Find(PluginInfo.plugin);
            this.Text = Resx.GetString("UPDATE.TEXT");
            this.btnClose.Text = Resx.GetString("CLOSE");
            this.lbNewVersion.Text = Resx.GetString("UPDATE.NEW_VERSION") + " ObleRa " + PluginInfo.plugin + " " + package?.version;
            this.llUrl.Text = package?.url;
        }

        private void llUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts whatever the link text names and disposes the returned Process; a using block
            // accepts a null result.
            using (Process.Start(this.llUrl.Text))
            {
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbNewVersion = new System.Windows.Forms.Label();
            this.llUrl = new System.Windows.Forms.LinkLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbNewVersion
            // 
            this.lbNewVersion.Location = new System.Drawing.Point(12, 12);
            this.lbNewVersion.Name = "lbNewVersion";
            this.lbNewVersion.Size = new System.Drawing.Size(360, 20);
            this.lbNewVersion.Text = "lbNewVersion";
            // 
            // llUrl
            // 
            this.llUrl.Location = new System.Drawing.Point(12, 36);
            this.llUrl.Name = "llUrl";
            this.llUrl.Size = new System.Drawing.Size(360, 20);
            this.llUrl.TabIndex = 0;
            this.llUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUrl_LinkClicked);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(282, 64);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "btnClose";
            // 
            // FrmUpdateInfo
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 99);
            this.Controls.Add(this.lbNewVersion);
            this.Controls.Add(this.llUrl);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmUpdateInfo";
            this.Load += new System.EventHandler(this.FrmUpdateInfo_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
