/*
 * Defines one shared, read-only logger name for this assembly's internal code.
 */
namespace QuareVel.JALROVEX.Services.Model
{
    internal static class Constants
    {
        public static readonly string LoggerName = "ASAG.Service";
    }
}
