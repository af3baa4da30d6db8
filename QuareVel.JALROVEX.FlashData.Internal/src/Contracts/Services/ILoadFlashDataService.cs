/*
 * Contract that tries to load flash data from raw bytes and reports success through its return
 * value.
 */
using QuareVel.Infrastructure.Annotations;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services
{
    internal interface ILoadFlashDataService
    {
        bool TryLoad(byte[] rawData, bool includeObsoleteData, [NotNull] out IFlashData flashData);
    }
}
