/*
 * Holds the logger name that Oz7 services pass to the log factory.
 */
namespace QuareVel.DataExchange.Oz7.Model;

internal class Constants
{
  public static readonly string LoggerName = "Oz7";
}
