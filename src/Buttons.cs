/*
 * Builds an AutoCAD ribbon tab with panels for licensing and connection, axis lock or fix modes,
 * point coordinate modes, commands found in LISP files, options and an about box, then keeps that
 * ribbon in step with license and connection state. CreateButtons must run first: it adds the tab
 * and stores the connect button, which EnableButtons and SetConnectStatus later reach by panel id
 * or through the static field. Every button passes a string constant as its CommandParameter with
 * a new RibbonCommandHandler, and the axis and coordinate toggles also flip static flags on
 * CONNECT_OBLERA from their PropertyChanged handlers. Icons are PNG files beside the assembly,
 * with a dark-mode variant chosen from the COLORTHEME system variable, and LISP command names come
 * from lines that start with a defun of a c: function.
 */
using Autodesk.Windows;
using TELRINEX.Common.Logs;
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using ELNERIO.Command;
using PCResources;
using TELRINEX;
using System.Collections.Generic;
using System.Linq;

namespace ELNERIO
{
    /// <summary>
    /// Holds no instance state; the only mutable static is btnConnect_oblera, which CreateButtons
    /// assigns.
    /// </summary>
    internal static class Buttons
    {
        /// <summary>
        /// Used as both title and id of the tab, and EnableButtons finds the tab with FindTab on
        /// this same string, so the two uses must stay equal.
        /// </summary>
        private const string PC_TAB_ID = "ObleRa";
        /// <summary>
        /// These ids are given to the panel sources in CreateButtons, and EnableButtons looks the
        /// panels up by the same values, so renaming one means it must match in both places.
        /// </summary>
        private const string PCAB_PANEL_ID = "ObleRa_OBLERA";
        /// <summary>
        /// Holds the same string as TRANSFER, so the transfer button's id and command parameter
        /// equal that public constant.
        /// </summary>
        private const string PCAB_TRANSFER_ID = "ObleRa_TRANSFER";
        private const string ELNERIO_LOCK_MODE_ID = "ObleRa_BTNMODES";
        private const string ELNERIO_Special_Coordinates = "ObleRa_BTNSPECIAL";
        private const string ELNERIO_LISP_Commands = "ObleRa_LSPCOMMANDS";
        /// <summary>
        /// Public strings passed as CommandParameter; ACTIVATE and DEACTIVATE are also the two ids
        /// that EnableButtons alternates on the single license button.
        /// </summary>
        public const string ACTIVATE = "ObleRa_ACTIVATE";
        public const string DEACTIVATE = "ObleRa_DEACTIVATE";
        public const string TRANSFER = "ObleRa_TRANSFER";
        public const string CONNECT = "ObleRa_CONNECT_OBLERA";
        public const string LOCK_X = "ObleRa_LOCK_X";
        public const string LOCK_Y = "ObleRa_LOCK_Y";
        public const string LOCK_Z = "ObleRa_LOCK_Z";
        public const string SET_Z = "ObleRa_SET_Z";
        public const string P2D = "ObleRa_P2D";
        public const string P_XY_Z = "ObleRa_P_XY_Z";
        public const string LOCK_MODE = "ObleRa_LOCK_MODE";
        public const string FIX_MODE = "ObleRa_FIX_MODE";
        public const string CONNECT_MARKER = "ObleRa_CONNECT_MARKER";
        public const string CREATE_MARKER = "ObleRa_CREATE_MARKER";
        public const string CREATE_MODELLINE = "ObleRa_CREATE_MODELLINE";
        public const string CREATE_MODELLINE_PROJECTION = "ObleRa_CREATE_MODELLINE_PROJECTION";
        public const string VIEWLOG = "ObleRa_VIEWLOG";
        public const string OPTIONS = "ObleRa_OPTIONS";
        public const string ABOUT = "ObleRa_ABOUT";
        /// <summary>
        /// Folder of the loaded assembly; every icon, LISP and PC_Tools path in this class is built
        /// relative to it.
        /// </summary>
        private static readonly string DirName = Path.GetDirectoryName(typeof(Buttons).Assembly.Location);
        /// <summary>
        /// Kept in a field so SetConnectStatus can relabel the button later; it stays null until
        /// CreateButtons reaches its assignment.
        /// </summary>
        private static RibbonButton btnConnect_oblera;

        private static string GetImageWithTheme(string image)
        {
            try
            {
                // A COLORTHEME value of 0 selects the dark variant, so "power" becomes
                // "power_darkMode" and the caller loads Resources\img\power_darkMode.png; any
                // other value leaves the name unchanged.
                if (Convert.ToInt16(Application.GetSystemVariable("COLORTHEME")) == 0)
                    image += "_darkMode";
            }
            catch (Exception exception)
            {
                // If the variable cannot be read or converted, the error is logged and the plain
                // name is returned, so the caller falls back to the non-dark icon.
                Log.WriteAsync(exception.ToString());
            }
            return image;
        }

        /// <summary>
        /// The tab is added to the ribbon before any panel is built, and panels are attached only
        /// at the very end, so an exception anywhere is logged by the outer handler and leaves the
        /// tab in place with no panels.
        /// </summary>
        internal static void CreateButtons()
        {
            try
            {
                RibbonControl ribbon = ComponentManager.Ribbon;
                RibbonTab tabObleRa = new RibbonTab
                {
                    Title = PC_TAB_ID,
                    Id = PC_TAB_ID
                };
                ribbon.Tabs.Add(tabObleRa);

                #region Tab OBLERA, Panel OBLERA
                // Only this license button is placed in the first panel; EnableButtons later
                // rewrites this same button between its activate and deactivate forms instead of
                // swapping buttons.
                RibbonButton btnActivateLicense_oblera = new RibbonButton
                {
                    Text = Resx.GetString("btnActiveLicense"),
                    ToolTip = Resx.GetString("btnActiveToolTip"),
                    Id = ACTIVATE,
                    CommandParameter = ACTIVATE,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" +GetImageWithTheme("power") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                RibbonButton btnDeActiveLicense_oblera = new RibbonButton
                {
                    Text = Resx.GetString("btnDeActiveLicense"),
                    ToolTip = Resx.GetString("btnDeActiveToolTip"),
                    Id = DEACTIVATE,
                    CommandParameter = DEACTIVATE,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("power") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                RibbonButton btnTransfer_oblera = new RibbonButton
                {
                    Text = Resx.GetString("btnObleRaTransfer"),
                    ToolTip = Resx.GetString("btnObleRaTransferTooltip"),
                    Id = PCAB_TRANSFER_ID,
                    CommandParameter = PCAB_TRANSFER_ID,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("transfer") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                // Assigned to the static field rather than a local so its text can be changed
                // after creation.
                btnConnect_oblera = new RibbonButton
                {
                    Text = Resx.GetString("btnConnect_oblera"),
                    ToolTip = Resx.GetString("btnConnect_obleraTooltip"),
                    Id = CONNECT,
                    CommandParameter = CONNECT,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("connect") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };

                // Items appear in the order added: license button, connect, transfer.
                RibbonPanelSource panelSource_oblera = new RibbonPanelSource { Title = PC_TAB_ID, Id = PCAB_PANEL_ID };
                panelSource_oblera.Items.Add(btnActivateLicense_oblera);
                panelSource_oblera.Items.Add(btnConnect_oblera);
                panelSource_oblera.Items.Add(btnTransfer_oblera);
                #endregion Tab OBLERA, Panel OBLERA;

                #region Tab OBLERA, Panel OBLERA
                // Buttons in this panel are generated from command names read from LISP files
                // while the ribbon is built, so a new defun in those files shows up only on the
                // next build.
                RibbonPanelSource panelLisptCommands = new RibbonPanelSource { Title = Resx.GetString("Lisp_Commands"), Id = ELNERIO_LISP_Commands };
                foreach (var item in getLispCommands())
                {
                    // Any command whose name contains the localized PC_Surface string gets no
                    // button.
                    if (item.Contains(Resx.GetString("PC_Surface")))
                        continue;
                    RibbonButton btnLispCommands_oblera = new RibbonButton
                    {
                        Text = item.StartsWith("PC_") ? item.Remove(0,3) : item,
                        ToolTip = item,
                        Id = item,
                        CommandParameter = item,
                        CommandHandler = new RibbonCommandHandler(),
                        Orientation = Orientation.Vertical,
                        Size = RibbonItemSize.Large,
                        ShowText = true,
                        ShowImage = true
                    };
                    try
                    {
                        // The icon's base name is the resource string keyed by the command name;
                        // the dark-mode file is tried first, then the plain one, and if neither
                        // exists the button is still added without an image and the themed path is
                        // logged.
                        string imagePath = Path.Combine(DirName, @"LISP\Icons\" + GetImageWithTheme(Resx.GetString(item)) +".png");
                        if (File.Exists(imagePath)) {
                            btnLispCommands_oblera.LargeImage = new BitmapImage(new Uri(imagePath));
                        } else
                        if (File.Exists(Path.Combine(DirName, @"LISP\Icons\" + Resx.GetString(item) + ".png")))
                        {
                            btnLispCommands_oblera.LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"LISP\Icons\" + Resx.GetString(item) + ".png")));
                        }
                        else
                        {
                            Log.WriteAsync("no icon for: "+Resx.GetString(item) + " in path: "+ imagePath);
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        // An ArgumentException while building the icon is logged and the button is
                        // still added without an image; any other exception goes to the outer
                        // handler and stops the rest of the build.
                        Log.WriteAsync(ex.GetType().Name + ex.Message);
                    }

                    panelLisptCommands.Items.Add(btnLispCommands_oblera);
                }
                #endregion Tab OBLERA, Panel LISP Commands;

                #region Tab OBLERA, Panel Modes
                // Groups the lock mode and fix mode buttons under one split button, whose own
                // command parameter differs from the parameters of both items.
                RibbonSplitButton btnLockFixMode = new RibbonSplitButton
                {
                    Text = Resx.GetString("SplitButtonLockFixMode"),
                    ToolTip = Resx.GetString("SplitButtonLockFixMode"),
                    Id = "btnLockFixMode",
                    CommandParameter = "4Brics_LOCK_FIX_MODE",
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("Marker") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                RibbonButton btnLockMode = new RibbonButton
                {
                    Text = Resx.GetString("btnLockMode"),
                    ToolTip = Resx.GetString("btnLockModeToolTip"),
                    Id = "btnLockMode",
                    CommandParameter = LOCK_MODE,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("lockmode_locked") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                RibbonButton btnFixMode = new RibbonButton
                {
                    Text = Resx.GetString("btnFixMode"),
                    ToolTip = Resx.GetString("btnFixModeToolTip"),
                    Id = "btnFixMode",
                    CommandParameter = FIX_MODE,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("fix_mode") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                btnLockFixMode.Items.Add(btnLockMode);
                btnLockFixMode.Items.Add(btnFixMode);
                
                // The axis toggles have no Text, only icons and tooltips; each one's
                // PropertyChanged handler mirrors check-state changes into an X, Y or Z flag on
                // CONNECT_OBLERA.
                RibbonToggleButton btnLockOrFixX = new RibbonToggleButton
                {
                    ToolTip = "X axes",
                    Id = "LOCK_X",
                    CommandParameter = LOCK_X,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("lockx") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                btnLockOrFixX.PropertyChanged += BtnLockX_PropertyChanged;
                RibbonToggleButton btnLockOrFixY = new RibbonToggleButton
                {
                    ToolTip = "Y axes",
                    Id = "LOCK_Y",
                    CommandParameter = LOCK_Y,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("locky") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                btnLockOrFixY.PropertyChanged += BtnLockY_PropertyChanged;
                RibbonToggleButton btnLockOrFixZ = new RibbonToggleButton
                {
                    ToolTip = "Z axes",
                    Id = "LOCK_Z",
                    CommandParameter = LOCK_Z,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("lockz") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                btnLockOrFixZ.PropertyChanged += BtnLockZ_PropertyChanged;
                
                // Display order in this panel is the split button followed by the X, Y and Z
                // toggles.
                RibbonPanelSource panelFixLockmode = new RibbonPanelSource { Title = Resx.GetString("Lock_fix_axes") , Id = ELNERIO_LOCK_MODE_ID };
                panelFixLockmode.Items.Add(btnLockFixMode);
                panelFixLockmode.Items.Add(btnLockOrFixX);
                panelFixLockmode.Items.Add(btnLockOrFixY);
                panelFixLockmode.Items.Add(btnLockOrFixZ);
                #endregion Panel Modes

                #region Tab OBLERA, Panel Coordinates
                // Reuses the lockz icon of the Z axis toggle.
                RibbonToggleButton btnSetZ = new RibbonToggleButton
                {
                    Text = Resx.GetString("Set_Z"),
                    ToolTip = Resx.GetString("Set_Z_Tooltip"),
                    Id = "SET_Z",
                    CommandParameter = SET_Z,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("lockz") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                btnSetZ.PropertyChanged += BtnSetZ_PropertyChanged;
                RibbonToggleButton btnP2d = new RibbonToggleButton
                {
                    ToolTip = Resx.GetString("P_2D_Tooltip"),
                    Id = "2D",
                    CommandParameter = P2D,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("2D") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                btnP2d.PropertyChanged += Btn2D_PropertyChanged;

                RibbonToggleButton btnP_XY_Z = new RibbonToggleButton
                {
                    Text = Resx.GetString("P_XY_Z"),
                    ToolTip = Resx.GetString("P_XY_Z_Tooltip"),
                    Id = "P_XY_Z",
                    CommandParameter = P_XY_Z,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("Punkt_xyz") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true,
                };
                btnP_XY_Z.PropertyChanged += btnP_XY_Z_PropertyChanged;
                // The title comes from the "Utilities" resource while the id is
                // ELNERIO_Special_Coordinates, which is what EnableButtons uses to find this
                // panel.
                RibbonPanelSource panelPointMode = new RibbonPanelSource { Title = Resx.GetString("Utilities"), Id = ELNERIO_Special_Coordinates };
                panelPointMode.Items.Add(btnSetZ);
                panelPointMode.Items.Add(btnP2d);
                panelPointMode.Items.Add(btnP_XY_Z);
                #endregion Tab OBLERA, Panel Coordinates

                #region Tab OBLERA, Panel PC Options
                RibbonButton btnOptions = new RibbonButton
                {
                    Text = Resx.GetString("btnOptions"),
                    ToolTip = Resx.GetString("btnOptions"),
                    Id = "Options",
                    CommandParameter = OPTIONS,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("options") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                // The options panel source uses OPTIONS as its id, the same string the button
                // sends as its command parameter; EnableButtons finds the panel by it.
                RibbonPanelSource panelPCOptions = new RibbonPanelSource { Title = Resx.GetString("btnOptions"), Id = OPTIONS };
                panelPCOptions.Items.Add(btnOptions);

                RibbonButton btnAbout = new RibbonButton
                {
                    Text = Resx.GetString("RIBBON_NAME_ABOUT"),
                    ToolTip = Resx.GetString("RIBBON_NAME_ABOUT"),
                    Id = "About",
                    CommandParameter = ABOUT,
                    CommandHandler = new RibbonCommandHandler(),
                    LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("about") + ".png"))),
                    Orientation = Orientation.Vertical,
                    Size = RibbonItemSize.Large,
                    ShowText = true,
                    ShowImage = true
                };
                // EnableButtons never touches this panel, so the about button stays usable
                // whatever the license state.
                RibbonPanelSource panelAbout = new RibbonPanelSource { Title = Resx.GetString("RIBBON_NAME_ABOUT"), Id = ABOUT };
                panelAbout.Items.Add(btnAbout);
                #endregion Tab OBLERA, Panel PC Options
                
                RibbonPanel panelObleRa = new RibbonPanel
                {
                    Source = panelSource_oblera
                };
                RibbonPanel panelLockFixMode = new RibbonPanel
                {
                    Source = panelFixLockmode
                };
                RibbonPanel panelUtilites = new RibbonPanel
                {
                    Source = panelPointMode
                };
                RibbonPanel panelOptions = new RibbonPanel
                {
                    Source = panelPCOptions
                };
                RibbonPanel panelAboutTool = new RibbonPanel
                {
                    Source = panelAbout
                };
                RibbonPanel panelLispCommands = new RibbonPanel
                {
                    Source = panelLisptCommands,
                };

                // Panel order on the tab: main, lock and fix, utilities, LISP commands, options,
                // about.
                tabObleRa.Panels.Add(panelObleRa);
                tabObleRa.Panels.Add(panelLockFixMode);
                tabObleRa.Panels.Add(panelUtilites);
                tabObleRa.Panels.Add(panelLispCommands);
                tabObleRa.Panels.Add(panelOptions);
                tabObleRa.Panels.Add(panelAboutTool);
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex.ToString());
            }
        }

        #region Locks
        private static void BtnLockZ_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only CheckState notifications count, and the handler flips the flag instead of
            // reading the button's state, so the flag matches the button only while both start off
            // and each check change raises exactly one such notification.
            if (e.PropertyName == "CheckState")
            {
                CONNECT_OBLERA.Is_LockOrFixZ = !CONNECT_OBLERA.Is_LockOrFixZ;
            }
        }
        private static void BtnLockY_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckState")
            {
                CONNECT_OBLERA.Is_LockOrFixY = !CONNECT_OBLERA.Is_LockOrFixY;
            }
        }
        private static void BtnLockX_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckState")
            {
                CONNECT_OBLERA.Is_LockOrFixX = !CONNECT_OBLERA.Is_LockOrFixX;
            }
        }

        #endregion Locks

        #region Point Mode
        private static void BtnSetZ_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckState")
            {
                // Turning Set Z off also resets Z_Coordinate to 0, so switching it on again starts
                // from 0 rather than from the last value.
                CONNECT_OBLERA.SetZ = !CONNECT_OBLERA.SetZ;
                if (!CONNECT_OBLERA.SetZ)
                    CONNECT_OBLERA.Z_Coordinate = 0;
            }
        }
        /// <summary>
        /// Point doesn't have z-coordinate, if dxf is switch to the 3d view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Btn2D_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckState")
            {
                // Flips Is_2D on each check-state change in the same way as the axis flags.
                CONNECT_OBLERA.Is_2D = !CONNECT_OBLERA.Is_2D;
            }
        }
        private static void btnP_XY_Z_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckState")
            {
                // Flips P_XY_Z on each check-state change.
                CONNECT_OBLERA.P_XY_Z = !CONNECT_OBLERA.P_XY_Z;
            }
        }
        #endregion Set Z Coordinates

        /// <summary>
        /// Click btn activate with valid licese will enable the other btns.
        /// This procedure sets the enable state of the buttons to the given value.
        /// </summary>
        internal static void EnableButtons(bool enabled)
        {
            // Disabling hides a visible PCPanel, while enabling only keeps an already visible
            // panel visible and never shows a hidden one.
            if (App.PCPanel != null && App.PCPanel.Visible)
            {
               App.PCPanel.Visible = enabled;
            }
            RibbonControl ribbon = ComponentManager.Ribbon;
            // FindTab and FindPanel results are used without null checks, so this needs the tab
            // and panel sources built by CreateButtons with the ids declared at the top of the
            // class.
            RibbonTab tab_oblera = ribbon.FindTab(PC_TAB_ID);
            // Every call also brings this tab to the front.
            ribbon.ActiveTab = tab_oblera;
            RibbonPanel panelOblera = tab_oblera.FindPanel(PCAB_PANEL_ID);
            RibbonPanel panelOption = tab_oblera.FindPanel(OPTIONS);
            panelOption.IsEnabled = enabled;
            RibbonPanel panelFixLockmode = tab_oblera.FindPanel(ELNERIO_LOCK_MODE_ID);
            panelFixLockmode.IsEnabled = enabled;
            RibbonPanel panelListCommands = tab_oblera.FindPanel(ELNERIO_LISP_Commands);
            panelListCommands.IsEnabled = enabled;
            RibbonPanel panelPointMode = tab_oblera.FindPanel(ELNERIO_Special_Coordinates);
            panelPointMode.IsEnabled = enabled;
            bool isDemo = (LicenseValidator.licenseInfo != null) ? LicenseValidator.licenseInfo.GetLicenseType == LicenseInfo.LicenseType.DEMO : true;
            // In the main panel every item except the license button follows enabled, so the
            // license button itself stays clickable while the connect and transfer buttons are
            // switched.
            foreach (RibbonItem item in panelOblera.Source.Items)
            {
                if (item.Id != ACTIVATE && item.Id != DEACTIVATE)
                {
                    item.IsEnabled = enabled;
                }
                // Matching either id lets the swap work both ways: a call with true turns the
                // button into DEACTIVATE, and a later call with false finds it by that id and
                // turns it back into ACTIVATE; icon, layout and a new handler are reassigned each
                // time.
                if (item.Id == ACTIVATE || item.Id == DEACTIVATE)
                {
                    var button = item as RibbonButton;
                    button.LargeImage = new BitmapImage(new Uri(Path.Combine(DirName, @"Resources\img\" + GetImageWithTheme("power") + ".png")));
                    button.Orientation = Orientation.Vertical;
                    button.Size = RibbonItemSize.Large;
                    button.ShowText = true;
                    button.ShowImage = true;
                    button.CommandHandler = new RibbonCommandHandler();
                    if (enabled)
                    {
                        button.Text = Resx.GetString("btnDeActiveLicense");
                        button.ToolTip = Resx.GetString("btnDeActiveToolTip");
                        button.Id = DEACTIVATE;
                        button.CommandParameter = DEACTIVATE;
                    }
                    else
                    {
                        button.Text = Resx.GetString("btnActiveLicense");
                        button.ToolTip = Resx.GetString("btnActiveToolTip");
                        button.Id = ACTIVATE;
                        button.CommandParameter = ACTIVATE;
                    }
                }
            }
            // Besides the panels themselves, each top-level item in these four sources is set as
            // well; the lock and fix buttons nested inside the split button are not in these item
            // lists.
            foreach (RibbonPanel panel in new RibbonPanel[] { panelFixLockmode, panelOption, panelPointMode , panelListCommands})
            {
                foreach (RibbonItem item in panel.Source.Items)
                {
                    if (item.Id != ACTIVATE && item.Id != DEACTIVATE)
                    {
                        item.IsEnabled = enabled;
                    }
                }
            }
        }

        /// <summary>
        /// Changes only text and tooltip; id and command parameter stay CONNECT. Needs
        /// CreateButtons to have assigned btnConnect_oblera, which is null before that.
        /// </summary>
        internal static void SetConnectStatus(bool connected)
        {
            if (connected)
            {
                btnConnect_oblera.Text = Resx.GetString("btnDisconnect_oblera");
                btnConnect_oblera.ToolTip = Resx.GetString("btnDisconnect_obleraTooltip");
            }
            else
            {
                btnConnect_oblera.Text = Resx.GetString("btnConnect_oblera");
                btnConnect_oblera.ToolTip = Resx.GetString("btnConnect_obleraTooltip");
            }
        }
        #region Lisp Commands list
        /// <summary>
        /// Collects names from every file directly in the LISP folder plus two fixed files in
        /// PC_Tools, one named by a resource string; results keep file order, then line order. A
        /// file that cannot be read adds nothing.
        /// </summary>
        public static List<string> getLispCommands() {
            List<string> commands = new List<string>();
            List<string> files = getFiles(DirName + "\\LISP");
            // These two are appended even when the LISP folder was missing and getFiles returned
            // an empty list.
            files.Add(DirName + "\\PC_Tools\\" + Resx.GetString("PC_Tools")+ ".lsp");
            files.Add(DirName + "\\PC_Tools\\LoadCloud.lsp");
            foreach (string file in files) {
                commands.AddRange(getCommandsFromLspFile(file));
            }
            return commands;
        }
        private static List<string> getCommandsFromLspFile(string filePath) {
            List<string> funcByFile = new List<string>();
            try {
                //custom things: get file, read it and read the lisp functions and filter front;
                foreach (string line in File.ReadAllLines(filePath).ToList())
                {

                    // The match ignores case but must begin at the first character of the line, so
                    // an indented defun is not picked up.
                    if (line.StartsWith("(defun c:", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The name is the text between the first colon and the next space: "(defun
                        // c:PC_Grid (/ p)" gives "PC_Grid", while "(defun c:Foo(/ p)" gives
                        // "Foo(/".
                        string filteredLine = line.Split(':')[1].Split(' ')[0];
                        // Any name containing JB_PC_Tools is left out of the list.
                        if (filteredLine.Contains("JB_PC_Tools"))
                        {
                            continue;
                        }
                        funcByFile.Add(filteredLine);
                    }
                }
            } catch (Exception ex) {
                // Any error, such as a missing file, is logged and the names collected so far are
                // returned; a read failure happens before any line is checked, so the list is then
                // empty.
                Log.WriteAsync(ex.ToString());
            }
            return funcByFile;
        }

        private static List<string> getFiles(string filePath) {
            List<string> files = new List<string>();
            try {
                // Directory.GetFiles with no pattern returns every file in this folder, whatever
                // its extension, but nothing from subfolders.
                foreach (string file in Directory.GetFiles(filePath)) {
                    files.Add(file);
                }
            } catch (DirectoryNotFoundException e) {
                // A missing folder or denied access is logged and an empty list is returned; other
                // exceptions reach the caller.
                Log.WriteAsync("Directory not found: " + e.Message);
            } catch (UnauthorizedAccessException) {
                Log.WriteAsync("UnAuthorizedAccessException: Unable to access file. ");
            }
            return files;
        }
        #endregion
    }
}
