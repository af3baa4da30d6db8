using QuareVel.Infrastructure.Annotations;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.RawData
{
    /// <summary>
    /// Describes a <see cref="ICreateInstrumentRawDataService"/> which is used to convert a <see cref="IFlashData"/> instance
    /// in a binary format which can be stored into a SENTIERO instrument.    
    /// </summary>
    internal interface ICreateInstrumentRawDataService
    {
        /// <summary>
        /// False when the container cannot be encoded; rawData should then not be used.
        /// </summary>
        bool TryCreateRawData([NotNull] IFlashData flashData, out byte[] rawData);
    }
}
