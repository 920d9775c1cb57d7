/*
 * Builds a blue line between two points, optionally with extended data, and hands it to
 * UtilsBricsCAD.PostToDatabase. It returns the new object id, or ObjectId.Null after logging any
 * exception.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using TELRINEX.Common.Logs;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;



namespace ELNERIO.Clss
{
    public class LineUtil
    {
        public static ObjectId CreateLine(Point3d startP, Point3d endP, ResultBuffer resultBuffer = null)
        {
            try
            {
                // Lets create a new Model line
                Autodesk.AutoCAD.DatabaseServices.Line modelLine = new Autodesk.AutoCAD.DatabaseServices.Line(startP, endP);

                // Assigning Blue color to the Model lines
                modelLine.Color = Color.FromRgb(0,0,255);

                // use "using" to free the resources.
                using (Autodesk.AutoCAD.DatabaseServices.Line acLine = modelLine)
                {

                    // A null buffer leaves the line without extended data.
                    if (resultBuffer != null)
                        acLine.XData = resultBuffer;

                    return UtilsBricsCAD.PostToDatabase(acLine);
                }
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex);
                // Callers get ObjectId.Null instead of an exception, so they must test the result
                // to know whether a line was added.
                return ObjectId.Null;
            }
        }
    }
}
