/*
 * Removes raster images from the active drawing by file name. For each path, the file-name part is
 * looked up in the image dictionary, and every image entity that refers to that definition is
 * erased. The definition is then removed from the dictionary and erased. All of this happens in
 * one transaction, committed at the end. GetAllImages supplies the candidate entities by selecting
 * every IMAGE entity in the drawing.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using System.Runtime.CompilerServices;
using System.IO;
using System.Windows;

namespace ELNERIO.Clss
{
    internal static class ImageUtil
    {
        /// <summary>
        /// Delete all images based on its filepath.
        /// </summary>
        /// <param name="filePaths"></param>
        public static void Delete(IEnumerable<string> filePaths)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var imageDictId = RasterImageDef.GetImageDictionary(db);
                // A drawing without an image dictionary has no definitions to remove, so returning
                // before Commit leaves the drawing unchanged.
                if (imageDictId.IsNull)
                {
                    return;
                }

                DBDictionary imgList = tr.GetObject(imageDictId, OpenMode.ForRead) as DBDictionary;
                // Collected once, before the path loop, so every path reuses the same array.
                // Entities already erased for an earlier path are passed over by the IsErased
                // check.
                ObjectId[] imgIds = GetAllImages();

                foreach (var filePath in filePaths)
                {
                    // Only the file name is matched against the dictionary keys, so
                    // "C:\a\site.png" and "D:\b\site.png" both target the key "site.png".
                    string imgName = Path.GetFileName(filePath);
                    if (imgList.Contains(imgName))
                    {
                        ObjectId imgDefId = imgList.GetAt(imgName);

                        //find rasterImage which use this imgDef
                        foreach (ObjectId imgId in imgIds)
                        {
                            if (imgId.IsErased)
                                continue;
                            RasterImage ri = tr.GetObject(imgId, OpenMode.ForRead) as RasterImage;

                            if (ri != null && ri.ImageDefId == imgDefId)
                            {
                                ri.UpgradeOpen();
                                ri.Erase();
                            }
                        }

                        //erase imagedef
                        if (!imgList.IsWriteEnabled)
                            imgList.UpgradeOpen();
                        // Image entities using the definition are erased first. Then the entry is
                        // removed and the definition erased, with the dictionary upgraded to write
                        // only once.
                        imgList.Remove(imgDefId);
                        RasterImageDef imgDef = tr.GetObject(imgDefId, OpenMode.ForWrite) as RasterImageDef;
                        imgDef.Erase();
                    }
                }

                tr.Commit();
            }
        }

        public static ObjectId[] GetAllImages()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            SelectionFilter f = new SelectionFilter(new TypedValue[] { new TypedValue((int)DxfCode.Start, "IMAGE") });
            PromptSelectionResult sr = ed.SelectAll(f);

            // When the selection fails or matches nothing, reading the selected ids throws. The
            // empty catch then leaves this empty array as the result, so callers can always
            // iterate.
            ObjectId[] ret = new ObjectId[] { };

            try
            {
                ret = sr.Value.GetObjectIds();
            }
            catch
            {

            }

            return ret;
        }
    }
}
