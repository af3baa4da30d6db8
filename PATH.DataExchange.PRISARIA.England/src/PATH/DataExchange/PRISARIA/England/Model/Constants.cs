/*
 * Holds the logger name the upload service passes to its log factory.
 */
namespace PATH.DataExchange.PRISARIA.England.Model
{
    internal class Constants
    {
        public static readonly string LoggerName = "S4H";
    }
}
