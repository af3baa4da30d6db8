/*
 * Declares storing raw EPROM bytes and returning whether the store succeeded.
 */
namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    public interface IStoreCommunicationChannelEpromService
    {
        bool Store(byte[] epromRawData);
    }
}
