/*
 * Contract that serializes an object to a byte array, either from the value alone or as a stated
 * DataExchangeDataType.
 */
namespace QuareVel.FlashDataManagement.Contracts.Services.ValueConverter {
    using DataExchangeManagement.Model;


    public interface IConvertPcToFlashDataValueService {
        byte[] GetByteArray(object value);

        byte[] GetByteArray(DataExchangeDataType targetDataType, object sourceValue);
    }
}
