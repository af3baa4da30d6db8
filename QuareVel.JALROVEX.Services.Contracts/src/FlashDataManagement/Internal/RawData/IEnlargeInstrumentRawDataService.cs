/*
 * Contract that enlarges a byte array to a given minimal size.
 */
namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;

public interface IEnlargeInstrumentRawDataService
{
    byte[] EnlargeData(byte[] inputData, int minimalSize);
}
