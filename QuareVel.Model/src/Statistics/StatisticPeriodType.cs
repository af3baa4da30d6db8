/*
 * Selects the period that statistics cover, either a fixed recent range, this year or a custom
 * range.
 */
namespace QuareVel.Statistics;

public enum StatisticPeriodType
{
  Last7Days = 0,
  Last30Days = 1,
  ThisYear = 3,
  Custom = 4,
}
