/*
 * Maps each array data type to the data type of its elements, so callers can handle a repeated
 * column by its single-value type.
 */
using System;
using QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo;
using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataExchangeManagement.Services
{
    public class DataExchangeDataTypeInformationProviderService : IProvideDataExchangeDataTypeInformationService
    {
        /// <summary>
        /// Twelve array members are mapped, for example Int32Array to Int32 and DateTimeArray to
        /// DateTime. Any other value, including scalar types such as String, is returned unchanged,
        /// so the method can be applied to any type without a prior check.
        /// </summary>
        public DataExchangeDataType GetPrimitiveType(DataExchangeDataType dataExchangeDataType)
        {
            switch (dataExchangeDataType)
            {
                case DataExchangeDataType.Int8Array:
                    return DataExchangeDataType.Int8;

                case DataExchangeDataType.UInt8Array:
                    return DataExchangeDataType.UInt8;

                case DataExchangeDataType.Int16Array:
                    return DataExchangeDataType.Int16;

                case DataExchangeDataType.UInt16Array:
                    return DataExchangeDataType.UInt16;

                case DataExchangeDataType.Int32Array:
                    return DataExchangeDataType.Int32;

                case DataExchangeDataType.UInt32Array:
                    return DataExchangeDataType.UInt32;

                case DataExchangeDataType.Int64Array:
                    return DataExchangeDataType.Int64;

                case DataExchangeDataType.UInt64Array:
                    return DataExchangeDataType.UInt64;

                case DataExchangeDataType.FloatArray:
                    return DataExchangeDataType.Float;

                case DataExchangeDataType.DateArray:
                    return DataExchangeDataType.Date;

                case DataExchangeDataType.DateTimeArray:
                    return DataExchangeDataType.DateTime;

                case DataExchangeDataType.StringArray:
                    return DataExchangeDataType.String;

                // Because every mapped result is itself a scalar that lands here, calling the
                // method twice gives the same result as calling it once.
                default:
                    return dataExchangeDataType;
            }
        }
    }
}
