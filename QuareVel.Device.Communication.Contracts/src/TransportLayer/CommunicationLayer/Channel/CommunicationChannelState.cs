/*
 * Channel open state; Closed is zero, so an unset value reads as Closed.
 */
namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    public enum CommunicationChannelState
    {
        Unknown = -1,
        Closed = 0,
        Open = 1,
    }
}
