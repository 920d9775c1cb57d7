/*
 * Loads and saves Statistics as statistics.xml in General.DataFolder through Serializer; a null
 * result from Serializer.Read gives a new Statistics instead.
 */
using System.IO;
using TELRINEX.Common.Clss;

namespace TELRINEX.Common.Statistic
{
    public static class StatisticsHelper
    {
        private static string FileName
        {
            get { return Path.Combine(General.DataFolder, "statistics.xml"); }
        }

        public static Statistics Statistics()
        {
            return Serializer.Read<Statistics>(FileName) ?? new Statistics();
        }

        public static void Save(Statistics statistics)
        {
            File.WriteAllText(FileName, Serializer.Serialize(statistics));
        }
    }
}
