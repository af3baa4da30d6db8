/*
 * Try-pattern contract that turns a whole IFlashData object into raw bytes.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;

public interface ICreateInstrumentRawDataService
{
    bool TryCreateRawData(IFlashData flashData, out byte[] rawData);
}
