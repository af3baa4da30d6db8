/*
 * Holds the logger name, "WindowsRegistry", used when creating this library's logger.
 */
namespace QuareVel.WindowsRegistry.Model;

internal static class Constants
{
    public static readonly string LoggerName = nameof(WindowsRegistry);
}
