/*
 * Registers the ObleRa_ command names with AutoCAD. About and Options show a modal dialog inside a
 * using block, so it is disposed when it closes. Every other command creates a new object from
 * ELNERIO.Command and calls RunCommand on it, so its logic lives in that class. A fresh object is
 * built on each run, so these handlers carry no state from one invocation to the next. The
 * registered name, not the C# method name, is what the user types, and the two often differ.
 */
using Autodesk.AutoCAD.Runtime;
using ELNERIO.Command;
using ELNERIO.Views;

namespace ELNERIO
{
    /// <summary>
    /// AutoCAD finds this class through the assembly-level CommandClass attribute in App.cs; every
    /// handler is static, so no instance state is involved.
    /// </summary>
    class Commands
    {
        /// <summary>
        /// The ELNERIO_ prefix on the method is never seen by users; only the ObleRa_ string is
        /// registered.
        /// </summary>
        [CommandMethod("ObleRa_ABOUT")]
        public static void ELNERIO_ABOUT()
        {
            using (FrmAbout f = new FrmAbout()) { f.ShowDialog(); }
        }

        [CommandMethod("ObleRa_ACTIVATE")]
        public static void ELNERIO_ACTIVE()
        {
            // Activation goes through a command object rather than calling LicenseValidator here,
            // so any prompts or checks belong to the Active class.
            Active m = new Active();
            m.RunCommand();
        }

        [CommandMethod("ObleRa_DEACTIVATE")]
        public static void ELNERIO_DEACTIVE()
        {
            DeActive m = new DeActive();
            m.RunCommand();
        }

        [CommandMethod("ObleRa_OPTIONS")]
        public static void ELNERIO_OPTIONS()
        {
            using (FrmSettings f = new FrmSettings()) { f.ShowDialog(); }
        }

        /// <summary>
        /// UsePickSet lets the command use objects selected before it starts, and Redraw keeps that
        /// selection afterwards. Session runs it in the application context rather than a single
        /// document's context.
        /// </summary>
        [CommandMethod("ObleRa_TRANSFER", CommandFlags.UsePickSet | CommandFlags.Redraw | CommandFlags.Session)]
        public static void ELNERIO_OBLERA()
        {
            ObleRa m = new ObleRa();
            m.RunCommand();
        }

        /// <summary>
        /// Connect ObleRa4BC into BC Drawing area 
        /// </summary>
        [CommandMethod("ObleRa_CONNECT_OBLERA")]
        public static void ELNERIO_CONNECT_OBLERA() 
        {
            // The class name keeps its upper-case form CONNECT_OBLERA, which differs from the
            // other command classes; rename it only together with its definition.
            CONNECT_OBLERA m = new CONNECT_OBLERA();
            m.RunCommand();                  
        }

        /// <summary>
        /// Lock X 
        /// </summary>
        [CommandMethod("ObleRa_LOCK_X")]
        public static void ELNERIO_LOCK_X() 
        {
            LOCK_X m = new LOCK_X();
            m.RunCommand();                  
        }

        /// <summary>
        /// Lock Y 
        /// </summary>
        [CommandMethod("ObleRa_LOCK_Y")]
        public static void ELNERIO_LOCK_Y() 
        {
            LOCK_Y m = new LOCK_Y();
            m.RunCommand();                  
        }

        /// <summary>
        /// Lock Z 
        /// </summary>
        [CommandMethod("ObleRa_LOCK_Z")]
        public static void ELNERIO_LOCK_Z() 
        {
            LOCK_Z m = new LOCK_Z();
            m.RunCommand();                  
        }

        /// <summary>
        /// Set Z 
        /// </summary>
        [CommandMethod("ObleRa_SET_Z")]
        public static void ELNERIO_SET_Z() 
        {
            // SET_Z runs as its own command, separate from the three axis-lock commands above.
            SET_Z m = new SET_Z();
            m.RunCommand();                  
        }                    

        /// <summary>
        /// Transform from 2 to 3(or 4) Dimension.
        /// </summary>
        [CommandMethod("ObleRa_P2D")]
        public static void ELNERIO_P2D() 
        {
            P2D m = new P2D();
            m.RunCommand();                                                              
        }

        /// <summary>
        /// change 3D to 2D 
        /// </summary>
        [CommandMethod("ObleRa_P_XY_Z")]
        public static void ELNERIO_P_XY_Z() 
        {
            P_XY_Z m = new P_XY_Z();
            m.RunCommand();                                                              
        }

        /// <summary>
        ///  Lock mode
        /// </summary>
        [CommandMethod("ObleRa_LOCK_MODE")]
        public static void ELNERIO_CONNECT_LOCK_MODE() 
        {
            // The method name says CONNECT_LOCK_MODE, but the command registered is
            // ObleRa_LOCK_MODE.
            CONNECT_LOCK_MODE m = new CONNECT_LOCK_MODE();
            m.RunCommand();                                                              
        }

        /// <summary>
        ///  XY FIX Point (Z free) mode
        /// </summary>
        [CommandMethod("ObleRa_FIX_MODE")]
        public static void ELNERIO_CONNECT_FIX_MODE()
        {
            // Registered as ObleRa_FIX_MODE; the method and class names carry a CONNECT_ prefix
            // that the command name lacks.
            CONNECT_FIX_MODE m = new CONNECT_FIX_MODE();
            m.RunCommand();         
        }

        [CommandMethod("ObleRa_CONNECT_MARKER")]
        public static void ELNERIO_CONNECTMARKER()
        {
            ConnectMarker m = new ConnectMarker();
            m.RunCommand();         
        }

        /// <summary>
        /// Create ObleRa Marker in BC Drawing Area
        /// </summary>
        [CommandMethod("ObleRa_CREATE_MARKER", CommandFlags.Modal)]
        public static void ELNERIO_CREATEMARKER()
        {
            CreateMarker m = new CreateMarker();
            m.RunCommand();          
        }

        /// <summary>
        /// The Modal flag stops this command from starting while another command is active.
        /// ModelLinesCreation restarts it by sending this command name after _LT.
        /// </summary>
        [CommandMethod("ObleRa_CREATE_MODELLINE", CommandFlags.Modal)]
        public static void ELNERIO_CREATEMODELLINE()
        {
            CreateModelLine m = new CreateModelLine();
            m.RunCommand();           
        }

        /// <summary>
        /// Unlike ObleRa_CREATE_MODELLINE, this registration has no Modal flag.
        /// </summary>
        [CommandMethod("ObleRa_CREATE_MODELLINE_PROJECTION")]
        public static void ELNERIO_CREATEMODELLINEPROJECTION()
        {
            CreateModelLineProjection m = new CreateModelLineProjection();
            m.RunCommand();           
        }

        [CommandMethod("ObleRa_CREATE_WALL")]
        public static void ELNERIO_CREATEWALL()
        {
            CreateWall m = new CreateWall();
            m.RunCommand();
        }

        [CommandMethod("ObleRa_ADD_TEXT")]
        public static void ELNERIO_ADDTEXT()
        {
            AddText m = new AddText();
            m.RunCommand();
        }

        /// <summary>
        /// view log information
        /// </summary>
        [CommandMethod("ObleRa_VIEWLOG")]
        public static void ELNERIO_VIEWLOG()
        {
            // Log viewing is run through a command object like the other tools, not a form shown
            // directly.
            ViewLog m = new ViewLog();
            m.RunCommand();
        }
    }
}
