/*
 * Turns points picked in an external interface into typed coordinates in the active drawing.
 * Connect subscribes to InterfaceListener.OnPointPicked and to the document's CommandWillStart,
 * Disconnect removes both, and running the command toggles between them. Each parsed point is
 * either handed straight to a running -MTEXT or BOX command, or passed through the enabled axis
 * lock or fix, the Z override and the two-pick XY-then-Z mode before being sent. All settings are
 * static, shared with the other command classes. FIXED_POINT marks an axis not yet fixed with
 * Double.MinValue.
 */
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

using ELNERIO.Command;
using ELNERIO.Clss;

using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;

using System.Windows.Forms;

using TELRINEX.Common.Interface;

namespace ELNERIO.Command
{
	class CONNECT_OBLERA : BCADCommand
	{
        /// <summary>
        /// Connect and Disconnect act only from the opposite state, so repeated calls change
        /// nothing.
        /// </summary>
        private static bool _CONNECTED = false;
        internal static bool _Is_LockOrFixX = false;
        internal static bool _Is_LockOrFixY = false;
        internal static bool _Is_LockOrFixZ = false;
        /// <summary>
        /// Z used when SetZ is on; the SET_Z command writes it.
        /// </summary>
        internal static double Z_Coordinate = 0;
        internal static bool _SetZ = false;
        private static LockOrFix _LockOrFix = LockOrFix.Lock;
        internal static bool _Is_2D = false;
        internal static bool _P_XY_Z= false;
        /// <summary>
        /// In two-pick mode, true while waiting for the XY pick and false while waiting for the Z
        /// pick.
        /// </summary>
        private static bool isFirstCoordinate = true;

        protected override void _RunCommand()
        {
            if (_CONNECTED)
            {
                CONNECT_OBLERA.Disconnect();
            }
            else
            {
                CONNECT_OBLERA.Connect();
            }
        }

        internal static void Disconnect()
        {
            // Does nothing when not connected, so callers such as DeActive can call it at any
            // time.
            if (_CONNECTED) {
                InterfaceListener.OnPointPicked -= InterfaceListener_OnPointPicked;
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.CommandWillStart -= Document_CommandWillStart;
                _CONNECTED = false;
                ELNERIO.Clss.BCADCommandUtil.WriteMessage("\r\nOblera Disconnected\r\n");
                Buttons.SetConnectStatus(_CONNECTED);
            }
        }

        internal static void Connect()
        {
            if (!_CONNECTED)
            {
                // Removing the handler before adding it keeps a single subscription even if it was
                // already attached.
                InterfaceListener.OnPointPicked -= InterfaceListener_OnPointPicked;
                InterfaceListener.OnPointPicked += InterfaceListener_OnPointPicked;
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.CommandWillStart -= Document_CommandWillStart;
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.CommandWillStart += Document_CommandWillStart;

                _CONNECTED = true;
                ELNERIO.Clss.BCADCommandUtil.WriteMessage("\r\nOblera Connected\r\n");
                Buttons.SetConnectStatus(_CONNECTED);

            }
        }

        internal static bool Is_LockOrFixX
        {
            get
            {
                return _Is_LockOrFixX;
            }
            set
            {
                _Is_LockOrFixX = value;
                // Changing the X option clears only the fixed X, so the next fix-mode pick records
                // X again. Fixed Y and Z are kept.
                FIXED_POINT = new Vector3d(Double.MinValue, FIXED_POINT.Y, FIXED_POINT.Z);
            }
        }
       
        internal static bool Is_LockOrFixY
        {
            get
            {
                return _Is_LockOrFixY;
            }
            set
            {
                _Is_LockOrFixY = value;
                // Same reset as for X, applied to Y only.
                FIXED_POINT = new Vector3d(FIXED_POINT.X, Double.MinValue, FIXED_POINT.Z);
            }
        }

        internal static bool Is_LockOrFixZ
        {
            get
            {
                return _Is_LockOrFixZ;
            }
            set
            {
                _Is_LockOrFixZ = value;
                // Same reset as for X, applied to Z only.
                FIXED_POINT = new Vector3d(FIXED_POINT.X, FIXED_POINT.Y, Double.MinValue);
            }
        }

        internal static bool SetZ
        {
            get
            {
                return _SetZ;
            }
            set
            {
                _SetZ = value;
                // Writes the current Z_Coordinate into the fixed Z. A later fix-mode Z step then
                // reuses that value instead of recording one from a pick, even after SetZ is
                // turned off.
                FIXED_POINT = new Vector3d(FIXED_POINT.X, FIXED_POINT.Y, Z_Coordinate);
            }
        }

        internal static bool Is_2D
        {
            get
            {
                return _Is_2D;
            }
            set
            {
                _Is_2D = value;
            }
        }

        internal static bool P_XY_Z
        {
            get
            {
                return _P_XY_Z;
            }
            set
            {
                _P_XY_Z = value;
                // Turning the mode on starts by waiting for the XY pick.
                isFirstCoordinate = value;
            }
        }

        public static LockOrFix LockOrFix
        {
            get
            {
                return _LockOrFix;
            }
            set
            {
                _LockOrFix = value;
                // Changing mode clears every fixed axis, so values recorded under the previous
                // mode are not carried over.
                FIXED_POINT = new Vector3d(Double.MinValue, Double.MinValue, Double.MinValue);
            }
        }

        /// <summary>
        /// Each component holds a recorded fix-mode value, or Double.MinValue when that axis has
        /// none yet.
        /// </summary>
        private static Vector3d FIXED_POINT = new Vector3d(Double.MinValue, Double.MinValue, Double.MinValue);
        /// <summary>
        /// Lock mode forces X to 0. In fix mode the first pick records its X and passes unchanged,
        /// and later picks take the recorded X. For example, picks (5,1,2) then (8,3,4) give
        /// (5,1,2) and (5,3,4).
        /// </summary>
        private static Vector3d GetPointWithLockedOrFixedX(Vector3d vPoint)
        {

            if (LockOrFix == LockOrFix.Lock)
            {
                vPoint = new Vector3d(0, vPoint.Y, vPoint.Z);
            }
            else
            {
                if (FIXED_POINT.X == Double.MinValue)
                {
                    //Set X
                    FIXED_POINT = new Vector3d(vPoint.X, FIXED_POINT.Y, FIXED_POINT.Z);
                    ELNERIO.Clss.BCADCommandUtil.WriteMessage("Set X fixed is:" + vPoint.X.ToString() + "\r\n");
                }
                else
                {
                    vPoint = new Vector3d(FIXED_POINT.X, vPoint.Y, vPoint.Z);
                }
            }

            return vPoint;
        }

        /// <summary>
        /// Same rules as the X version, applied to Y.
        /// </summary>
        private static Vector3d GetPointWithLockedOrFixedY(Vector3d vPoint)
        {

            if (LockOrFix == LockOrFix.Lock)
            {
                vPoint = new Vector3d(vPoint.X, 0, vPoint.Z);
            }
            else
            {
                if (FIXED_POINT.Y == Double.MinValue)
                {
                    //Set Y
                    FIXED_POINT = new Vector3d(FIXED_POINT.X, vPoint.Y, FIXED_POINT.Z);
                    ELNERIO.Clss.BCADCommandUtil.WriteMessage("Set Y fixed is:" + vPoint.Y.ToString() + "\r\n");
                }
                else
                {
                    vPoint = new Vector3d(vPoint.X, FIXED_POINT.Y, vPoint.Z);
                }
            }

            return vPoint;
        }

        /// <summary>
        /// Same rules as the X version, applied to Z.
        /// </summary>
        private static Vector3d GetPointWithLockedOrFixedZ(Vector3d vPoint)
        {

            if (LockOrFix == LockOrFix.Lock)
            {
                vPoint = new Vector3d(vPoint.X, vPoint.Y, 0);
            }
            else
            {
                if (FIXED_POINT.Z == Double.MinValue)
                {
                    //Set Z
                    FIXED_POINT = new Vector3d(FIXED_POINT.X, FIXED_POINT.Y, vPoint.Z);
                    ELNERIO.Clss.BCADCommandUtil.WriteMessage("Set Z fixed is:" + vPoint.Z.ToString() + "\r\n");
                }
                else
                {
                    vPoint = new Vector3d(vPoint.X, vPoint.Y, FIXED_POINT.Z);
                }
            }

            return vPoint;
        }


        /// <summary>
        /// Applies the steps in a fixed order: X, Y and Z lock or fix, then the SetZ override, then
        /// two-pick mode. SetZ therefore overrides any locked or fixed Z.
        /// </summary>
        private static void InterfaceListener_OnPointPicked(string point, LSEElement element)
        {
            // The sound plays for every received point, including points later dropped by the
            // top-view check.
            TELRINEX.Common.Clss.General.PlaySound(TELRINEX.Common.Clss.General.SOUND_SUCCESS_FILE);
            Vector3d vPoint = PointUtil.StringToXYZPoint(point, true);

            // -MTEXT and BOX receive the raw parsed point, before any lock, fix or Z override.
            // When either consumes it, nothing else runs.
            if (!isOurFunction(vPoint))
            {
                if (Is_LockOrFixX)
                {
                    vPoint = GetPointWithLockedOrFixedX(vPoint);
                }

                if (Is_LockOrFixY)
                {
                    vPoint = GetPointWithLockedOrFixedY(vPoint);
                }

                if (Is_LockOrFixZ)
                {
                    vPoint = GetPointWithLockedOrFixedZ(vPoint);
                }

                if (SetZ)
                {
                    vPoint = new Vector3d(vPoint.X, vPoint.Y, Z_Coordinate);
                    ELNERIO.Clss.BCADCommandUtil.WriteMessage("Z is set to:" + vPoint.Z.ToString() + "\r\n");
                }

                if (P_XY_Z)
                {
                    if (isFirstCoordinate)
                    {
                        // The XY pick must come from a top view. Otherwise it is dropped with a
                        // message and the mode keeps waiting for XY.
                        if (!PointUtil.isPointFromTopView(point, element.Geometry.Origin3d))
                        {
                            System.Windows.Forms.MessageBox.Show("The first point has to be clicked on a Top View");
                            return;
                        }

                        // Stores XY with zero Z and returns without sending, so the next pick
                        // supplies Z.
                        vector3D = new Vector3d(vPoint.X, vPoint.Y, 0);
                        vPoint = vector3D;
                        isFirstCoordinate = false;
                        Log.Write("first coord: " + vector3D.X + ", " + vector3D.Y + ", " + vector3D.Z);
                        return;
                    }
                    else
                    {
                        
                        // Joins the stored XY with this pick's Z and re-arms for a new XY pick.
                        // For example, (3,4,9) then (7,8,2) sends "3,4,2", or "3,4" when Is_2D is
                        // on.
                        vector3D = new Vector3d(vector3D.X, vector3D.Y, vPoint.Z);
                        vPoint = vector3D;
                        Log.Write("final coord: " + vector3D.X + ", " + vector3D.Y + ", " + vector3D.Z);
                        isFirstCoordinate = true;
                    }
                }

                // The trailing space ends the coordinate input for the running command.
                ELNERIO.Clss.BCADCommandUtil.SendCommand(GetPointWithUniFormat(vPoint, GetPointDimension()) + " ", "\r\n");

            }
        }
        /// <summary>
        /// Carries the XY of the first pick between two OnPointPicked calls.
        /// </summary>
        internal static Vector3d vector3D { get; set; }

        /// <summary>
        /// Uses current-culture number text and swaps any decimal commas for dots, so the comma can
        /// act as the separator. For example, in a comma-decimal culture X 1.5, Y 2, Z 3 gives
        /// "1.5,2,3", or "1.5,2" for Point2D.
        /// </summary>
        private static String GetPointWithUniFormat(Vector3d vPoint, PointDimension pointDimension)
        {
            String strPoint = "";

            String X_Pt;
            String Y_Pt;
            String Z_Pt;

            if (vPoint.X.ToString().Contains(",") || vPoint.Y.ToString().Contains(",") || vPoint.Z.ToString().Contains(","))
            {
                X_Pt = vPoint.X.ToString().Replace(",", ".");
                Y_Pt = vPoint.Y.ToString().Replace(",", ".");
                Z_Pt = vPoint.Z.ToString().Replace(",", ".");
            }
            else
            {
                X_Pt = vPoint.X.ToString();
                Y_Pt = vPoint.Y.ToString();
                Z_Pt = vPoint.Z.ToString();
            }

            if (pointDimension == PointDimension.Point2D)
            {
                strPoint = X_Pt + "," + Y_Pt;
            }
            else
            {
                strPoint = X_Pt + "," + Y_Pt + "," + Z_Pt;
            }

            return strPoint;
        }

        /// <summary>
        /// Is_2D drops Z from the output; otherwise all three components are sent.
        /// </summary>
        private static PointDimension GetPointDimension()
        {
            if (!Is_2D)
            {
                return PointDimension.Point3D;
            }
            return PointDimension.Point2D;
        }

        /// <summary>
        /// Reads the running command names from CMDNAMES. Any exception is logged and the point is
        /// treated as not consumed, so it follows the normal path.
        /// </summary>
        private static bool isOurFunction(Vector3d vPoint)
        {
            bool skipFunction = false;
            try
            {
                String commandName = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CMDNAMES").ToString();

                // The whole CMDNAMES value must equal a case name exactly.
                switch (commandName)
                {
                    case "-MTEXT":
                        // Only the Z is sent, rounded to four decimals with invariant formatting;
                        // for example, 12.34567 becomes "12.3457".
                        ELNERIO.Clss.BCADCommandUtil.SendCommand((Math.Round(vPoint.Z, 4)).ToString(CultureInfo.InvariantCulture) + "\n ");
                        skipFunction = true;
                        break;
                    case "BOX":
                        BoxFunction(vPoint);
                        skipFunction = true;
                        break;
                }

            }
            catch (System.Exception ex1)
            {

                Log.WriteAsync(" Exception :  " + ex1.ToString());
            }
            return skipFunction;
        }

        /// <summary>
        /// Counts points fed to BOX. It is reset when a BOX command starts, so each box begins at
        /// its first answer.
        /// </summary>
        static uint count = 0;
        private static void Document_CommandWillStart(object sender, Autodesk.AutoCAD.ApplicationServices.CommandEventArgs e)
        {
            // The match is exact, so only a command whose global name is exactly "BOX" resets the
            // counter.
            if (e.GlobalCommandName == "BOX")
                count = 0;
        }

        /// <summary>
        /// The first and second points send X,Y only, and the third sends its Z. The counter then
        /// returns to 0, so a further point starts a new sequence.
        /// </summary>
        private static void BoxFunction(Vector3d vPoint)
        {
            count++;

            if (count == 1)
            {
                ELNERIO.Clss.BCADCommandUtil.SendCommand(vPoint.X.ToString(CultureInfo.InvariantCulture) + "," + vPoint.Y.ToString(CultureInfo.InvariantCulture) + " ");
                return;
            }

            if (count == 2)
            {
                ELNERIO.Clss.BCADCommandUtil.SendCommand(vPoint.X.ToString(CultureInfo.InvariantCulture) + "," + vPoint.Y.ToString(CultureInfo.InvariantCulture) + " ");
                return;
            }

            ELNERIO.Clss.BCADCommandUtil.SendCommand(vPoint.Z.ToString(CultureInfo.InvariantCulture) + " ");
            count = 0;
        }
        
    }
}
