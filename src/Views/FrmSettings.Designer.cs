namespace ELNERIO.Views
{
    partial class FrmSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSystem = new System.Windows.Forms.GroupBox();
            this.chbPlaySound = new System.Windows.Forms.CheckBox();
            this.lbLanguage = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.gbConnect4CAD = new System.Windows.Forms.GroupBox();
            this.rbObleRa = new System.Windows.Forms.RadioButton();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtObleRaPath = new System.Windows.Forms.TextBox();
            this.btnFinish = new System.Windows.Forms.Button();
            this.dlgChooseObleRaPath = new System.Windows.Forms.OpenFileDialog();
            this.Import = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ImportAs = new System.Windows.Forms.ComboBox();
            this.BuildUCS = new System.Windows.Forms.CheckBox();
            this.gbSystem.SuspendLayout();
            this.gbConnect4CAD.SuspendLayout();
            this.Import.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSystem
            // 
            this.gbSystem.Controls.Add(this.chbPlaySound);
            this.gbSystem.Controls.Add(this.lbLanguage);
            this.gbSystem.Controls.Add(this.cbLanguage);
            this.gbSystem.Location = new System.Drawing.Point(3, 6);
            this.gbSystem.Name = "gbSystem";
            this.gbSystem.Size = new System.Drawing.Size(296, 74);
            this.gbSystem.TabIndex = 13;
            this.gbSystem.TabStop = false;
            this.gbSystem.Text = "gbSystem";
            // 
            // chbPlaySound
            // 
            this.chbPlaySound.AutoSize = true;
            this.chbPlaySound.Checked = true;
            this.chbPlaySound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbPlaySound.Location = new System.Drawing.Point(6, 43);
            this.chbPlaySound.Name = "chbPlaySound";
            this.chbPlaySound.Size = new System.Drawing.Size(95, 17);
            this.chbPlaySound.TabIndex = 17;
            this.chbPlaySound.Text = "chbPlaySound";
            this.chbPlaySound.UseVisualStyleBackColor = true;
            // 
            // lbLanguage
            // 
            this.lbLanguage.AutoSize = true;
            this.lbLanguage.Location = new System.Drawing.Point(4, 16);
            this.lbLanguage.Name = "lbLanguage";
            this.lbLanguage.Size = new System.Drawing.Size(63, 13);
            this.lbLanguage.TabIndex = 13;
            this.lbLanguage.Text = "lbLanguage";
            // 
            // cbLanguage
            // 
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Items.AddRange(new object[] {
            "English",
            "Deutsch",
            "中文"});
            this.cbLanguage.Location = new System.Drawing.Point(132, 13);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(164, 21);
            this.cbLanguage.TabIndex = 14;
            // 
            // gbConnect4CAD
            // 
            this.gbConnect4CAD.Controls.Add(this.rbObleRa);
            this.gbConnect4CAD.Controls.Add(this.btnBrowse);
            this.gbConnect4CAD.Controls.Add(this.txtObleRaPath);
            this.gbConnect4CAD.Location = new System.Drawing.Point(3, 85);
            this.gbConnect4CAD.Margin = new System.Windows.Forms.Padding(2);
            this.gbConnect4CAD.Name = "gbConnect4CAD";
            this.gbConnect4CAD.Padding = new System.Windows.Forms.Padding(2);
            this.gbConnect4CAD.Size = new System.Drawing.Size(296, 59);
            this.gbConnect4CAD.TabIndex = 24;
            this.gbConnect4CAD.TabStop = false;
            this.gbConnect4CAD.Text = "gbConnect4CAD";
            // 
            // rbObleRa
            // 
            this.rbObleRa.AutoSize = true;
            this.rbObleRa.Location = new System.Drawing.Point(6, 15);
            this.rbObleRa.Margin = new System.Windows.Forms.Padding(2);
            this.rbObleRa.Name = "rbObleRa";
            this.rbObleRa.Size = new System.Drawing.Size(109, 17);
            this.rbObleRa.TabIndex = 23;
            this.rbObleRa.TabStop = true;
            this.rbObleRa.Text = "ObleRa protocol";
            this.rbObleRa.UseVisualStyleBackColor = true;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(198, 35);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(98, 23);
            this.btnBrowse.TabIndex = 22;
            this.btnBrowse.Text = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtObleRaPath
            // 
            this.txtObleRaPath.Location = new System.Drawing.Point(4, 36);
            this.txtObleRaPath.Margin = new System.Windows.Forms.Padding(2);
            this.txtObleRaPath.Name = "txtObleRaPath";
            this.txtObleRaPath.ReadOnly = true;
            this.txtObleRaPath.Size = new System.Drawing.Size(189, 20);
            this.txtObleRaPath.TabIndex = 0;
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(170, 255);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(129, 23);
            this.btnFinish.TabIndex = 23;
            this.btnFinish.Text = "btnFinish";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // dlgChooseObleRaPath
            // 
            this.dlgChooseObleRaPath.CheckFileExists = false;
            this.dlgChooseObleRaPath.FileName = "oblera4cad.lse";
            this.dlgChooseObleRaPath.Filter = "LSE files|*.lse";
            this.dlgChooseObleRaPath.RestoreDirectory = true;
            // 
            // Import
            // 
            this.Import.Controls.Add(this.BuildUCS);
            this.Import.Controls.Add(this.label1);
            this.Import.Controls.Add(this.ImportAs);
            this.Import.Location = new System.Drawing.Point(4, 148);
            this.Import.Margin = new System.Windows.Forms.Padding(2);
            this.Import.Name = "Import";
            this.Import.Padding = new System.Windows.Forms.Padding(2);
            this.Import.Size = new System.Drawing.Size(295, 96);
            this.Import.TabIndex = 24;
            this.Import.TabStop = false;
            this.Import.Text = "Import";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(44, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(203, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Import Elements from ObleRa Origins as:";
            // 
            // ImportAs
            // 
            this.ImportAs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ImportAs.FormattingEnabled = true;
            this.ImportAs.Items.AddRange(new object[] {
            "DWG",
            "Images"});
            this.ImportAs.Location = new System.Drawing.Point(56, 31);
            this.ImportAs.Name = "ImportAs";
            this.ImportAs.Size = new System.Drawing.Size(164, 21);
            this.ImportAs.TabIndex = 14;
            // 
            // BuildUCS
            // 
            this.BuildUCS.AutoSize = true;
            this.BuildUCS.Checked = true;
            this.BuildUCS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BuildUCS.Location = new System.Drawing.Point(8, 68);
            this.BuildUCS.Name = "BuildUCS";
            this.BuildUCS.Size = new System.Drawing.Size(71, 17);
            this.BuildUCS.TabIndex = 17;
            this.BuildUCS.Text = "BuildUCS";
            this.BuildUCS.UseVisualStyleBackColor = true;
            // 
            // FrmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(306, 283);
            this.Controls.Add(this.Import);
            this.Controls.Add(this.gbConnect4CAD);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.gbSystem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSettings";
            this.Text = "FrmSettings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSettings_FormClosing);
            this.Load += new System.EventHandler(this.FrmSettings_Load);
            this.gbSystem.ResumeLayout(false);
            this.gbSystem.PerformLayout();
            this.gbConnect4CAD.ResumeLayout(false);
            this.gbConnect4CAD.PerformLayout();
            this.Import.ResumeLayout(false);
            this.Import.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbSystem;
        private System.Windows.Forms.Label lbLanguage;
        private System.Windows.Forms.ComboBox cbLanguage;

        private System.Windows.Forms.GroupBox gbConnect4CAD;
        private System.Windows.Forms.RadioButton rbObleRa;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtObleRaPath;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.OpenFileDialog dlgChooseObleRaPath;
        private System.Windows.Forms.CheckBox chbPlaySound;
        private System.Windows.Forms.GroupBox Import;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ImportAs;
        private System.Windows.Forms.CheckBox BuildUCS;
    }
}
