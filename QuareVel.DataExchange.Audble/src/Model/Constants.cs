/*
 * Supplies the fixed logger name as a static readonly string.
 */
namespace QuareVel.DataExchange.Audble.Model
{
    internal class Constants
    {
        public Constants()
        {
        }

        public static readonly string LoggerName = "Audble";
    }
}
