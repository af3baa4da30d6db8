/*
 * Exposes one static read-only logger name shared across this module.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model;

internal class Constants
{
    public static readonly string LoggerName = "SOLRONOR";
}
