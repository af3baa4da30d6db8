/*
 * Supplies the fixed string used as the screening reports' logger name.
 */
namespace QuareVel.ScreeningReports;

public static class Constants
{
    public static readonly string LoggerName = $"QuareVel.ScreeningReports";
}
