using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
using QuareVel.Infrastructure.Annotations;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Contracts.Services
{
    public interface IDeserializeDeviceRawDataService
    {
        /// <summary>
        /// Deserialize the given raw data into a data-exchange result set
        /// </summary>
        /// <param name="deviceRawData">The raw data.</param>
        /// <returns>Data-exchange result set.</returns>
        [NotNull]
        DataExchangeResultSet Deserialize([NotNull] byte[] deviceRawData);


        /// <summary>
        /// Decodes a single field's raw bytes by its unique field number; null means no value could
        /// be produced.
        /// </summary>
        [CanBeNull]
        T? Deserialize<T>(UniqueFieldNumbers ufn, [NotNull] byte[] fieldRawData) where T : struct;
    }
}
