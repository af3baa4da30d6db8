/*
 * Holds the logger name the update service creates its logger under.
 */
namespace QuareVel.ANNA.DataLayer.Tsql.Model
{
    internal class Constants
    {
        public static readonly string LoggerName = "Anna.TSQL";
    }
}
