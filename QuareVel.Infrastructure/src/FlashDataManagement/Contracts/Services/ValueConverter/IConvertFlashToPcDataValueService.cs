/*
 * Contract that turns raw byte arrays into .NET values. It reads integers and Guids at a byte
 * offset and strings under a given Encoding. It can also decode a whole value chosen by a
 * DataExchangeDataType, either as is or converted to a target Type.
 */
namespace QuareVel.FlashDataManagement.Contracts.Services.ValueConverter {
    using System;
    using System.Text;
    using Infrastructure.Annotations;
    using DataExchangeManagement.Model;

    public interface IConvertFlashToPcDataValueService {
        byte[] ToUInt8Array(byte[] binaryData, int dimension);
        string ToString(byte[] binaryData, Encoding encoding);
        Guid ToGuid(byte[] binaryData, int offset);

        /// <summary>
        /// The result is typed object, so callers must cast or unbox it to the type that
        /// flashDataType implies.
        /// </summary>
        object GetValue(DataExchangeDataType flashDataType, byte[] flashDataValue);

        object GetValue([NotNull] Type targetType, DataExchangeDataType flashDataType, [CanBeNull] byte[] flashDataValue);

        byte ToUInt8(byte[] binaryData, int offset);

        ushort ToUInt16(byte[] flashDataValue, int flashDataValueOffset);

        uint ToUInt32(byte[] binaryData, int offset);

        sbyte[] ToInt8Array(byte[] binaryData);
    }
}
