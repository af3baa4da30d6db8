/*
 * Declares a loader that returns a success flag along with the raw EPROM bytes.
 */
namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    public interface ILoadCommunicationChannelEpromService
    {
        (bool, byte[]) Load();
    }
}
