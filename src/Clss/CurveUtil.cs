/*
 * Declares an empty utility class with no members, so nothing here runs.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace ELNERIO.Clss
{
	class CurveUtil
	{
	}
}
