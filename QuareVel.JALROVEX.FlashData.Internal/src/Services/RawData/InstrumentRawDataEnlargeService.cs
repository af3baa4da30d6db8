/*
 * Implements the raw data enlargement contract. The constructor takes five creation and calendar
 * services, checks each for null and stores them in read-only fields. The enlargement call
 * consults none of the stored services, so its result depends only on the arguments it is given.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services.RawData
{
    using System;
    using JALROVEX.FlashData.Internal.Contracts.Services.FlashDataFields;
    using JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords;
    using JALROVEX.FlashData.Internal.Contracts.Services.RawData;
    using Infrastructure.Annotations;
    using QuareVel.Calendar.Contracts.Services;

    /// <summary>
    /// Holds the services needed to enlarge raw data, but EnlargeData returns its input unchanged
    /// and minimalSize has no effect.
    /// </summary>
    internal class InstrumentRawDataEnlargeService : IEnlargeInstrumentRawDataService
    {
        /// <summary>
        /// Assigned once in the constructor, in a different order from the parameter list; readonly
        /// means they cannot be replaced afterwards.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeService;
        private readonly ICreateInstrumentRawDataRecordService _instrumentRawDataRecordCreationService;
        private readonly ICreateInstrumentRawDataFieldService _instrumentRawDataFieldCreationService;
        private readonly ICreateFlashDataRecordService _flashDataRecordCreationService;
        private readonly ICreateFlashDataFieldService _flashDataFieldCreationService;



        /// <summary>
        /// Every dependency is required; a null one throws at construction even though EnlargeData
        /// uses none of them.
        /// </summary>
        public InstrumentRawDataEnlargeService([NotNull] ICreateFlashDataRecordService flashDataRecordCreationService,
                                               [NotNull] ICreateFlashDataFieldService flashDataFieldCreationService,
                                               [NotNull] ICreateInstrumentRawDataRecordService instrumentRawDataRecordCreationService,
                                               [NotNull] ICreateInstrumentRawDataFieldService instrumentRawDataFieldCreationService,
                                               [NotNull] IProvideDateTimeInformation dateTimeService)
        {
            // The checks run in parameter order, so when several arguments are null the exception
            // names the first one. For example, with both flashDataFieldCreationService and
            // dateTimeService null, it reports flashDataFieldCreationService.
            if (flashDataRecordCreationService == null)
            {
                throw new ArgumentNullException(nameof(flashDataRecordCreationService));
            }
            if (flashDataFieldCreationService == null)
            {
                throw new ArgumentNullException(nameof(flashDataFieldCreationService));
            }
            if (instrumentRawDataRecordCreationService == null)
            {
                throw new ArgumentNullException(nameof(instrumentRawDataRecordCreationService));
            }
            if (instrumentRawDataFieldCreationService == null)
            {
                throw new ArgumentNullException(nameof(instrumentRawDataFieldCreationService));
            }
            if (dateTimeService == null)
            {
                throw new ArgumentNullException(nameof(dateTimeService));
            }

            // Fields are assigned only after all five checks pass.
            this._flashDataRecordCreationService = flashDataRecordCreationService;
            this._flashDataFieldCreationService = flashDataFieldCreationService;
            this._instrumentRawDataRecordCreationService = instrumentRawDataRecordCreationService;
            this._instrumentRawDataFieldCreationService = instrumentRawDataFieldCreationService;
            this._dateTimeService = dateTimeService;
        }

        /// <summary>
        /// minimalSize is not validated, so zero or negative values are accepted without error.
        /// </summary>
        public byte[] EnlargeData(byte[] inputData, int minimalSize)
        {
            // The same array reference comes back, not a copy: a null input returns null, and
            // writing to the result changes the caller's array, e.g. result[0] = 1 also sets
            // inputData[0].
            return inputData;
        }
    }
}
