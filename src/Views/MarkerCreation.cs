using ELNERIO.Clss;
using PCResources;
using PCViews;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TELRINEX.Common.Interface;

namespace ELNERIO.Views
{
    public class MarkerCreation : FrmBase
    {
        private ListBox lbMarkers;
        private Button btnClose;

        public MarkerCreation()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This subscribes to a static event. It must be removed in FormClosing, or the closed form
        /// would keep receiving picks and creating markers.
        /// </summary>
        private void MarkerCreation_Load(object sender, EventArgs e)
        {
            InterfaceListener.OnPointPicked += ObleRaListener_OnPointPicked;
            // Picked-point callbacks are bound to this form while it is open.
            InterfaceListener.SynchronizingObject = this;

            this.Text = Resx.GetString("MARKER.TEXT");
            this.btnClose.Text = Resx.GetString("CLOSE");
        }

        private void ObleRaListener_OnPointPicked(string sPoint, LSEElement element)
        {
            // Only markers that UtilsBricsCAD.CreateMarker reports as created are listed.
            if (UtilsBricsCAD.CreateMarker(new List<string> { sPoint }))
            {
                this.lbMarkers.Items.Add(Resx.GetString("MARKER.CREATED") + ": " + sPoint);
            }
        }

        private void MarkerCreation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This mirrors Load. It unsubscribes and clears the form binding so later picks no
            // longer reach this form.
            InterfaceListener.OnPointPicked -= ObleRaListener_OnPointPicked;
            InterfaceListener.SynchronizingObject = null;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbMarkers = new System.Windows.Forms.ListBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbMarkers
            // 
            this.lbMarkers.Location = new System.Drawing.Point(12, 12);
            this.lbMarkers.Name = "lbMarkers";
            this.lbMarkers.Size = new System.Drawing.Size(276, 108);
            this.lbMarkers.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(198, 128);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // MarkerCreation
            // 
            this.ClientSize = new System.Drawing.Size(300, 163);
            this.Controls.Add(this.lbMarkers);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MarkerCreation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MarkerCreation_FormClosing);
            this.Load += new System.EventHandler(this.MarkerCreation_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
