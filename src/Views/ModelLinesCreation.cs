/*
 * Form that turns point strings into drawing lines: two points give one line, and three give a
 * closed triangle plus a marker. Each string is parsed to a vector and turned into a Point3d. When
 * the public plane field has been set, each point is projected onto that plane before the lines
 * are created. Success is judged by whether the last CreateLine result is not IsNull.
 */
using Autodesk.AutoCAD.Geometry;
using ELNERIO.Clss;
using PCViews;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ELNERIO.Views
{
    public partial class ModelLinesCreation : FrmBaseModelLinesCreation
    {
        /// <summary>
        /// Null means points are used as parsed; set it before a create method runs to flatten the
        /// points onto that plane.
        /// </summary>
        public Plane plane = null;

        public ModelLinesCreation()
        {
            InitializeComponent();
        }

        protected override void SetLineType()
        {
            // The form closes first. The string then runs _LT and afterwards
            // ObleRa_CREATE_MODELLINE, each ended by a carriage return, so the line command starts
            // again after the linetype command.
            Close();
            BCADCommandUtil.SendCommand("_LT\rObleRa_CREATE_MODELLINE\r", "");
        }        

        protected override bool CreateModelLine(List<string> lstPoints)
        {
            // Only the first two list entries are read; a list with fewer than two entries throws
            // ArgumentOutOfRangeException.
            Vector3d vector3D1 = PointUtil.StringToXYZPoint(lstPoints[0], true);
            Vector3d vector3D2 = PointUtil.StringToXYZPoint(lstPoints[1], true);

            Point3d point3D1 = PointUtil.FromVector(vector3D1);
            Point3d point3D2 = PointUtil.FromVector(vector3D2);

            if (plane != null)
            {
                point3D1 = UtilsBricsCAD.ProjectOnto(plane, point3D1);
                point3D2 = UtilsBricsCAD.ProjectOnto(plane, point3D2);
            }

            return !LineUtil.CreateLine(point3D1, point3D2, null).IsNull;
        }

        protected override bool CreateModelLineBy3Point(List<string> lstPoints)
        {
            Vector3d vector3D = PointUtil.StringToXYZPoint(lstPoints[0], true);
            Vector3d vector3D2 = PointUtil.StringToXYZPoint(lstPoints[1], true);
            Vector3d vector3D3 = PointUtil.StringToXYZPoint(lstPoints[2], true);

            Point3d point = PointUtil.FromVector(vector3D);
            Point3d point2 = PointUtil.FromVector(vector3D2);
            Point3d point3 = PointUtil.FromVector(vector3D3);

            if (plane != null)
            {
                point = UtilsBricsCAD.ProjectOnto(plane, point);
                point2 = UtilsBricsCAD.ProjectOnto(plane, point2);
                point3 = UtilsBricsCAD.ProjectOnto(plane, point3);
            }

            // The marker is built from the raw point strings, not from the projected points.
            UtilsBricsCAD.CreateMarker(lstPoints);

            LineUtil.CreateLine(point, point2, null);
            LineUtil.CreateLine(point2, point3, null);
            // Edges are drawn 1→2, 2→3, 3→1 to close the triangle; only the third edge's result
            // decides the return value.
            return !LineUtil.CreateLine(point3, point, null).IsNull;
        }

        private IContainer components;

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
            this.SuspendLayout();
            // 
            // ModelLinesCreation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1873, 730);
            this.Name = "ModelLinesCreation";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
