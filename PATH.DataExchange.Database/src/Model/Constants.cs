/*
 * Defines one shared read-only string, a logger name, for this namespace.
 */
namespace PATH.DataExchange.Database.Model;
public static class Constants
{
    public static readonly string LoggerName = "DataExchange.Database";
}
