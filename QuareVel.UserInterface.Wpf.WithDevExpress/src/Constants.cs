/*
 * Holds one fixed, read-only logger name string for this assembly.
 */
namespace QuareVel.UserInterface.Wpf.WithDevExpress;

internal class Constants
{
    public static readonly string LoggerName = "UserInterface.Wpf.WithDevExpress";
}
