/*
 * Try-pattern contract that turns one flash data record into raw bytes; isValidRecordState
 * defaults to true.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;

public interface ICreateInstrumentRawDataRecordService
{
    bool TryCreate(IFlashDataRecord flashDataRecord, out byte[] rawData, bool isValidRecordState = true);
}
