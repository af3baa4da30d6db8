/*
 * Discovery change kinds; Empty is zero and therefore the default value.
 */
namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery
{
    public enum CommunicationChannelDiscoveryOperation
    {
        Empty = 0x00,
        Added = 0x01,
        Removed = 0x02,
    }
}
