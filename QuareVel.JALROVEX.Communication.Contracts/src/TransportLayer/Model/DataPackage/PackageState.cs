/*
 * Package handshake states; the first four are 0 to 3, DeviceProcessingHeartBeat is pinned to 4,
 * and CommunicationKilled is UInt16.MaxValue / 3, which is 21845.
 */
namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage
{
    public enum PackageState
    {
        PackageRequested,
        PackageAcknowledged,
        PackageNotAcknowledged,
        CommunicationAborted,
        DeviceProcessingHeartBeat = 4,
        CommunicationKilled = UInt16.MaxValue / 3
    }
}
