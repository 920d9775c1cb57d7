/*
 * A borderless, topmost notification window with an icon and text. It places itself at the
 * bottom-right of the primary screen's working area and closes itself after the given time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PCViews
{
    public class DlgPopup : Form
    {
        public static readonly Icon ICON_ERROR = SystemIcons.Error;
        public static readonly Icon ICON_WARNING = SystemIcons.Warning;

        private System.ComponentModel.IContainer components;
        private PictureBox pbIcon;
        private Label lbText;
        private Timer closeTimer;

        public DlgPopup()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// offset lifts the popup above the working area's bottom edge. With 0, its bottom meets
        /// that edge; with an offset equal to the popup height, it sits directly above an earlier
        /// popup.
        /// </summary>
        public static DlgPopup ShowPopup(Icon icon, string text, int milliseconds, int offset)
        {
            DlgPopup popup = new DlgPopup();
            popup.pbIcon.Image = icon.ToBitmap();
            popup.lbText.Text = text;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            popup.Location = new Point(area.Right - popup.Width, area.Bottom - popup.Height - offset);
            // Must be at least 1; the Forms timer throws for zero or negative intervals.
            popup.closeTimer.Interval = milliseconds;
            popup.closeTimer.Start();
            // Show is non-modal, so the call returns at once with the open popup.
            popup.Show();
            return popup;
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps the tick from firing again while the form closes.
            this.closeTimer.Stop();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.lbText = new System.Windows.Forms.Label();
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pbIcon
            // 
            this.pbIcon.Location = new System.Drawing.Point(12, 12);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(32, 32);
            this.pbIcon.TabStop = false;
            // 
            // lbText
            // 
            this.lbText.Location = new System.Drawing.Point(52, 12);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(236, 48);
            this.lbText.Text = "lbText";
            // 
            // closeTimer
            // 
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // DlgPopup
            // 
            this.ClientSize = new System.Drawing.Size(300, 72);
            this.Controls.Add(this.pbIcon);
            this.Controls.Add(this.lbText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DlgPopup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
