/*
 * Implements the flash-to-PC converter interfaces of both kernels by delegating to
 * FlashDataValueCodec. The GetValue overloads decode bytes by data type and, where a target type
 * is given, adapt the result with ChangeType; the ToXxx helpers cut a fixed slice at an offset and
 * decode it.
 */
using System;
using System.Linq;
using System.Text;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Kernel.Contracts.Model;
using KernelDataType = QuareVel.DataExchange.Model.DataExchangeDataType;

namespace QuareVel.FlashDataManagement.Services.ValueConverter;

/// <summary>
/// Reads flash memory values into PC values, for both kernels; a value that can't be read throws
/// <see cref="DataConverterException"/>.
/// </summary>
public class FlashToPcDataValueConverterService : IConvertFlashToPcDataValueService,
                                                  JALROVEX.Kernel.Contracts.Services.ValueConverter.IConvertFlashToPcDataValueService
{
    public object GetValue(DataExchangeDataType flashDataType, byte[] flashDataValue)
    {
        return FlashDataValueCodec.Decode(flashDataType, flashDataValue);
    }

    public object GetValue(Type targetType, DataExchangeDataType flashDataType, byte[] flashDataValue)
    {
        // Decodes first, then converts, so a null from Decode stays null whatever the target type.
        return FlashDataValueCodec.ChangeType(GetValue(flashDataType, flashDataValue), targetType);
    }

    public object GetValue(KernelDataType flashDataType, byte[] flashDataValue)
    {
        // The cast maps kernel enum members by number, so both enums must give each data type the
        // same value.
        return GetValue((DataExchangeDataType)flashDataType, flashDataValue);
    }

    public object GetValue(Type targetType, KernelDataType flashDataType, byte[] flashDataValue)
    {
        return GetValue(targetType, (DataExchangeDataType)flashDataType, flashDataValue);
    }

    public byte ToUInt8(byte[] binaryData, int offset)
    {
        return FlashDataValueCodec.Slice(binaryData, offset, 1)[0];
    }

    public sbyte ToInt8(byte[] binaryData, int offSet)
    {
        // Reinterprets the byte, so 0xFF gives -1.
        return unchecked((sbyte)ToUInt8(binaryData, offSet));
    }

    public ushort ToUInt16(byte[] flashDataValue, int flashDataValueOffset)
    {
        // Slice checks that two bytes exist at the offset before they are decoded little-endian.
        return (ushort)GetValue(DataExchangeDataType.UInt16, FlashDataValueCodec.Slice(flashDataValue, flashDataValueOffset, 2));
    }

    public uint ToUInt32(byte[] binaryData, int offset)
    {
        return (uint)GetValue(DataExchangeDataType.UInt32, FlashDataValueCodec.Slice(binaryData, offset, 4));
    }

    public Guid ToGuid(byte[] binaryData, int offset)
    {
        return new Guid(FlashDataValueCodec.Slice(binaryData, offset, 16));
    }

    public sbyte[] ToInt8Array(byte[] binaryData)
    {
        return (sbyte[])GetValue(DataExchangeDataType.Int8Array, binaryData);
    }

    public byte[] ToUInt8Array(byte[] binaryData, int dimension)
    {
        // Returns a copy of the first dimension bytes; fewer bytes throw.
        return FlashDataValueCodec.Slice(binaryData, 0, dimension);
    }

    public string ToString(byte[] binaryData, Encoding encoding)
    {
        // Null data gives an empty string and a null encoding falls back to UTF-8; the text ends
        // at the first NUL.
        var data = binaryData ?? Array.Empty<byte>();
        var end = Array.IndexOf(data, (byte)0);
        return (encoding ?? Encoding.UTF8).GetString(data.Take(end < 0 ? data.Length : end).ToArray());
    }
}
