/*
 * Defines two byte-backed enumerations: a lock-or-fix choice, and whether points are 2D or 3D.
 */
using System.Windows;
using ELNERIO.Clss._4CAD;
using Autodesk.AutoCAD.Geometry;
using TELRINEX.Common.Interface;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

namespace ELNERIO.Command
{
    public enum LockOrFix : byte { Lock, Fix, }
    public enum PointDimension : byte { Point2D, Point3D, }

}
