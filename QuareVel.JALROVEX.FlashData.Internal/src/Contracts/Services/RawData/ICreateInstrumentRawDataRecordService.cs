using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.RawData
{
    /// <summary>
    /// Describes a service used to translate a <see cref="IFlashDataRecord"/> into binary format.
    /// </summary>
    internal interface ICreateInstrumentRawDataRecordService
    {
        /// <summary>
        /// validObsoletionState defaults to true, marking the written record as not obsolete.
        /// </summary>
        bool TryCreate([NotNull] IFlashDataRecord flashDataRecord, out byte[] rawData, bool validObsoletionState = true);
    }
}
