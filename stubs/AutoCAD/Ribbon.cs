// Stand-in for the AutoCAD .NET API's ribbon and palettes (Autodesk.Windows, Autodesk.AutoCAD.Ribbon, Autodesk.AutoCAD.Windows): plain objects that take WPF values as object.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace Autodesk.Windows
{
    public enum RibbonItemSize { Standard, Large }

    public static class ComponentManager
    {
        /// <summary>
        /// The ribbon exists from the start in this stub, whereas in AutoCAD
        /// ComponentManager.Ribbon stays null until the ribbon has been created.
        /// </summary>
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }

    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public RibbonTab ActiveTab { get; set; }

        public RibbonTab FindTab(string id) => Tabs.FirstOrDefault(t => t.Id == id);
    }

    public class RibbonTab
    {
        public string Title { get; set; }
        public string Id { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();

        public RibbonPanel FindPanel(string id) => Panels.FirstOrDefault(p => p.Source?.Id == id);
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    public class RibbonPanelSource
    {
        public string Title { get; set; }
        public string Id { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public object ToolTip { get; set; }
        public bool IsEnabled { get; set; } = true;
        public object LargeImage { get; set; }
        public RibbonItemSize Size { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
    }

    public class RibbonButton : RibbonItem
    {
        public object CommandParameter { get; set; }
        public ICommand CommandHandler { get; set; }
        public object Orientation { get; set; }
    }

    public class RibbonSplitButton : RibbonButton
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonToggleButton : RibbonButton, INotifyPropertyChanged
    {
        private bool isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CheckState"));
            }
        }
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public enum DockSides { None = 0, Left = 0x1000, Right = 0x2000, Top = 0x4000, Bottom = 0x8000 }

    public enum PaletteSetTitleBarLocation { Left, Right }

    [Flags]
    public enum PaletteSetStyles { ShowPropertiesMenu = 2, ShowAutoHideButton = 4, ShowCloseButton = 8, NameEditable = 16, Snappable = 32 }

    public class PaletteSet
    {
        private readonly Dictionary<string, object> visuals = new Dictionary<string, object>();

        /// <summary>
        /// The tool id is ignored here, whereas AutoCAD uses it to identify the palette set so that
        /// its size and docking are kept between sessions.
        /// </summary>
        public PaletteSet(string name, Guid toolId)
        {
            Text = name;
        }

        public bool Visible { get; set; }
        public DockSides Dock { get; set; }
        public PaletteSetTitleBarLocation TitleBarLocation { get; set; }
        public PaletteSetStyles Style { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// This stub only stores the control under its name, replacing any earlier control of that
        /// name, whereas AutoCAD adds a palette that shows the control.
        /// </summary>
        public void AddVisual(string name, object control)
        {
            visuals[name] = control;
        }
    }
}

namespace Autodesk.AutoCAD.Ribbon
{
    public class RibbonPaletteSet : Windows.PaletteSet
    {
        internal RibbonPaletteSet() : base("Ribbon", Guid.Empty)
        {
        }
    }

    public static class RibbonServices
    {
        public static RibbonPaletteSet RibbonPaletteSet { get; private set; }

        public static RibbonPaletteSet CreateRibbonPaletteSet()
        {
            return RibbonPaletteSet = new RibbonPaletteSet();
        }
    }
}
