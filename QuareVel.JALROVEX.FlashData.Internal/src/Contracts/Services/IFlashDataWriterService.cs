/*
 * Contract for writing a sequence of records, of any type implementing IFlashDataRecord, into a
 * flash data container.
 */
using System.Collections.Generic;
using QuareVel.Infrastructure.Annotations;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services
{
    internal interface IFlashDataWriterService
    {
        void Write<T>([NotNull] IFlashData flashData, [NotNull] IEnumerable<T> flashDataRecords)
            where T : IFlashDataRecord;
    }
}
