/*
 * Declares how values become byte arrays, either from the value alone or for a given
 * DataExchangeDataType.
 */
using QuareVel.DataExchange.Model;

namespace QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;

public interface IConvertPcToFlashDataValueService
{
    byte[] GetByteArray(object value);
    byte[] GetByteArray(DataExchangeDataType targetDataType, object sourceValue);
}
