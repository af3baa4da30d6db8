using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.Model;

namespace QuareVel.DataExchange.Services
{
    class DataExchangeDataTypeInformationProviderService: IProvideDataExchangeDataTypeInformationService
    {
        /// <summary>
        /// Maps a nullable or array data type to its element type, e.g. Int32Nullable to Int32 and
        /// ByteArray to Byte; any other type is returned unchanged.
        /// </summary>
        public DataExchangeDataType GetPrimitiveType(DataExchangeDataType dataExchangeDataType)
        {
            return dataExchangeDataType switch
            {
                DataExchangeDataType.BooleanNullable => DataExchangeDataType.Boolean,
                DataExchangeDataType.Int16Nullable => DataExchangeDataType.Int16,
                DataExchangeDataType.Int32Nullable => DataExchangeDataType.Int32,
                DataExchangeDataType.Int64Nullable => DataExchangeDataType.Int64,
                DataExchangeDataType.DoubleNullable => DataExchangeDataType.Double,
                DataExchangeDataType.DecimalNullable => DataExchangeDataType.Decimal,
                DataExchangeDataType.GuidNullable => DataExchangeDataType.Guid,
                DataExchangeDataType.SByteNullable => DataExchangeDataType.SByte,
                DataExchangeDataType.ByteArray => DataExchangeDataType.Byte,
                DataExchangeDataType.UInt64Nullable => DataExchangeDataType.UInt64,
                DataExchangeDataType.LongNullable => DataExchangeDataType.Long,
                _ => dataExchangeDataType,
            };
        }
    }
}
