/*
 * Statistics data whose System.Languages starts as an empty string.
 */
namespace TELRINEX.Common.Statistic
{
    public class Statistics
    {
        public StatisticsSystem System = new StatisticsSystem();
    }

    public class StatisticsSystem
    {
        public string Languages = "";
    }
}
