/*
 * Holds the logger name that the WMI device-listing base passes to its log factory.
 */
namespace QuareVel.Device.Communication.Model;

internal static class DeviceCommunicationConstants
{
    public static readonly string LoggerName = "DeviceCommunication";
}
