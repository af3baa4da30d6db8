/*
 * Logger name under which the AdoNetCore services create their loggers.
 */
namespace QuareVel.AdoNetCore.Model;

internal static class AdoNetCoreConstants
{
    public static readonly string LoggerName = "AdoNetCore";
}
