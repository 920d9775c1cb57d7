/*
 * Collects drawing-database helpers for the active CAD document: entity enumeration, appending
 * entities to model space, named-view management, plane projection, point markers, property dumps,
 * face picking and zooming. Some methods work inside a caller's transaction and leave the commit
 * to the caller. Others open the active document's database, lock it where they need to, and
 * commit themselves. Before an entity is appended, every application name in its XData is
 * registered through AddRegAppTableRecord. Restoring a view and zooming are sent as command
 * strings through BCADCommandUtil.SendCommand.
 */
using System;
using System.Collections.Generic;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;

using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using TELRINEX.Common.Logs;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using System.Reflection;

namespace ELNERIO.Clss
{
	internal class UtilsBricsCAD
	{
		#region Utils
		/// <summary>
		/// Lazily yields each object in the current space (model or paper, whichever CurrentSpaceId
		/// names) that is a T. Each object is opened through the caller's transaction, so that
		/// transaction must stay open for the whole enumeration.
		/// </summary>
		public static IEnumerable<T> GetEntities<T>(Autodesk.AutoCAD.DatabaseServices.Transaction tr, Autodesk.AutoCAD.DatabaseServices.Database db) where T : Autodesk.AutoCAD.DatabaseServices.Entity
		{
			using (Autodesk.AutoCAD.DatabaseServices.BlockTableRecordEnumerator enumerator = ((Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(
					db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false)).GetEnumerator())
			{
				while (enumerator.MoveNext())
					if (tr.GetObject(enumerator.Current, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) is T entity)
						yield return entity;
			}
			yield break;
		}

		/// <summary>
		/// Post the entity to the current databse under his transaction
		/// </summary>
		/// <param name="transaction">current transaction</param>
		/// <param name="database">current database</param>
		/// <param name="entity">target entity to post</param>
		/// <returns>ObjectId of the created entity</returns>
		public static ObjectId
		PostToDatabase(Transaction transaction, Database
		database, Entity entity)
		{
			ObjectId result = ObjectId.Null;

			// The application names in the XData are put into the RegApp table first, so they
			// exist there before the entity carrying that XData joins the drawing.
			if (entity.XData != null)
			{
				foreach (TypedValue typedValue in entity.XData)
				{
					if (typedValue.TypeCode == (short)DxfCode.ExtendedDataRegAppName)
					{
						AddRegAppTableRecord(transaction, database, typedValue.Value.ToString());
					}
				}
			}

			// Unlike GetEntities, this always targets model space. The transaction is not
			// committed here, so the entity only persists if the caller commits.
			var blockTable = transaction.GetObject(
					database.BlockTableId,
					OpenMode.ForRead) as BlockTable;
			var modelspace = transaction.GetObject(
					blockTable[BlockTableRecord.ModelSpace],
					OpenMode.ForWrite) as BlockTableRecord;
			result = modelspace.AppendEntity(entity);
			transaction.AddNewlyCreatedDBObject(entity, true);

			return result;
		}

		/// <summary>
		/// Self-contained overload that locks the active document, runs the same registration and
		/// append in its own transaction, and commits. If anything throws before the commit, the
		/// transaction is disposed and the append does not persist.
		/// </summary>
		public static ObjectId PostToDatabase(Entity entity)
		{
			ObjectId objID = ObjectId.Null;
			DocumentCollection acDocMgr = Application.DocumentManager;
			Document doc = acDocMgr.MdiActiveDocument;
			Database database = doc.Database;
			using (doc.LockDocument())
			using (Transaction transaction = database.TransactionManager.StartTransaction())
			{
				if (entity.XData != null)
				{
					foreach (TypedValue typedValue in entity.XData)
					{
						if (typedValue.TypeCode == (short)DxfCode.ExtendedDataRegAppName)
						{
							AddRegAppTableRecord(transaction, database, typedValue.Value.ToString());
						}
					}
				}
				var blockTable = transaction.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
				var modelspace = transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
				objID = modelspace.AppendEntity(entity);
				transaction.AddNewlyCreatedDBObject(entity, true);
				transaction.Commit();
			}
			return objID;
		}

		// This method can have any name, takes the drawing database
		// and the name of the registered application to be added
		public static void AddRegAppTableRecord(Autodesk.AutoCAD.DatabaseServices.Transaction tr, Autodesk.AutoCAD.DatabaseServices.Database db, string appName)
		{
			RegAppTable rat = (RegAppTable)tr.GetObject(
			  db.RegAppTableId, OpenMode.ForRead);
			// A name is added only when it is absent, so repeated names in one XData list or
			// across calls do nothing. The table is upgraded only for the add and downgraded
			// straight after.
			if (!rat.Has(appName))
			{
				using (RegAppTableRecord ratr = new RegAppTableRecord())
				{
					ratr.Name = appName;
					rat.UpgradeOpen();
					rat.Add(ratr);
					rat.DowngradeOpen();
					tr.AddNewlyCreatedDBObject(ratr, true);
				}
			}
		}

		/// <summary>
		/// Creates an empty view record only when the name is free. The commit sits inside that
		/// branch, so an existing name leaves the drawing unchanged. This overload takes no
		/// document lock, and makeCurrent sets the view through the Editor rather than by command.
		/// </summary>
		public static void CreateNamedView(string viewName, bool makeCurrent = true)
		{
			Autodesk.AutoCAD.ApplicationServices.Document document = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
			Database database = document.Database;

			using (Transaction tr = database.TransactionManager.StartTransaction())
			{
				ViewTable vt = tr.GetObject(database.ViewTableId, OpenMode.ForRead) as ViewTable;

				if (!vt.Has(viewName))
				{
					vt.UpgradeOpen();

					using (Autodesk.AutoCAD.DatabaseServices.ViewTableRecord viewTableRecord = new Autodesk.AutoCAD.DatabaseServices.ViewTableRecord())
					{
						viewTableRecord.Name = viewName;
						vt.Add(viewTableRecord);
						tr.AddNewlyCreatedDBObject(viewTableRecord, true);
						if (makeCurrent)
						{
							document.Editor.SetCurrentView(viewTableRecord);
						}
					}
					tr.Commit();
				}
			}
		}

		/// <summary>
		/// Adds a caller-built record under a document lock and tries to give it the "BIM" visual
		/// style. The commit and the optional restore by name run even when a view of that name
		/// already existed, in which case the existing view is the one restored.
		/// </summary>
		public static void CreateNamedView(Autodesk.AutoCAD.DatabaseServices.ViewTableRecord viewTableRecord, bool makeCurrent = true)
		{
			Document document = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
			Database database = document.Database;

			using (document.LockDocument())
			using (Transaction transaction = database.TransactionManager.StartTransaction())
			{
				ViewTable viewTable = transaction.GetObject(database.ViewTableId, OpenMode.ForRead) as ViewTable;

				if (!viewTable.Has(viewTableRecord.Name))
				{
					DBDictionary visualStyle = transaction.GetObject(database.VisualStyleDictionaryId, OpenMode.ForRead) as DBDictionary;
					try
					{
						// GetAt throws a runtime exception when the key is absent. The catch
						// swallows it, so the record keeps whatever visual style it already had.
						viewTableRecord.VisualStyleId = visualStyle.GetAt(@"BIM");
					}
					catch (Autodesk.AutoCAD.Runtime.Exception) { /* Visual style not found in drawing file */ }
					viewTable.UpgradeOpen();
					viewTable.Add(viewTableRecord);
					transaction.AddNewlyCreatedDBObject(viewTableRecord, true);
				}
				if (makeCurrent) UtilsBricsCAD.SetCurrentView(viewTableRecord.Name);
				transaction.Commit();
			}
		}

		/// <summary>
		/// Each carriage return ends one command-line input: the command, the Restore option, then
		/// the view name.
		/// </summary>
		public static void SetCurrentView(string viewName)
		{
			BCADCommandUtil.SendCommand(
			"-V\r" +     //-V to substitute for -VIEW
			"R\r" +      //R for Restore
			viewName +   //Name of named-view to restore
			"\r");       //Terminate restore
		}
		/// <summary>
		/// Erases the view only when it exists and commits only in that case. Like the string
		/// overload of CreateNamedView, it takes no document lock.
		/// </summary>
		public static void DeleteNamedView(string viewName)
		{
			Database database = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

			using (Transaction tr = database.TransactionManager.StartTransaction())
			{
				ViewTable vt = tr.GetObject(database.ViewTableId, OpenMode.ForRead) as ViewTable;

				if (vt.Has(viewName))
				{
					vt.UpgradeOpen();
					ViewTableRecord view = tr.GetObject(vt[viewName], OpenMode.ForWrite) as ViewTableRecord;
					view.Erase();

					tr.Commit();
				}
			}
		}

		/// <summary>
		/// The transaction is only read from and is disposed without a commit, which leaves the
		/// database untouched.
		/// </summary>
		public static bool IsNamedViewExists(Database database, string viewName)
		{
			using (Transaction tr = database.TransactionManager.StartTransaction())
			{
				using (ViewTable vt = tr.GetObject(database.ViewTableId, OpenMode.ForRead) as ViewTable)
				{
					return vt.Has(viewName);
				}
			}
		}

		public static Point3d ProjectOnto(Plane plane, Point3d p)
		{

			Vector3d normal = plane.Normal;

			// d is the signed distance of p from the plane along its normal. For the plane z = 0
			// with normal (0,0,1) and p = (1,2,5), d is 5 and the result is (1,2,0).
			double d = normal.DotProduct(p - plane.GetCoordinateSystem().Origin);
			return p - (d) * plane.Normal;
		}

		/// <summary>
		/// Each string is parsed with unit conversion and posted as a DBPoint in its own committed
		/// transaction. The loop stops at the first null id and returns false. It returns true only
		/// if every point was created, and an empty list returns false.
		/// </summary>
		public static bool CreateMarker(List<string> points)
		{
			bool created = false;
			foreach (string item in points)
			{
				Vector3d vector = PointUtil.StringToXYZPoint(item, true);
				ObjectId objId = PostToDatabase(new Autodesk.AutoCAD.DatabaseServices.DBPoint(PointUtil.FromVector(vector)));
				created = !objId.IsNull;
				if (created)
					Log.WriteAsync("MARKER#" + objId.Handle + "#R:" + vector + "#O:" + item);
				else
				{
					TELRINEX.Common.Logs.Log.WriteAsync("MARKER#ERROR CREATION #R:" + vector + "#O:" + item);
					created = false;
					break;
				}
			}
			return created;
		}

		/// <summary>
		/// Reads every public property by reflection and shows them all in one alert. Properties
		/// whose getter throws, including indexed ones read without index arguments, are skipped.
		/// </summary>
		public static void Dump(DBObject obj)
		{
			string msg = $"Properties of the {obj.GetType().Name} with handle {obj.Handle}:\n";

			foreach (PropertyInfo property in obj.GetType().GetProperties())
			{
				object value = null;

				try
				{
					value = property.GetValue(obj, null);
				}
				catch { continue; }

				msg += $"\t{property.Name}: {value}\n";
			}
			Application.ShowAlertDialog(msg);
		}

		/// <summary>
		/// Prompts repeatedly until the user picks a face of a 3D solid, returning null on cancel
		/// or any non-OK prompt result. The returned entity is built from the face and is not
		/// appended to any space by this method.
		/// </summary>
		public static Entity PickFace()
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			Database db = doc.Database;
			Editor ed = doc.Editor;

			var typeOfSubelement = SubentityType.Face;

			var pso = new PromptSelectionOptions
			{
				SingleOnly = true,
				SinglePickInSpace = true,
				ForceSubSelections = true,
				MessageForAdding = "select a face"
			};

			while (true)
			{
				// Clears any implied selection so that a pre-existing pick set cannot satisfy the
				// prompt without the user choosing.
				ed.SetImpliedSelection(new ObjectId[] { });

				var psr = ed.GetSelection(pso);
				if (psr.Status != PromptStatus.OK) return null;

				var tObjSelectionResult = psr.Value[0];
				var selObj = tObjSelectionResult.ObjectId;

				// Only a click on a Solid3d passes. Any other object prints a message and the loop
				// prompts again.
				if (!selObj.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(Solid3d))))
					ed.WriteMessage("\nYou didn't select a face, please try again...");

				else
				{
					using (var tr = db.TransactionManager.StartTransaction())
					{
						var solidOfSelection = tr.GetObject(tObjSelectionResult.ObjectId, OpenMode.ForRead) as Solid3d;
						var subEnts = tObjSelectionResult.GetSubentities();
						var subEntId = subEnts[0].FullSubentityPath.SubentId;

						// The continue leaves the using block, which disposes the transaction
						// without a commit before the next prompt.
						if (typeOfSubelement != subEntId.Type)
						{
							ed.WriteMessage($"\nInvalid Subentity Type: {subEnts[0].FullSubentityPath.SubentId.Type}, please try again...");
							continue;
						}

						var solidFacePath = new FullSubentityPath(
									new[] { solidOfSelection.ObjectId }, subEntId);

						var face
							= solidOfSelection.GetSubentity(solidFacePath);

						tr.Commit();
						return face;
					}
				}
			}
		}

		public static void BringViewForward()
		{
			// Sends a LISP expression that runs zoom extents.
			BCADCommandUtil.SendCommand("(command \"_zoom\" \"_e\") ");
		}
		#endregion
	}
}
