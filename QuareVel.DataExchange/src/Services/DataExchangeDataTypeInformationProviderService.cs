/*
 * Maps twelve array data types to the scalar type of their elements and hands every other type
 * back unchanged. The service keeps no state, so its calls need no set order.
 */
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.Model;

namespace QuareVel.DataExchange.Services
{
    /// <summary>
    /// Serves callers through IProvideDataExchangeDataTypeInformationService. It has no fields, so
    /// one instance can answer any number of calls.
    /// </summary>
    class DataExchangeDataTypeInformationProviderService: IProvideDataExchangeDataTypeInformationService
    {
        /// <summary>
        /// Maps an array data type to its element type, e.g. UInt8Array to UInt8; any other type is
        /// returned unchanged.
        /// </summary>
        public DataExchangeDataType GetPrimitiveType(DataExchangeDataType dataExchangeDataType)
        {
            // The discard arm returns the input itself. FloatArray gives Float, while Float, or
            // any array type not listed here, comes back as it was passed in.
            return dataExchangeDataType switch
            {
                DataExchangeDataType.StringArray => DataExchangeDataType.String,
                DataExchangeDataType.Int8Array => DataExchangeDataType.Int8,
                DataExchangeDataType.UInt8Array => DataExchangeDataType.UInt8,
                DataExchangeDataType.Int16Array => DataExchangeDataType.Int16,
                DataExchangeDataType.UInt16Array => DataExchangeDataType.UInt16,
                DataExchangeDataType.Int32Array => DataExchangeDataType.Int32,
                DataExchangeDataType.UInt32Array => DataExchangeDataType.UInt32,
                DataExchangeDataType.Int64Array => DataExchangeDataType.Int64,
                DataExchangeDataType.UInt64Array => DataExchangeDataType.UInt64,
                DataExchangeDataType.FloatArray => DataExchangeDataType.Float,
                DataExchangeDataType.DateArray => DataExchangeDataType.Date,
                DataExchangeDataType.DateTimeArray => DataExchangeDataType.DateTime,
                _ => dataExchangeDataType,
            };
        }
    }
}
