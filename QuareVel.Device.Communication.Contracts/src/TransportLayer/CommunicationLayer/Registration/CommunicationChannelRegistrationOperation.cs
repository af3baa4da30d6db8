/*
 * Registration change kinds; Added is zero, so it is the default value.
 */
namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Registration
{
    public enum CommunicationChannelRegistrationOperation
    {
        Added = 0x00,
        Removed = 0x01,
    }
}
