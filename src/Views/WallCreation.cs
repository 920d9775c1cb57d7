/*
 * Dialog that draws straight walls from pairs of points picked through an external listener.
 * Loading subscribes to the listener and seeds height and width from the host's PSOLHEIGHT and
 * PSOLWIDTH variables. Each picked point is scaled from meters into the drawing's units and
 * stored. Every second pick turns the pair into a POLYSOLID command string for the active
 * document, and the list is then emptied. Closing the form removes the pick subscription.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using PCResources;
using PCViews;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ELNERIO.Views
{
    public class WallCreation : FrmBase
    {
        private IContainer components;
        private Button btnOpenAndFinish;
        private NumericUpDown numWallOffset;
        private CheckBox chbWallOffset;
        private ComboBox cbWallType;
        private GroupBox gbCommands;
        private RichTextBox rtbCommands;
        private TextBox tbCommandString;
        private GroupBox gbWallType;
        private GroupBox gbWallOffset;
        private NumericUpDown numWallThickness;
        private Button button1;
        private GroupBox gbPreview;
        private PictureBox pbPreview;
        private Button btnHelp;
        private Button btnCloseAndFinish;
        private Label label2;
        private Label label1;
        private NumericUpDown numWidth;
        private NumericUpDown numHeight;
        private GroupBox gbTop;
        private GroupBox gbTopOffset;
        private Button btnTop;
        private NumericUpDown numTopOffset;
        private ComboBox cbTopConstraint;
        private GroupBox gbBottom;
        private ComboBox cbBottomConstraint;
        private GroupBox gbBottomOffset;
        private NumericUpDown numBottomOffset;
        private Button btnBottom;
        /// <summary>
        /// Points picked so far. Between picks it holds at most one point, because it is cleared as
        /// soon as a second point completes a wall.
        /// </summary>
        private List<Point3d> wallPoints = new List<Point3d>();
        /// <summary>
        /// Captured when the form is built and read only for its Insunits in the pick handler,
        /// while the walls go to the active document's database.
        /// </summary>
        private Database database = HostApplicationServices.WorkingDatabase;

        public WallCreation()
        {
            this.InitializeComponent();
        }

        private void WndWallCreation_Load(object sender, EventArgs e)
        {
            // Subscribed here and removed in the closing handler, so picks reach the form only
            // while it is open.
            InterfaceListener.OnPointPicked += ObleRaListener_OnPointPicked;
            InterfaceListener.SynchronizingObject = this;

            this.Text = Resx.GetString("WALL.TEXT");
            this.gbPreview.Text = Resx.GetString("PREVIEW");
            this.gbWallType.Text = Resx.GetString("WALLTYPE");
            this.chbWallOffset.Text = Resx.GetString("WALL.OFFSET");
            this.btnOpenAndFinish.Text = Resx.GetString("WALL.FINISH_OPEN_ROOM");
            this.btnHelp.Text = Resx.GetString("HELP");

            // The image path is built from the plugin assembly's folder. Image.FromFile keeps the
            // file open until the image is disposed, which Dispose does.
            this.pbPreview.Image = Image.FromFile(Path.Combine(Path.GetDirectoryName(typeof(WallCreation).Assembly.Location), "Resources", "img", "Wall1.png"));
            this.tbCommandString.Text = Resx.GetString("WALL.PC_FIRST_POINT");

            // decimal.Parse uses the current culture, and assigning a value outside 0 to 1000
            // throws, because both boxes have a maximum of 1000.
            this.numHeight.Value = decimal.Parse(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("PSOLHEIGHT").ToString());
            this.numWidth.Value = decimal.Parse(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("PSOLWIDTH").ToString());
        }

        private void ObleRaListener_OnPointPicked(string sPoint, LSEElement element)
        {
            // Expects three space-separated coordinates in invariant format, for example 1.5 2 0.
            // Fewer parts or malformed numbers throw and end in the message box below.
            string[] sArgs = sPoint.Split(' ');
            try
            {
                string sError = string.Empty;
                Point3d point = new Point3d(double.Parse(sArgs[0], CultureInfo.InvariantCulture), double.Parse(sArgs[1], CultureInfo.InvariantCulture), double.Parse(sArgs[2], CultureInfo.InvariantCulture));

                // Scales from meters to the drawing's insertion units. In a millimeter drawing the
                // factor is 1000, so 1.5 2 0 becomes 1500 2000 0.
                double dFactor = UnitsConverter.GetConversionFactor(UnitsValue.Meters, this.database.Insunits);
                point = point.MultiplyBy(dFactor);

                if (sError == string.Empty)
                {
                    this.wallPoints.Add(point);
                    Console.Beep(700, 500);

                    if (this.wallPoints.Count == 1)
                    {
                        this.tbCommandString.Text = Resx.GetString("WALL.PC_SECOND_POINT");
                        this.rtbCommands.Text = "(1) " + Resx.GetString("SUCCESS_PICKPOINT") + "\n";
                    }
                    else
                    {
                        this.tbCommandString.Text = Resx.GetString("WALL.PC_FIRST_POINT");
                        if (this.rtbCommands.Text.Contains(Resx.GetString("HEIGHT")))
                        {
                            this.rtbCommands.Text = "(1) " + Resx.GetString("SUCCESS_PICKPOINT") + "\n";
                        }

                        this.rtbCommands.Text += "(2) " + Resx.GetString("SUCCESS_PICKPOINT") + "\n";

                        CreateWalls(wallPoints);
                        // Cleared after drawing, so the next pick starts a new wall rather than
                        // continuing from this end point.
                        this.wallPoints.Clear();
                    }
                }
                else
                {
                    Console.Beep(700, 500);

                    DlgPopup.ShowPopup(DlgPopup.ICON_ERROR, sError, General.CLOSE_TIMER_TICK, 0);
                }

                this.rtbCommands.Select(this.rtbCommands.Text.Length - 1, 0);
                this.rtbCommands.ScrollToCaret();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Walks the list in pairs: each odd index i ends a wall that starts at i - 1. Two points
        /// give one wall, four give two, and an odd trailing point is ignored.
        /// </summary>
        private bool CreateWalls(List<Point3d> wallPoints)
        {
            Autodesk.AutoCAD.ApplicationServices.Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            for (int i = 0; i < wallPoints.Count; i++)
            {
                if (i % 2 == 1)
                {
                    using (Transaction transaction = acCurDb.TransactionManager.StartTransaction())
                    {
                        // Both ends are flattened to Z = 0 whatever height was picked. For (0,0,5)
                        // and (4,3,2), the wall runs from (0,0,0) to (4,3,0) and logs length 5.
                        Point3d pointStart = new Point3d(wallPoints[i - 1].X, wallPoints[i - 1].Y, 0.0);
                        Point3d pointEnd = new Point3d(wallPoints[i].X, wallPoints[i].Y, 0.0);

                        // The w and h options take the width and height box values, then the start
                        // and end points follow, and the trailing returns end the command.
                        // Invariant culture keeps dots as decimal marks, since commas here
                        // separate coordinates.
                        string sCommand = string.Format(CultureInfo.InvariantCulture, "_POLYSOLID\rw\r{0}\rh\r{1}\r{2},{3},{4}\r{5},{6},{7}\r\r\r",
                            this.numWidth.Value, this.numHeight.Value, pointStart.X, pointStart.Y, pointStart.Z, pointEnd.X, pointEnd.Y, pointEnd.Z);

                        // Subscribed before the command is queued. The handler removes itself on
                        // the first object appended to the database.
                        acCurDb.ObjectAppended += new ObjectEventHandler(this.Database_ObjectAppended);
                        // SendStringToExecute queues the string on the active document instead of
                        // running it inside this transaction.
                        acDoc.SendStringToExecute(sCommand, true, false, true);
                        transaction.Commit();

                        this.rtbCommands.Text += Resx.GetString("WALL.WALL_MEASURED") + " " + Resx.GetString("LENGTH") + "=" + Math.Round(pointStart.DistanceTo(pointEnd), General.digitPrecision).ToString() + " " + acCurDb.Insunits.ToString() + ".\n";
                    }
                }
            }

            return false;
        }

        private void Database_ObjectAppended(object sender, ObjectEventArgs e)
        {
            ((Database)sender).ObjectAppended -= new ObjectEventHandler(this.Database_ObjectAppended);
        }

        /// <summary>
        /// Unsubscribes the pick handler so the listener stops calling into a closed form.
        /// </summary>
        private void WndWallCreation_FormClosing(object sender, FormClosingEventArgs e)
        {
            InterfaceListener.OnPointPicked -= new Action<string, LSEElement>(this.ObleRaListener_OnPointPicked);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            General.HelpBrowser();
        }

        private void btnCloseAndFinish_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                pbPreview.Image?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnOpenAndFinish = new System.Windows.Forms.Button();
            this.numWallOffset = new System.Windows.Forms.NumericUpDown();
            this.chbWallOffset = new System.Windows.Forms.CheckBox();
            this.cbWallType = new System.Windows.Forms.ComboBox();
            this.gbCommands = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numWidth = new System.Windows.Forms.NumericUpDown();
            this.numHeight = new System.Windows.Forms.NumericUpDown();
            this.tbCommandString = new System.Windows.Forms.TextBox();
            this.rtbCommands = new System.Windows.Forms.RichTextBox();
            this.gbWallType = new System.Windows.Forms.GroupBox();
            this.numWallThickness = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.gbWallOffset = new System.Windows.Forms.GroupBox();
            this.gbPreview = new System.Windows.Forms.GroupBox();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCloseAndFinish = new System.Windows.Forms.Button();
            this.gbTop = new System.Windows.Forms.GroupBox();
            this.gbTopOffset = new System.Windows.Forms.GroupBox();
            this.btnTop = new System.Windows.Forms.Button();
            this.numTopOffset = new System.Windows.Forms.NumericUpDown();
            this.cbTopConstraint = new System.Windows.Forms.ComboBox();
            this.gbBottom = new System.Windows.Forms.GroupBox();
            this.cbBottomConstraint = new System.Windows.Forms.ComboBox();
            this.gbBottomOffset = new System.Windows.Forms.GroupBox();
            this.numBottomOffset = new System.Windows.Forms.NumericUpDown();
            this.btnBottom = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numWallOffset)).BeginInit();
            this.gbCommands.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            this.gbWallType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numWallThickness)).BeginInit();
            this.gbWallOffset.SuspendLayout();
            this.gbPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.gbTop.SuspendLayout();
            this.gbTopOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTopOffset)).BeginInit();
            this.gbBottom.SuspendLayout();
            this.gbBottomOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBottomOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpenAndFinish
            // 
            this.btnOpenAndFinish.Location = new System.Drawing.Point(803, 599);
            this.btnOpenAndFinish.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnOpenAndFinish.Name = "btnOpenAndFinish";
            this.btnOpenAndFinish.Size = new System.Drawing.Size(507, 55);
            this.btnOpenAndFinish.TabIndex = 18;
            this.btnOpenAndFinish.Text = "btnOpenAndFinish";
            this.btnOpenAndFinish.UseVisualStyleBackColor = true;
            // 
            // numWallOffset
            // 
            this.numWallOffset.DecimalPlaces = 1;
            this.numWallOffset.Enabled = false;
            this.numWallOffset.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numWallOffset.Location = new System.Drawing.Point(16, 45);
            this.numWallOffset.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.numWallOffset.Name = "numWallOffset";
            this.numWallOffset.Size = new System.Drawing.Size(477, 38);
            this.numWallOffset.TabIndex = 16;
            // 
            // chbWallOffset
            // 
            this.chbWallOffset.AutoSize = true;
            this.chbWallOffset.Location = new System.Drawing.Point(0, 0);
            this.chbWallOffset.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.chbWallOffset.Name = "chbWallOffset";
            this.chbWallOffset.Size = new System.Drawing.Size(231, 36);
            this.chbWallOffset.TabIndex = 15;
            this.chbWallOffset.Text = "chbWallOffset";
            this.chbWallOffset.UseVisualStyleBackColor = true;
            // 
            // cbWallType
            // 
            this.cbWallType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWallType.DropDownWidth = 119;
            this.cbWallType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbWallType.FormattingEnabled = true;
            this.cbWallType.Location = new System.Drawing.Point(19, 43);
            this.cbWallType.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbWallType.Name = "cbWallType";
            this.cbWallType.Size = new System.Drawing.Size(311, 39);
            this.cbWallType.TabIndex = 13;
            // 
            // gbCommands
            // 
            this.gbCommands.Controls.Add(this.gbTop);
            this.gbCommands.Controls.Add(this.gbBottom);
            this.gbCommands.Controls.Add(this.label2);
            this.gbCommands.Controls.Add(this.label1);
            this.gbCommands.Controls.Add(this.numWidth);
            this.gbCommands.Controls.Add(this.numHeight);
            this.gbCommands.Controls.Add(this.tbCommandString);
            this.gbCommands.Controls.Add(this.rtbCommands);
            this.gbCommands.Location = new System.Drawing.Point(803, 0);
            this.gbCommands.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbCommands.Name = "gbCommands";
            this.gbCommands.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbCommands.Size = new System.Drawing.Size(1035, 711);
            this.gbCommands.TabIndex = 1;
            this.gbCommands.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(401, 589);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 32);
            this.label2.TabIndex = 8;
            this.label2.Text = "Width";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 589);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 32);
            this.label1.TabIndex = 8;
            this.label1.Text = "Height";
            // 
            // numWidth
            // 
            this.numWidth.DecimalPlaces = 1;
            this.numWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numWidth.Location = new System.Drawing.Point(523, 587);
            this.numWidth.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.numWidth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numWidth.Name = "numWidth";
            this.numWidth.Size = new System.Drawing.Size(224, 38);
            this.numWidth.TabIndex = 7;
            // 
            // numHeight
            // 
            this.numHeight.DecimalPlaces = 1;
            this.numHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numHeight.Location = new System.Drawing.Point(130, 587);
            this.numHeight.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.numHeight.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numHeight.Name = "numHeight";
            this.numHeight.Size = new System.Drawing.Size(224, 38);
            this.numHeight.TabIndex = 7;
            // 
            // tbCommandString
            // 
            this.tbCommandString.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCommandString.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbCommandString.Location = new System.Drawing.Point(19, 522);
            this.tbCommandString.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.tbCommandString.Name = "tbCommandString";
            this.tbCommandString.ReadOnly = true;
            this.tbCommandString.Size = new System.Drawing.Size(1003, 32);
            this.tbCommandString.TabIndex = 3;
            this.tbCommandString.TabStop = false;
            // 
            // rtbCommands
            // 
            this.rtbCommands.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbCommands.Location = new System.Drawing.Point(16, 31);
            this.rtbCommands.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.rtbCommands.Name = "rtbCommands";
            this.rtbCommands.ReadOnly = true;
            this.rtbCommands.Size = new System.Drawing.Size(1003, 250);
            this.rtbCommands.TabIndex = 2;
            this.rtbCommands.TabStop = false;
            this.rtbCommands.Text = "";
            // 
            // gbWallType
            // 
            this.gbWallType.Controls.Add(this.numWallThickness);
            this.gbWallType.Controls.Add(this.button1);
            this.gbWallType.Controls.Add(this.cbWallType);
            this.gbWallType.Location = new System.Drawing.Point(803, 477);
            this.gbWallType.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbWallType.Name = "gbWallType";
            this.gbWallType.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbWallType.Size = new System.Drawing.Size(507, 107);
            this.gbWallType.TabIndex = 12;
            this.gbWallType.TabStop = false;
            this.gbWallType.Text = "gbWallType";
            // 
            // numWallThickness
            // 
            this.numWallThickness.DecimalPlaces = 1;
            this.numWallThickness.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numWallThickness.Location = new System.Drawing.Point(349, 45);
            this.numWallThickness.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.numWallThickness.Name = "numWallThickness";
            this.numWallThickness.Size = new System.Drawing.Size(141, 38);
            this.numWallThickness.TabIndex = 14;
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(352, 100);
            this.button1.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(200, 55);
            this.button1.TabIndex = 31;
            this.button1.Text = "Measure";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // gbWallOffset
            // 
            this.gbWallOffset.Controls.Add(this.chbWallOffset);
            this.gbWallOffset.Controls.Add(this.numWallOffset);
            this.gbWallOffset.Location = new System.Drawing.Point(1328, 477);
            this.gbWallOffset.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbWallOffset.Name = "gbWallOffset";
            this.gbWallOffset.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbWallOffset.Size = new System.Drawing.Size(509, 107);
            this.gbWallOffset.TabIndex = 37;
            this.gbWallOffset.TabStop = false;
            // 
            // gbPreview
            // 
            this.gbPreview.Controls.Add(this.pbPreview);
            this.gbPreview.Location = new System.Drawing.Point(16, 0);
            this.gbPreview.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbPreview.Name = "gbPreview";
            this.gbPreview.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbPreview.Size = new System.Drawing.Size(773, 711);
            this.gbPreview.TabIndex = 0;
            this.gbPreview.TabStop = false;
            this.gbPreview.Text = "gbPreview";
            // 
            // pbPreview
            // 
            this.pbPreview.Location = new System.Drawing.Point(13, 29);
            this.pbPreview.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(747, 668);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPreview.TabIndex = 0;
            this.pbPreview.TabStop = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(1325, 656);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(512, 55);
            this.btnHelp.TabIndex = 21;
            this.btnHelp.Text = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCloseAndFinish
            // 
            this.btnCloseAndFinish.Location = new System.Drawing.Point(803, 656);
            this.btnCloseAndFinish.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnCloseAndFinish.Name = "btnCloseAndFinish";
            this.btnCloseAndFinish.Size = new System.Drawing.Size(507, 55);
            this.btnCloseAndFinish.TabIndex = 19;
            this.btnCloseAndFinish.Text = "Close";
            this.btnCloseAndFinish.UseVisualStyleBackColor = true;
            this.btnCloseAndFinish.Click += new System.EventHandler(this.btnCloseAndFinish_Click);
            // 
            // gbTop
            // 
            this.gbTop.Controls.Add(this.gbTopOffset);
            this.gbTop.Controls.Add(this.cbTopConstraint);
            this.gbTop.Location = new System.Drawing.Point(528, 320);
            this.gbTop.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbTop.Name = "gbTop";
            this.gbTop.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbTop.Size = new System.Drawing.Size(507, 207);
            this.gbTop.TabIndex = 10;
            this.gbTop.TabStop = false;
            this.gbTop.Text = "gbTop";
            // 
            // gbTopOffset
            // 
            this.gbTopOffset.Controls.Add(this.btnTop);
            this.gbTopOffset.Controls.Add(this.numTopOffset);
            this.gbTopOffset.Location = new System.Drawing.Point(16, 93);
            this.gbTopOffset.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbTopOffset.Name = "gbTopOffset";
            this.gbTopOffset.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbTopOffset.Size = new System.Drawing.Size(472, 100);
            this.gbTopOffset.TabIndex = 34;
            this.gbTopOffset.TabStop = false;
            this.gbTopOffset.Text = "gbTopOffset";
            // 
            // btnTop
            // 
            this.btnTop.Location = new System.Drawing.Point(251, 33);
            this.btnTop.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnTop.Name = "btnTop";
            this.btnTop.Size = new System.Drawing.Size(208, 55);
            this.btnTop.TabIndex = 11;
            this.btnTop.Text = "btnTop";
            this.btnTop.UseVisualStyleBackColor = true;
            // 
            // numTopOffset
            // 
            this.numTopOffset.DecimalPlaces = 1;
            this.numTopOffset.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numTopOffset.Location = new System.Drawing.Point(16, 38);
            this.numTopOffset.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.numTopOffset.Name = "numTopOffset";
            this.numTopOffset.Size = new System.Drawing.Size(224, 38);
            this.numTopOffset.TabIndex = 10;
            // 
            // cbTopConstraint
            // 
            this.cbTopConstraint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTopConstraint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbTopConstraint.FormattingEnabled = true;
            this.cbTopConstraint.Location = new System.Drawing.Point(16, 38);
            this.cbTopConstraint.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbTopConstraint.Name = "cbTopConstraint";
            this.cbTopConstraint.Size = new System.Drawing.Size(465, 39);
            this.cbTopConstraint.TabIndex = 9;
            // 
            // gbBottom
            // 
            this.gbBottom.Controls.Add(this.cbBottomConstraint);
            this.gbBottom.Controls.Add(this.gbBottomOffset);
            this.gbBottom.Location = new System.Drawing.Point(0, 320);
            this.gbBottom.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbBottom.Name = "gbBottom";
            this.gbBottom.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbBottom.Size = new System.Drawing.Size(507, 207);
            this.gbBottom.TabIndex = 9;
            this.gbBottom.TabStop = false;
            this.gbBottom.Text = "gbBottom";
            // 
            // cbBottomConstraint
            // 
            this.cbBottomConstraint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBottomConstraint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbBottomConstraint.FormattingEnabled = true;
            this.cbBottomConstraint.Location = new System.Drawing.Point(19, 38);
            this.cbBottomConstraint.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbBottomConstraint.Name = "cbBottomConstraint";
            this.cbBottomConstraint.Size = new System.Drawing.Size(465, 39);
            this.cbBottomConstraint.TabIndex = 5;
            // 
            // gbBottomOffset
            // 
            this.gbBottomOffset.Controls.Add(this.numBottomOffset);
            this.gbBottomOffset.Controls.Add(this.btnBottom);
            this.gbBottomOffset.Location = new System.Drawing.Point(19, 93);
            this.gbBottomOffset.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbBottomOffset.Name = "gbBottomOffset";
            this.gbBottomOffset.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.gbBottomOffset.Size = new System.Drawing.Size(472, 100);
            this.gbBottomOffset.TabIndex = 34;
            this.gbBottomOffset.TabStop = false;
            this.gbBottomOffset.Text = "gbBottomOffset";
            // 
            // numBottomOffset
            // 
            this.numBottomOffset.DecimalPlaces = 1;
            this.numBottomOffset.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numBottomOffset.Location = new System.Drawing.Point(16, 38);
            this.numBottomOffset.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.numBottomOffset.Name = "numBottomOffset";
            this.numBottomOffset.Size = new System.Drawing.Size(224, 38);
            this.numBottomOffset.TabIndex = 6;
            // 
            // btnBottom
            // 
            this.btnBottom.Location = new System.Drawing.Point(251, 33);
            this.btnBottom.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btnBottom.Name = "btnBottom";
            this.btnBottom.Size = new System.Drawing.Size(208, 55);
            this.btnBottom.TabIndex = 7;
            this.btnBottom.Text = "btnBottom";
            this.btnBottom.UseVisualStyleBackColor = true;
            // 
            // WallCreation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1851, 723);
            this.Controls.Add(this.gbPreview);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCloseAndFinish);
            this.Controls.Add(this.gbCommands);
            this.Controls.Add(this.btnOpenAndFinish);
            this.Controls.Add(this.gbWallType);
            this.Controls.Add(this.gbWallOffset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WallCreation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Walls";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WndWallCreation_FormClosing);
            this.Load += new System.EventHandler(this.WndWallCreation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numWallOffset)).EndInit();
            this.gbCommands.ResumeLayout(false);
            this.gbCommands.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            this.gbWallType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numWallThickness)).EndInit();
            this.gbWallOffset.ResumeLayout(false);
            this.gbWallOffset.PerformLayout();
            this.gbPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.gbTop.ResumeLayout(false);
            this.gbTopOffset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numTopOffset)).EndInit();
            this.gbBottom.ResumeLayout(false);
            this.gbBottomOffset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numBottomOffset)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
