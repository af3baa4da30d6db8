/*
 * Implements the PC-to-flash converter interfaces of both kernels by delegating to
 * FlashDataValueCodec.Encode, choosing the data type from the value's runtime type when none is
 * given.
 */
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using KernelDataType = QuareVel.DataExchange.Model.DataExchangeDataType;

namespace QuareVel.FlashDataManagement.Services.ValueConverter;

/// <summary>
/// Writes PC values in their flash memory form, for both kernels.
/// </summary>
public class PcToFlashDataValueConverterService : IConvertPcToFlashDataValueService,
                                                  JALROVEX.Kernel.Contracts.Services.ValueConverter.IConvertPcToFlashDataValueService
{
    public byte[] GetByteArray(object value)
    {
        // Null is handled here because DataTypeOf throws for null; a value whose type has no flash
        // data type throws.
        return value == null ? new byte[0] : GetByteArray(FlashDataValueCodec.DataTypeOf(value), value);
    }

    public byte[] GetByteArray(DataExchangeDataType targetDataType, object sourceValue)
    {
        return FlashDataValueCodec.Encode(targetDataType, sourceValue);
    }

    public byte[] GetByteArray(KernelDataType targetDataType, object sourceValue)
    {
        return GetByteArray((DataExchangeDataType)targetDataType, sourceValue);
    }
}
