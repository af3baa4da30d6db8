/*
 * Contract with two try-pattern builders of raw field bytes: one from a flash data record plus its
 * field type information, and one from a field number, data type and value.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.DataExchange.Model.Entity;
using QuareVel.DataExchange.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;

public interface ICreateInstrumentRawDataFieldService
{
    bool TryCreate(IFlashDataRecord flashDataRecord, EntityFieldTypeInformation entityTypeInformation, out byte[] rawData);
    bool TryCreate(ushort uniqueFieldNumber, DataExchangeDataType dataType, object value, out byte[] rawData);
}
