/*
 * Holds one static read-only logger name string for this module.
 */
namespace QuareVel.ANNA.Modules.DeviceSynchronization.Model
{
    internal class Constants
    {
        public static readonly string LoggerName = "ANNA.DeviceSync";
    }
}
