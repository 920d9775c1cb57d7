/*
 * Inserts the image file referenced by an LSEElement into model space as a raster image that spans
 * the bounding rectangle of the element's shape points. Removal passes the same resolved path to
 * ImageUtil.Delete. Both entry points pick the path by InterfaceListener.LSE_VERSION and stop with
 * a message box when the file is missing. An image definition is reused from the drawing's image
 * dictionary when its file name is already there; otherwise it is created and loaded. Errors
 * during insertion are shown and logged instead of propagating.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using ELNERIO.Clss;
using TELRINEX.Common.Interface;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using TELRINEX.Common.Logs;
using System.Windows.Forms;

namespace ELNERIO.Clss._4CAD
{
	internal class MergerImport
	{
		internal static void Import(LSEElement element)
		{
			InsertImages(element);
		}

		internal static void InsertImages(LSEElement element)
		{
			// With LSE_VERSION above 3.3 the path comes from the first reference entry; otherwise
			// it comes from Process.FilePath.
			string path = Path.GetFullPath((InterfaceListener.LSE_VERSION > 3.3M) ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);
			string fileName = Path.GetFileName(path);

			if (!File.Exists(path))
			{
				MessageBox.Show(path + @" does not exist.");
				return;
			}

			try
			{
				RasterImageDef raster = null;
				bool CreateRasterImageDef = false;
				var doc = Application.DocumentManager.MdiActiveDocument;
				var db = doc.Database;
				using (doc.LockDocument())
				{
					using (var tr = db.TransactionManager.StartTransaction())
					{
						// Get the raster placeholder dictionary, and create it if it doesn't yet exist
						var rasterDictId = RasterImageDef.GetImageDictionary(db);
						if (rasterDictId.IsNull)
						{
							rasterDictId = RasterImageDef.CreateImageDictionary(db);
						}
						var rasterDict = tr.GetObject(rasterDictId, OpenMode.ForRead) as DBDictionary;
						ObjectId rimgdefid;
						RasterImageDef rimgdef;
						// The dictionary key is the bare file name, so a same-named file from
						// another folder reuses the existing definition and its source path.
						if (rasterDict.Contains(fileName)) //if raster image already exists, I assume we are doing an ADD, not a REPLACE. no need to importing RasterImageDef
						{
							rimgdefid = rasterDict.GetAt(fileName);
							rimgdef = tr.GetObject(rimgdefid, OpenMode.ForWrite) as RasterImageDef;
						}
						else
						{
							rimgdef = new RasterImageDef
							{ SourceFileName = path };
							rasterDict.UpgradeOpen();
							rimgdefid = rasterDict.SetAt(fileName, rimgdef);
							// The new definition is loaded before any image refers to it.
							rimgdef.Load();
							tr.AddNewlyCreatedDBObject(rimgdef, true);
							raster = rimgdef;
							CreateRasterImageDef = true;
						}
						// Open the Block table for read
						var blockTable = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
						var space = tr.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

						// The extremes start at opposite limits so the first point sets all four.
						// An empty point list leaves them at these limits.
						double toLeft = double.MaxValue;
						double toRight = double.MinValue;
						double toBottom = double.MaxValue;
						double toTop = double.MinValue;
						// u and v are read as x and y. For points (0,0), (2,0) and (2,1) the box
						// is left 0, right 2, bottom 0, top 1.
						for (int i = 0; i < element.Geometry.Shape.Point3d.Length; i++)
						{
							LSEElementGeometryPoint3d point = element.Geometry.Shape.Point3d[i];
							var x = double.Parse(point.u, CultureInfo.InvariantCulture);
							var y = double.Parse(point.v, CultureInfo.InvariantCulture);

							if (toLeft > x) toLeft = x;
							if (toRight < x) toRight = x;
							if (toBottom > y) toBottom = y;
							if (toTop < y) toTop = y;
						}

						Vector3d topLeft = new Vector3d(toLeft, toTop, 0);
						Vector3d bottomLeft = new Vector3d(toLeft, toBottom, 0);
						Vector3d bottomRight = new Vector3d(toRight, toBottom, 0);
						Vector3d topRight = new Vector3d(toRight, toTop, 0);

						// The corners are rounded, then scaled from meters to drawing units. In a
						// millimeter drawing, (2,1,0) becomes (2000,1000,0).
						topLeft = PointUtil.UnitConvert(PointUtil.roundP3d(topLeft), true);
						bottomLeft = PointUtil.UnitConvert(PointUtil.roundP3d(bottomLeft), true);
						bottomRight = PointUtil.UnitConvert(PointUtil.roundP3d(bottomRight), true);
						topRight = PointUtil.UnitConvert(PointUtil.roundP3d(topRight), true);

						// Create the Raster Image
						using (var img = new RasterImage())
						{
							img.ImageDefId = rimgdefid;

							// The bottom edge becomes the image's X axis and the left edge its Y
							// axis, with the origin at the bottom-left corner. These vector
							// lengths set the image size: for the example above, width (2000,0,0)
							// and height (0,1000,0).
							Vector3d width = bottomRight - bottomLeft;
							Vector3d height = topLeft - bottomLeft;
							Point3d ins = new Point3d(bottomLeft.X, bottomLeft.Y, bottomLeft.Z);
							Log.WriteAsync("#InsPt:" + ins + ",width:" + width + ",height:" + height);
							CoordinateSystem3d coordinateSystem = new CoordinateSystem3d(ins, width, height);
							// Set the image orientation
							img.Orientation = coordinateSystem;

							// Add the new object to the block table record and the transaction
							space.AppendEntity(img);
							tr.AddNewlyCreatedDBObject(img, true);

							// Load the raster image
							img.AssociateRasterDef(rimgdef);
						}

						// raster is set only in the creation branch, so only a definition made by
						// this call is disposed here. A definition opened from the dictionary is
						// left to the transaction.
						if (CreateRasterImageDef) raster.Dispose();

						// Commit the changes made and dispose of the transaction
						tr.Commit();
					}

					// The zoom is sent after the commit, while the document is still locked, so
					// the new image is in the drawing when the view is refreshed.
					UtilsBricsCAD.BringViewForward();
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.ToString());
				Log.WriteAsync(ex);
			}
		}

		internal static void Delete(LSEElement element)
		{
			// Uses the same version-based path choice as InsertImages. Unlike insertion, failures
			// here are shown in a message box but not logged.
			string path = Path.GetFullPath((InterfaceListener.LSE_VERSION > 3.3M) ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value);

			if (!File.Exists(path))
			{
				MessageBox.Show(path + " does not exist.");
				return;
			}

			try
			{
				ImageUtil.Delete(new[] { path });
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
	}
}
