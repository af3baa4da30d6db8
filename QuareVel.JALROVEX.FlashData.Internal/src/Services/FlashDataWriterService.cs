/*
 * Adds records to a flash data container in their given order. Both arguments must be non-null,
 * the sequence is enumerated once into an array, and an empty sequence returns without touching
 * the container.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JALROVEX.FlashData.Internal.Contracts.Model;
    using JALROVEX.FlashData.Internal.Contracts.Services;

    internal class FlashDataWriterService : IFlashDataWriterService
    {
        public void Write<T>(IFlashData flashData, IEnumerable<T> flashDataRecords) where T : IFlashDataRecord
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }
            if (flashDataRecords == null)
            {
                throw new ArgumentNullException(nameof(flashDataRecords));
            }

            // Materialising once avoids enumerating a lazy sequence twice, first for the emptiness
            // check and then for the loop.
            var enumerable = flashDataRecords as T[] ?? flashDataRecords.ToArray();
            if (!enumerable.Any())
            {
                return;
            }

            foreach (var flashDataRecord in enumerable)
            {
                flashData.Add(flashDataRecord);
            }
        }
    }
}
