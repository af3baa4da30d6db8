using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Infrastructure.Annotations;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Contracts.Services
{
    /// <summary>
    /// Service used to transform the data into the raw data format they are stored in the flash data of the instrument.
    /// </summary>
    public interface ISerializeDeviceRawDataService
    {
        byte[] Serialize(DataExchangeResultSet dataExchangeResultSet);


        /// <summary>
        /// Always returns bytes for the field, even when the value is null.
        /// </summary>
        [NotNull]
        byte[] Serialize<T>(UniqueFieldNumbers ufn, [CanBeNull] T? value) where T : struct;


        /// <summary>
        /// Encodes a bare value without field framing; may return null, presumably for a null
        /// value.
        /// </summary>
        [CanBeNull]
        byte[] Serialize<T>(T? value) where T : struct;
    }
}
