/*
 * Base dialog that turns picked points from the interface file into model lines. While open it
 * subscribes to OnPointPicked and collects two points for a line or three for a triangle. It then
 * hands the batch to the abstract creation methods a subclass implements. Each point can be
 * flattened onto a coordinate plane first, and closing unsubscribes and clears the shared
 * synchronising object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PCResources;
using TELRINEX.Common.Interface;

namespace PCViews
{
    public abstract class FrmBaseModelLinesCreation : FrmBase
    {
        /// <summary>
        /// Set from outside before picking starts; ByFace leaves coordinates untouched.
        /// </summary>
        public FrmBasePlaneSelection.PlaneMode PlaneMode = FrmBasePlaneSelection.PlaneMode.ByFace;

        private readonly List<string> points = new List<string>();
        private RadioButton rbLine;
        private RadioButton rbTriangle;
        private ListBox lbPoints;
        private Label lbStatus;
        private Button btnLineType;
        private Button btnClose;

        protected FrmBaseModelLinesCreation()
        {
            this.InitializeComponent();
        }

        protected abstract void SetLineType();

        protected abstract bool CreateModelLine(List<string> lstPoints);

        protected abstract bool CreateModelLineBy3Point(List<string> lstPoints);

        private void FrmBaseModelLinesCreation_Load(object sender, EventArgs e)
        {
            InterfaceListener.OnPointPicked += ObleRaListener_OnPointPicked;
            // Making this form the synchronising object delivers picked points on its thread,
            // where the list box can be updated.
            InterfaceListener.SynchronizingObject = this;

            this.Text = Resx.GetString("MODELLINE.TEXT");
            this.rbLine.Text = Resx.GetString("MODELLINE.LINE");
            this.rbTriangle.Text = Resx.GetString("MODELLINE.TRIANGLE");
            this.btnLineType.Text = Resx.GetString("MODELLINE.LINETYPE");
            this.btnClose.Text = Resx.GetString("CLOSE");
        }

        private void ObleRaListener_OnPointPicked(string sPoint, LSEElement element)
        {
            // Expects at least three space-separated parts when a plane is set, e.g. "1.5 2 3" in
            // XY mode becomes "1.5 2 0".
            string[] xyz = sPoint.Split(' ');
            if (this.PlaneMode == FrmBasePlaneSelection.PlaneMode.XY)
                xyz[2] = "0";
            else if (this.PlaneMode == FrmBasePlaneSelection.PlaneMode.XZ)
                xyz[1] = "0";
            else if (this.PlaneMode == FrmBasePlaneSelection.PlaneMode.YZ)
                xyz[0] = "0";
            this.points.Add(string.Join(" ", xyz));
            this.lbPoints.Items.Add(this.points[this.points.Count - 1]);

            // Line mode needs 2 points and triangle mode 3; switching mode mid-collection applies
            // the new count to points already held.
            if (this.points.Count < (this.rbTriangle.Checked ? 3 : 2))
                return;

            // The batch is copied and the buffer cleared before creation, so the next pick starts
            // a new shape whatever the outcome.
            List<string> lstPoints = new List<string>(this.points);
            this.points.Clear();
            this.lbPoints.Items.Clear();
            bool created = this.rbTriangle.Checked ? this.CreateModelLineBy3Point(lstPoints) : this.CreateModelLine(lstPoints);
            this.lbStatus.Text = Resx.GetString(created ? "MODELLINE.CREATED" : "MODELLINE.FAILED");
        }

        private void FrmBaseModelLinesCreation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only this handler is removed; the watcher itself keeps running.
            InterfaceListener.OnPointPicked -= ObleRaListener_OnPointPicked;
            // Cleared so later events do not try to marshal onto a closed form.
            InterfaceListener.SynchronizingObject = null;
        }

        private void btnLineType_Click(object sender, EventArgs e)
        {
            this.SetLineType();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rbLine = new System.Windows.Forms.RadioButton();
            this.rbTriangle = new System.Windows.Forms.RadioButton();
            this.lbPoints = new System.Windows.Forms.ListBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnLineType = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbLine
            // 
            this.rbLine.AutoSize = true;
            this.rbLine.Checked = true;
            this.rbLine.Location = new System.Drawing.Point(16, 16);
            this.rbLine.Name = "rbLine";
            this.rbLine.TabIndex = 0;
            this.rbLine.TabStop = true;
            this.rbLine.Text = "rbLine";
            // 
            // rbTriangle
            // 
            this.rbTriangle.AutoSize = true;
            this.rbTriangle.Location = new System.Drawing.Point(16, 70);
            this.rbTriangle.Name = "rbTriangle";
            this.rbTriangle.TabIndex = 1;
            this.rbTriangle.Text = "rbTriangle";
            // 
            // lbPoints
            // 
            this.lbPoints.Location = new System.Drawing.Point(16, 124);
            this.lbPoints.Name = "lbPoints";
            this.lbPoints.Size = new System.Drawing.Size(1841, 380);
            this.lbPoints.TabIndex = 2;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(16, 520);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(1841, 55);
            // 
            // btnLineType
            // 
            this.btnLineType.Location = new System.Drawing.Point(16, 659);
            this.btnLineType.Name = "btnLineType";
            this.btnLineType.Size = new System.Drawing.Size(912, 55);
            this.btnLineType.TabIndex = 3;
            this.btnLineType.Text = "btnLineType";
            this.btnLineType.Click += new System.EventHandler(this.btnLineType_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(945, 659);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(912, 55);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmBaseModelLinesCreation
            // 
            this.ClientSize = new System.Drawing.Size(1873, 730);
            this.Controls.Add(this.rbLine);
            this.Controls.Add(this.rbTriangle);
            this.Controls.Add(this.lbPoints);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnLineType);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmBaseModelLinesCreation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmBaseModelLinesCreation_FormClosing);
            this.Load += new System.EventHandler(this.FrmBaseModelLinesCreation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
