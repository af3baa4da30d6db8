/*
 * Holds the fixed logger name as a static read-only value.
 */
namespace QuareVel.Algo3i.Model;

internal class Constants
{
    public static readonly string LoggerName = "A3i";
}
