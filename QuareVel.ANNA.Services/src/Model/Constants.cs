/*
 * Holds the fixed logger name string for this module.
 */
namespace QuareVel.ANNA.Services.Model;

internal class Constants
{
    public static readonly string LoggerName = "ANNA.Services";
}
