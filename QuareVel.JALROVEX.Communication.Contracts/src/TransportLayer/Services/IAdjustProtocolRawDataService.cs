/*
 * Returns the received bytes with invalid protocol data at their start removed.
 */
namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services;

public interface IAdjustProtocolRawDataService
{
    byte[] SkipLeadingInvalidProtocolData(byte[] receivedData);
}
