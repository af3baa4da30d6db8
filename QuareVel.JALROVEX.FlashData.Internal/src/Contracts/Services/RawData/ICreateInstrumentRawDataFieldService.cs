using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.RawData
{
    /// <summary>
    /// Provides methods to create raw data from a data-exchange record and its fields.
    /// </summary>
    internal interface ICreateInstrumentRawDataFieldService
    {
        /// <summary>
        /// Encodes one field of a record, described by its type information; false means no bytes
        /// were produced.
        /// </summary>
        bool TryCreate([NotNull] IFlashDataRecord flashDataRecord, [NotNull] EntityFieldTypeInformation entityTypeInformation, out byte[] rawData);
        /// <summary>
        /// Encodes a free value by field number and exchange type; the value may be null.
        /// </summary>
        bool TryCreate(ushort uniqueFieldNumber, DataExchangeDataType dataType, [CanBeNull] object value, out byte[] rawData);
    }
}
