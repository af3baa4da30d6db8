/*
 * Holds the user statistics period, which starts as StatisticPeriodType.Last30Days.
 */
namespace QuareVel.Statistics
{
    public class UserStatisticConfiguration
    {
        public StatisticPeriodType Period { get; set; }

        public UserStatisticConfiguration()
        {
            this.Period = StatisticPeriodType.Last30Days;
        }
    }
}
