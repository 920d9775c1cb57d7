/*
 * Turns space-separated coordinate text into a Vector3d, rounds it to four decimals and can scale
 * it from meters into the working drawing's insertion units. StringToXYZPoint runs these steps in
 * order: parse, round, then convert, so rounding happens before scaling. isPointFromTopView uses
 * the same chain on two strings and compares only their X and Y.
 */
using Autodesk.AutoCAD.Geometry;
using System;
using System.Globalization;

using static TELRINEX.Common.Logs.Log;

namespace ELNERIO.Clss
{
	public class PointUtil
	{
		public static Vector3d StringToXYZPoint(string line, bool unitConvert = false)
		{
			string[] split = line.Split(' ');
			// Short input is only logged. The indexing below then throws inside the try, the catch
			// logs it, and the result is the zero vector.
			if (split.Length < 3)
			{
				WriteAsync("StringToXYZPoint:line is not valid (" + line + ")");
			}
			Vector3d vector = default;
			try
			{
				// The form is chosen from the first token alone: "X=1.5 Y=2 Z=0" takes the text
				// after each first '=', giving (1.5, 2, 0), while "1.5 2 0" parses the tokens
				// directly.
				if (split[0].Contains("="))
				{
					vector = new Vector3d(double.Parse(split[0].Split('=')[1], CultureInfo.InvariantCulture),
						double.Parse(split[1].Split('=')[1], CultureInfo.InvariantCulture),
						double.Parse(split[2].Split('=')[1], CultureInfo.InvariantCulture));
				}
				else
				{
					vector = new Vector3d(double.Parse(split[0], CultureInfo.InvariantCulture),
						double.Parse(split[1], CultureInfo.InvariantCulture),
						double.Parse(split[2], CultureInfo.InvariantCulture));
				}
			}
			catch (Exception e)
			{
				// On a parse failure the vector keeps its default (0,0,0), which still passes
				// through rounding and conversion.
				WriteAsync(e);
			}
			vector = roundP3d(vector);
			vector = UnitConvert(vector, unitConvert);
			return vector;
		}

		public static Vector3d roundP3d(Vector3d point, int roundingDecimal = 4)
		{
			return new Vector3d(Math.Round(point.X, roundingDecimal),
				Math.Round(point.Y, roundingDecimal),
				Math.Round(point.Z, roundingDecimal));
		}

		public static Vector3d UnitConvert(Vector3d point, bool unitConvert = false)
		{
			double unit = 1.0;
			if (unitConvert)
			{
				Autodesk.AutoCAD.DatabaseServices.Database database = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
				// The factor maps meters to the drawing's INSUNITS. In a millimeter drawing it is
				// 1000, so (1.5, 2, 0) becomes (1500, 2000, 0). Without conversion the factor
				// stays 1.
				unit = Autodesk.AutoCAD.DatabaseServices.UnitsConverter.GetConversionFactor(Autodesk.AutoCAD.DatabaseServices.UnitsValue.Meters, database.Insunits);
			}
			return point.MultiplyBy(unit);
		}

		public static Autodesk.AutoCAD.Geometry.Point3d FromVector(Autodesk.AutoCAD.Geometry.Vector3d vector)
		{
			return new Autodesk.AutoCAD.Geometry.Point3d(vector.X, vector.Y, vector.Z);
		}

		public static bool isPointFromTopView(string Point, string Origin)
		{
			Vector3d P = StringToXYZPoint(Point, true);
			Vector3d ORG = StringToXYZPoint(Origin, true);

			// The comparison is exact and ignores Z, so two points with the same X and Y at
			// different heights count as one point seen from above.
			return P.X == ORG.X && P.Y == ORG.Y;
		}
	}
}
