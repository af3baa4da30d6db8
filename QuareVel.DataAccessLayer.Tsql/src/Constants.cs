/*
 * Holds the logger name both user-loading services pass to their log factory.
 */
namespace QuareVel.DataAccessLayer.Tsql
{
    internal class Constants
    {
        public static readonly string LoggerName = "DataAccessLayer.TSQL";
    }
}
