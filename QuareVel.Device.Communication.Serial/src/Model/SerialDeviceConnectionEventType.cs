/*
 * Kinds of host device change that the discovery service queues for its consumer.
 */
namespace QuareVel.Device.Communication.Serial.Model;

internal enum SerialDeviceConnectionEventType
{
    DeviceConnected,
    DeviceDisconnected
}
