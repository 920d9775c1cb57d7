/*
 * Shows elements reported by InterfaceListener in a tree grouped by type, and lets the user
 * delete, insert or locate them. Each new-element event runs on the UI thread, where the element
 * replaces the one with the same uuid in its type group or is appended, and the group is created
 * the first time its type is seen. Delete removes the element from its group, drops a group left
 * empty, then passes the element to ObleRaCommandProcessor. The group collection is static, so
 * each constructed control binds a fresh collection that all instances then share.
 */
using System.Windows;
using System.Windows.Controls;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using ELNERIO.Clss._4CAD;
using System.Linq;
using System;

namespace TELRINEX.Views
{
    /// <summary>
    /// Interaction logic for ObleRaBrowser.xaml
    /// </summary>
    public partial class ObleRaBrowser : System.Windows.Controls.UserControl
    {
        internal static readonly System.Guid guid = new System.Guid("{FA0C04E6-F9E7-413A-9D33-CFE32622E7B8}");
        public ObleRaBrowser()
        {
            this.InitializeComponent();
            // Replaces the static collection shared by all instances, so elements gathered before
            // are no longer shown.
            obleRaItems = new ObleRaItems();
            this.tvPoinCab.ItemsSource = obleRaItems;
            InterfaceListener.OnNewElement += InterfaceListener_OnNewElement;
        }

        private void InterfaceListener_OnNewElement(LSEElement obj)
        {
            // Events that arrive while the license check fails are ignored, not queued.
            if (!LicenseValidator.IsValid)
                return;
            // Dispatcher.Invoke blocks the raising thread until the update has run, because the
            // bound collections must be changed on the UI thread.
            Dispatcher.Invoke(() =>
            {
                Console.Beep(500, 500);
                // The type match ignores case, so "Pipe" and "PIPE" go into one group.
                var pc = obleRaItems.Where(item => item.Type.Equals(obj.type, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();
                if (pc == null)
                {
                    pc = new ObleRaItem() { Type = obj.type };
                    obleRaItems.Add(pc);
                }
                bool found = false;
                // Matching by uuid makes a repeated report update in place: a second event with a
                // known uuid swaps the stored element instead of adding another.
                for (int i = 0; i < pc.Elements.Count; i++)
                {
                    if (pc.Elements[i].uuid == obj.uuid)
                    {
                        pc.Elements[i] = obj;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    pc.Elements.Add(obj);
                }
            });
        }

        private static ObleRaItems obleRaItems = null;

        private void DelMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show("Are you sure you want to delete this element?", $"ObleRa {PluginInfo.plugin}", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.No)
                return;
            LSEElement element;

            // Menu items and buttons share this handler, and either one carries the element as its
            // CommandParameter.
            if (e.Source is System.Windows.Controls.MenuItem)
                element = (e.Source as System.Windows.Controls.MenuItem).CommandParameter as LSEElement;
            else
                element = (e.Source as System.Windows.Controls.Button).CommandParameter as LSEElement;

            var pc = obleRaItems.Where(item => item.Type.Equals(element.type, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();


            pc.Elements.Remove(element);
            // Removing the emptied group keeps the tree free of type nodes that have no children.
            if (pc.Elements.Count == 0)
            {
                obleRaItems.Remove(pc);
            }


            // The tree is updated before the command processor is called.
            ObleRaCommandProcessor.Delete(element);

        }

        private void InsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            LSEElement element;
            if (e.Source is System.Windows.Controls.MenuItem)
                element = (e.Source as System.Windows.Controls.MenuItem).CommandParameter as LSEElement;
            else
                element = (e.Source as System.Windows.Controls.Button).CommandParameter as LSEElement;

            ObleRaCommandProcessor.Insert(element);
        }

        private void TvPoinCab_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Cleared first, so selecting a group node leaves the info list empty.
            lbInfo.Items.Clear();

            if (e.NewValue is LSEElement element)
            {
                lbInfo.Items.Add($"type: {element.type}");
                lbInfo.Items.Add($"uuid: {element.uuid}");
                lbInfo.Items.Add($"time: {element.time}");
                lbInfo.Items.Add($"flags: {element.flags}");
                lbInfo.Items.Add($"cadlayer: {element.cadlayer}");
            }
        }

        private void ShowFolder_Click(object sender, RoutedEventArgs e)
        {
            LSEElement element = (e.Source as System.Windows.Controls.MenuItem).CommandParameter as LSEElement;
            // Above LSE_VERSION 3.3 the path comes from the first References.FilePath entry,
            // otherwise from Process.FilePath.
            string path = InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value;
            // A relative path is resolved against the current working directory, so Explorer gets
            // an absolute path.
            path = System.IO.Path.GetFullPath(path);

            // combine the arguments together
            using (System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + path + "\""))
            {
            }
        }
    }
}
