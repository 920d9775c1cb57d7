/*
 * Loads a point cloud file named by an element into the active drawing by sending a LISP command,
 * and removes point clouds by erasing the drawing's point cloud dictionary entries. Import picks
 * the file path, and from version 3.3 on the unit, from the element, checks the extension against
 * the supported list, then builds and sends the command. Delete works on the database directly
 * inside a document lock and a transaction.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using System;
using System.Linq;

namespace ELNERIO.Clss._4CAD
{
    static class PointCloudImport
    {
        internal static void Import(LSEElement element)
        {
            try
            {
                var unit = "E";
                // Up to version 3.3 the element carries no export unit, so "E" is kept as the
                // default.
                if(InterfaceListener.LSE_VERSION > 3.3m)
                {
                    unit = GetCADUnit(element.Export.unit);
                }
                
                // Newer versions keep the path under Process.References; only the first reference
                // is loaded.
                var path = (InterfaceListener.LSE_VERSION > 3.3m) ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value;

                // The text after the last dot is the extension, e.g. "D:\scans\site.rcp" gives
                // "rcp"; a path with no dot yields the whole path, which then fails the support
                // check.
                var format = path.Split(new char[] { '.' }).Last();
                if (IsPointCloudTypeSupported(format))
                {
                    // Backslashes and quotes are escaped so the path survives inside a LISP
                    // string, e.g. C:\a\b.rcs becomes C:\\a\\b.rcs.
                    var command = $"(PC:LoadPCloud \"{ path.Replace("\\", "\\\\").Replace("\"", "\\\"")}\" \"{unit}\" \"\") ";

                    BCADCommandUtil.SendCommand(command, "");
                    UtilsBricsCAD.BringViewForward();
                }
            }
            catch (FormatException e)
            {
                Log.WriteAsync("Caught FormatException." + e);
            }
        }

        /// <summary>
        /// Maps the element's unit name to the single-letter unit argument passed to PC:LoadPCloud;
        /// both "ft" and "usft" map to "F".
        /// </summary>
        private static string GetCADUnit(string unit)
        {
            switch (unit)
            {
                case ("meter"):
                    unit = "E";
                    break;
                case ("centimeter"):
                    unit = "C";
                    break;
                case ("millimeter"):
                    unit = "L";
                    break;
                case ("inch"):
                    unit = "I";
                    break;
                case ("ft"):
                    unit = "F";
                    break;
                case ("usft"):
                    unit = "F";
                    break;
                case ("yard"):
                    unit = "E";
                    break;
                default:
                    //todos os outros casos considerámos a unidade de medida atual do CAD
                    unit = "Y";
                    break;
            }

            return unit;
        }


        private static bool IsPointCloudTypeSupported(string type)
        {

            // Supported extensions are kept as one comma-separated string and split into a list
            // for the check.
            string cloudType = "RCS, RCP";

            // The extension is upper-cased first, so "rcs" and "RCS" both pass.
            if (!cloudType.Split(new[] { ", " }, StringSplitOptions.None).Contains(type.ToUpper()))
            {
                BCADCommandUtil.WriteMessage("Point Cloud Type not supported: " + type);
                BCADCommandUtil.WriteMessage("\nSupported types: " + cloudType + "\n");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Erases every entry in the point cloud dictionary, regardless of which element is passed
        /// in.
        /// </summary>
        internal static void Delete(LSEElement element)
        {
            Document ActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database BoundDatabase = ActiveDocument.Database;

            // The lock is needed because the database is changed outside a command context.
            using (ActiveDocument.LockDocument())
            using (Transaction transaction = BoundDatabase.TransactionManager.StartTransaction())
            {
                ObjectIdCollection RCDocidCollection = null;
                DBDictionary BoundNameObjectsDictionary;

                try
                {
                    RCDocidCollection = new ObjectIdCollection();
                    BoundNameObjectsDictionary = transaction.GetObject(BoundDatabase.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;

                    if (BoundNameObjectsDictionary.Contains("ACAD_POINTCLOUD_EX_DICT"))
                    {
                        // The ids are gathered first and erased afterwards, so the dictionary is
                        // not changed while it is being enumerated.
                        foreach (DBDictionaryEntry RCFiles in (DBDictionary)transaction.GetObject(BoundNameObjectsDictionary.GetAt("ACAD_POINTCLOUD_EX_DICT"), OpenMode.ForRead))
                        {
                            RCDocidCollection.Add(RCFiles.Value);
                        }

                        if (RCDocidCollection.Count > 0)
                        {
                            foreach (ObjectId RCFile in RCDocidCollection)
                            {
                                DBObject BoundEntity = transaction.GetObject(RCFile, OpenMode.ForWrite);
                                BoundEntity.Erase();
                            }

                            //now make sure they are actually removed
                            BoundDatabase.Purge(RCDocidCollection);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Log.WriteAsync("Erro to removing Point Cloud Files at XREFs panel. + " + e);
                    // Returning here skips Commit, so disposing the transaction rolls back any
                    // erasures already made.
                    return;
                }
                finally
                {
                    if (RCDocidCollection != null)
                    {
                        RCDocidCollection.Dispose();
                    }
                }

                //commit the modification
                transaction.Commit();
            }
        }
    }
}
