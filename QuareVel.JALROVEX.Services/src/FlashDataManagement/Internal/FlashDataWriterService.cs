/*
 * Appends records to a flash data object in their given order, skipping null entries; both
 * arguments must be non-null, and an empty sequence changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal
{
    internal class FlashDataWriterService : IFlashDataWriterService
    {
        #region Methods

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

            // The sequence is enumerated only once: an array is used as it is, anything else is
            // first copied into an array.
            T[] dataRecords = flashDataRecords as T[] ?? flashDataRecords.ToArray();
            if (!dataRecords.Any())
            {
                return;
            }

            foreach (T flashDataRecord in dataRecords)
            {
                if (flashDataRecord == null)
                {
                    continue;
                }

                flashData.Add(flashDataRecord);
            }
        }

        #endregion
    }
}
