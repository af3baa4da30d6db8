/*
 * Serialises a whole flash data set into one byte array. Records are sorted by identifier, each is
 * turned into bytes by the record creation service, and the results are concatenated. The method
 * returns false when any record fails or the total exceeds the size limit, but in both cases
 * rawData still holds the bytes of the records that succeeded.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services.RawData
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JALROVEX.FlashData.Internal.Contracts.Model;
    using JALROVEX.FlashData.Internal.Contracts.Services.RawData;
    using Extensions;
    using Infrastructure.Logging.Contracts.Services;
    using Infrastructure.Logging.Model;
    using Infrastructure.Logging.Services;

    internal class InstrumentRawDataCreationService : ICreateInstrumentRawDataService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
        private readonly ICreateInstrumentRawDataRecordService _instrumentRawDataRecordCreationService;
        /// <summary>
        /// 0x200000 bytes, which is 2,097,152 bytes.
        /// </summary>
        private const ulong MaxFlashSizeInBytes = 0x200000;


        public InstrumentRawDataCreationService(ICreateInstrumentRawDataRecordService instrumentRawDataRecordCreationService)
        {
            if (instrumentRawDataRecordCreationService == null)
            {
                throw new ArgumentNullException(nameof(instrumentRawDataRecordCreationService));
            }

            this._instrumentRawDataRecordCreationService = instrumentRawDataRecordCreationService;
        }

        public bool TryCreateRawData(IFlashData flashData, out byte[] rawData)
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            // An empty set counts as success and yields an empty array, not a failure.
            if (!flashData.FlashDataRecords.Any())
            {
                rawData = new byte[] { };
                return true;
            }

            // The ordering is defined by the flash record identifier
            var orderedFlashDataRecords = flashData.FlashDataRecords.OrderBy(fdr => fdr.RecordIdentifier).ToList();

            var binaryFlashData = new List<byte>();
            var anyFailureReading = false;
            foreach (var flashDataRecord in orderedFlashDataRecords)
            {
                // A failing record is logged and left out, and the loop continues so every other
                // record is still serialised.
                if (this._instrumentRawDataRecordCreationService.TryCreate(flashDataRecord, out var flashRecordRawValue, true))
                {
                    binaryFlashData.AddRange(flashRecordRawValue);
                    continue;
                }

                Logger.Error("Failure while creating raw data for record with identifier \"" + flashDataRecord.RecordIdentifier.ToHex() + "\".");
                anyFailureReading = true;
            }

            rawData = binaryFlashData.ToArray();

            if (anyFailureReading)
            {
                return false;
            }

            // The limit is checked after concatenation, so an oversized result is still handed
            // back through rawData.
            if ((ulong)rawData.Length > MaxFlashSizeInBytes)
            {
                return false;
            }

            return true;
        }
    }
}
