/*
 * Shows the ObleRa palette. The first run builds a palette set docked on the right, hosting the
 * browser view, and stores it in App.PCPanel; later runs reuse that set and only make it visible.
 */
using ELNERIO.Clss;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using System.Windows;
using TELRINEX;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace ELNERIO.Command
{
	class ObleRa : BCADCommand
	{
		protected override void _RunCommand()
		{
			if (App.PCPanel == null)
			{
				TELRINEX.Views.ObleRaBrowser PCBrowser = new TELRINEX.Views.ObleRaBrowser();
				// The palette set is identified by the browser's guid.
				Autodesk.AutoCAD.Windows.PaletteSet PCPanel = new Autodesk.AutoCAD.Windows.PaletteSet("ObleRa", TELRINEX.Views.ObleRaBrowser.guid);
				PCPanel.Visible = true;
				PCPanel.Dock = Autodesk.AutoCAD.Windows.DockSides.Right;
				PCPanel.TitleBarLocation = Autodesk.AutoCAD.Windows.PaletteSetTitleBarLocation.Left;
				PCPanel.Style = Autodesk.AutoCAD.Windows.PaletteSetStyles.ShowPropertiesMenu |
								 Autodesk.AutoCAD.Windows.PaletteSetStyles.ShowCloseButton |
								 Autodesk.AutoCAD.Windows.PaletteSetStyles.Snappable;

				PCPanel.Text = "ObleRa";
				// Stored before the browser is added, so later runs take the else branch.
				App.PCPanel = PCPanel;
				App.PCPanel.AddVisual("ObleRa", PCBrowser);
			}
			else
			{
				App.PCPanel.Visible = true;
			}
		}
	}
}
