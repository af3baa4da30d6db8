/*
 * One queued host device change: whether a device came or went, and its ID.
 */
namespace QuareVel.Device.Communication.Serial.Model;

internal class SerialDeviceConnectionEventInfo
{
    #region Declarations

    public SerialDeviceConnectionEventType EventType { get; set; }
    public string? DeviceId { get; set; }

    #endregion
}
