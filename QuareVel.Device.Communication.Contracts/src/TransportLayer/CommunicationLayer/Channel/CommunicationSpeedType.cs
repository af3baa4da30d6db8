/*
 * Channel speeds whose numeric value equals the rate in bits per second, so casting gives the rate
 * directly, for example Bps9600 to 9600. Unknown is zero and is the default.
 */
namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    public enum CommunicationSpeedType
    {
        Unknown = 0x00,
        Bps2400 = 2400,
        Bps9600 = 9600,
        Bps33600 = 33600,
        Bps56400 = 56400,
        Bps115200 = 115200,
        Bps460800 = 460800,
        Bps1000000 = 1000000,
        Bps2000000 = 2000000,
        Bps3000000 = 3000000,
    }
}
