/*
 * Declares the reads from flash byte data into values. A value is returned as object, either by
 * DataExchangeDataType alone or also with a target Type; separate methods read fixed-width
 * integers, a Guid, a string or arrays.
 */
using System;
using QuareVel.DataExchange.Model;

namespace QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;

public interface IConvertFlashToPcDataValueService
{
    object GetValue(DataExchangeDataType flashDataType, byte[] flashDataValue);
    object GetValue(Type targetType, DataExchangeDataType flashDataType, byte[] flashDataValue);
    byte ToUInt8(byte[] binaryData, int offset);
    sbyte ToInt8(byte[] binaryData, int offSet);
    UInt16 ToUInt16(byte[] flashDataValue, int flashDataValueOffset);
    UInt32 ToUInt32(byte[] binaryData, int offset);
    /// <summary>
    /// Unlike the scalar readers, takes no offset and works on the whole buffer.
    /// </summary>
    sbyte[] ToInt8Array(byte[] binaryData);
    string ToString(byte[] binaryData, System.Text.Encoding encoding);
    byte[] ToUInt8Array(byte[] binaryData, int dimension);
    Guid ToGuid(byte[] binaryData, int offset);
}
