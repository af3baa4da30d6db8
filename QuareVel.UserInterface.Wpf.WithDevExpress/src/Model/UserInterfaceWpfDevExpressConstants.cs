/*
 * Holds a fixed logger name string for this assembly's internal use.
 */
namespace QuareVel.UserInterface.Wpf.WithDevExpress.Model
{
    internal static class UserInterfaceWpfDevExpressConstants
    {
        public static readonly string LoggerName = "UI-Wpf-DevEx";
    }
}
