/*
 * Defines the fixed logger name string for the statistics module.
 */
namespace QuareVel.ANNA.Modules.Statistic.Models {
    internal class Constants {

        public static readonly string LoggerName = "ANNA.Statistics";

    }
}
