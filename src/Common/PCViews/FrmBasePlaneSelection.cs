/*
 * Dialog where the user picks how points are projected: by face, or onto the XY, XZ or YZ plane.
 * OK and Cancel set the dialog result, and GetSelectedMode reads the checked radio button
 * afterwards.
 */
using System;
using System.Windows.Forms;
using PCResources;

namespace PCViews
{
    public class FrmBasePlaneSelection : FrmBase
    {
        /// <summary>
        /// ByFace is zero and the default, and leaves points unchanged in the line creation dialog.
        /// </summary>
        public enum PlaneMode { ByFace = 0, XY, XZ, YZ }

        private RadioButton rbByFace;
        private RadioButton rbXY;
        private RadioButton rbXZ;
        private RadioButton rbYZ;
        private Button btnOK;
        private Button btnCancel;

        public FrmBasePlaneSelection()
        {
            this.InitializeComponent();
        }

        public PlaneMode GetSelectedMode()
        {
            // Checked in order; ByFace is returned whenever none of the three plane buttons is
            // checked.
            if (this.rbXY.Checked)
                return PlaneMode.XY;
            if (this.rbXZ.Checked)
                return PlaneMode.XZ;
            if (this.rbYZ.Checked)
                return PlaneMode.YZ;
            return PlaneMode.ByFace;
        }

        private void FrmBasePlaneSelection_Load(object sender, EventArgs e)
        {
            // Only the by-face label and the buttons are localised; the axis names stay fixed.
            this.Text = Resx.GetString("PLANE.TEXT");
            this.rbByFace.Text = Resx.GetString("PLANE.BYFACE");
            this.btnOK.Text = Resx.GetString("OK");
            this.btnCancel.Text = Resx.GetString("CANCEL");
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rbByFace = new System.Windows.Forms.RadioButton();
            this.rbXY = new System.Windows.Forms.RadioButton();
            this.rbXZ = new System.Windows.Forms.RadioButton();
            this.rbYZ = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbByFace
            // 
            this.rbByFace.AutoSize = true;
            this.rbByFace.Checked = true;
            this.rbByFace.Location = new System.Drawing.Point(12, 12);
            this.rbByFace.Name = "rbByFace";
            this.rbByFace.TabIndex = 0;
            this.rbByFace.TabStop = true;
            this.rbByFace.Text = "rbByFace";
            // 
            // rbXY
            // 
            this.rbXY.AutoSize = true;
            this.rbXY.Location = new System.Drawing.Point(12, 36);
            this.rbXY.Name = "rbXY";
            this.rbXY.TabIndex = 1;
            this.rbXY.Text = "XY";
            // 
            // rbXZ
            // 
            this.rbXZ.AutoSize = true;
            this.rbXZ.Location = new System.Drawing.Point(12, 60);
            this.rbXZ.Name = "rbXZ";
            this.rbXZ.TabIndex = 2;
            this.rbXZ.Text = "XZ";
            // 
            // rbYZ
            // 
            this.rbYZ.AutoSize = true;
            this.rbYZ.Location = new System.Drawing.Point(12, 84);
            this.rbYZ.Name = "rbYZ";
            this.rbYZ.TabIndex = 3;
            this.rbYZ.Text = "YZ";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(12, 114);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "btnOK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(108, 114);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "btnCancel";
            // 
            // FrmBasePlaneSelection
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(210, 149);
            this.Controls.Add(this.rbByFace);
            this.Controls.Add(this.rbXY);
            this.Controls.Add(this.rbXZ);
            this.Controls.Add(this.rbYZ);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmBasePlaneSelection";
            this.Load += new System.EventHandler(this.FrmBasePlaneSelection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
