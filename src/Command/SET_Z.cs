/*
 * Prompts for a Z value when set-Z mode is on and stores it in CONNECT_OBLERA.Z_Coordinate, which
 * the point handler applies to later picks. With the mode off, the command does nothing.
 */
using System;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.Geometry;

using ELNERIO.Command;

using ELNERIO.Clss;

using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;

using System.Globalization;
using System.Windows.Forms;

using TELRINEX.Common.Interface;


using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

namespace ELNERIO.Command
{
	class SET_Z : BCADCommand
	{
        public double Z_Coordinate = 0;
        String coord;

        protected override void _RunCommand()
        {
            if (CONNECT_OBLERA.SetZ)
            {
                try
                {
                    Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

                    // Create a prompt using the PromptStringOptions class
                    PromptStringOptions pStrOpts = new PromptStringOptions("Enter Z coordinate: ");

                    // Get the Editor object from the Document, then call the GetString() method
                    PromptResult pStrRes = doc.Editor.GetString(pStrOpts);

                    coord = pStrRes.StringResult;
                    // Turns a decimal comma into a dot, so "12,5" becomes "12.5". Only the first
                    // two parts are kept, so "1,2,3" becomes "1.2".
                    if (pStrRes.StringResult.Contains(","))
                    {
                        String[] temp;
                        temp = pStrRes.StringResult.Split(',');
                        coord = temp[0] + "." + temp[1];
                    }

                    // Parsed with English rules, so the dot is the decimal separator. Text that is
                    // not a number raises FormatException, which is logged, and the previous Z
                    // stays in place.
                    CultureInfo culture = CultureInfo.CreateSpecificCulture("en");
                    Z_Coordinate = Convert.ToDouble(coord, culture);
                    CONNECT_OBLERA.Z_Coordinate = Z_Coordinate;
                }
                catch (FormatException ex)
                {
                    Log.WriteAsync("Caught FormatException." + ex?.ToString());
                }
            }
        }

    }
}
