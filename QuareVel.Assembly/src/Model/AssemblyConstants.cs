/*
 * Holds the name under which AssemblyLoadingService creates its logger.
 */
namespace QuareVel.Assembly.Model;

internal static class AssemblyConstants
{
  public static readonly string LoggerName = "Assembly";
}
