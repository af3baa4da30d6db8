/*
 * Turns the raw bytes of a stored test into a typed test-information object. The bytes are first
 * loaded as a flash-data container, and the container's first record identifier picks the test
 * type. The reader service then extracts objects of that type from the container, and the first
 * one is returned. Bytes that do not load as flash data, and identifiers without a case below,
 * both yield null.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Basd;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Etf;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Screen;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Match;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Maus;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Mire;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Ust;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using System;
using System.Linq;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement
{
    /// <summary>
    /// Deserializer for test detail data that is held in flash-data containers. It holds no state
    /// of its own beyond the two services it is given.
    /// </summary>
    internal class AsagTestDetailDeserializationService : IDeserializeTestDetailDataService
    {
        /// <summary>
        /// Parses the raw bytes into a container. It also serves as the test of whether the input
        /// is flash data at all.
        /// </summary>
        private readonly ILoadFlashDataService _flashDataLoadService;
        /// <summary>
        /// Reads typed records out of a container that has already been loaded.
        /// </summary>
        private readonly IFlashDataReaderService _flashDataReaderService;

        /// <summary>
        /// Both services are required. The null checks throw at construction, so Deserialize can
        /// use the fields without checking them again.
        /// </summary>
        public AsagTestDetailDeserializationService(ILoadFlashDataService flashDataLoadService,
                                                    IFlashDataReaderService flashDataReaderService)
        {
            // Fails fast, before any deserialization is attempted.
            _flashDataLoadService = flashDataLoadService ?? throw new ArgumentNullException(nameof(flashDataLoadService));
            _flashDataReaderService = flashDataReaderService ?? throw new ArgumentNullException(nameof(flashDataReaderService));
        }

        /// <summary>
        /// Returns null both for input that is not flash data and for an unknown record kind, so
        /// callers cannot tell these two cases apart from the result alone.
        /// </summary>
        public ITestInformation Deserialize(byte[] testRawData,
                                            int? testRawDataType,
                                            Guid? testRawDataSerializerConfigurationId)
        {
            // check if it is flash data
            var isFlashData = _flashDataLoadService.TryLoad(testRawData, false, out var flashData);
            // TryLoad reports success through its return value rather than by throwing, so invalid
            // bytes end here without an exception.
            if (!isFlashData)
            {
                // Input that is not flash data is not an error here; the caller simply receives no
                // test information.
                return null;
            }

            // get main data record id
            var recordIdentifier = (FlashDataRecordIdentifier)flashData.GetRecordIdentifiers().FirstOrDefault();

            // get data from flash data container
            switch (recordIdentifier)
            {
                    // Only the first record identifier in the container decides the test type, and
                    // any further identifiers are ignored. Each case asks the reader for all
                    // objects of one type and keeps only the first, so extra records of that type
                    // are dropped.
                    case FlashDataRecordIdentifier.QuickAbrRecord:
                        return _flashDataReaderService.Get<AbrQuickTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.AlgoAbrRecord:
                        return _flashDataReaderService.Get<AlgoAbrTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.AssrRecord:
                        return _flashDataReaderService.Get<AssrTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.BasdRecord:
                        return _flashDataReaderService.Get<BasdTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.MatchRecord:
                        return _flashDataReaderService.Get<MatchTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.DpoaeDiagnosticRecord:
                        return _flashDataReaderService.Get<DpoaeDiagnosticTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.DpoaeThresholdRecord:
                        return _flashDataReaderService.Get<DpoaeThresholdTestInformation>(flashData).FirstOrDefault();

                    // Only the non-perforated ETF identifier has a case. Any other ETF identifier
                    // falls through to the default.
                    case FlashDataRecordIdentifier.EtfNonPerforatedRecord:
                        return _flashDataReaderService.Get<EtfTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.MagicAudioRecord:
                        return _flashDataReaderService.Get<MagicAudioTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.MagicScreenRecord:
                        return _flashDataReaderService.Get<MagicScreenTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.MausRecord:
                        return _flashDataReaderService.Get<MausTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.MireRecord:
                        return _flashDataReaderService.Get<MireTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.PtaRecord:
                        return _flashDataReaderService.Get<PtaTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.ReflexRecord:
                        return _flashDataReaderService.Get<ReflexTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.SunRecord:
                        return _flashDataReaderService.Get<SunTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.TeoaeDiagnosticRecord:
                        return _flashDataReaderService.Get<TeoaeDiagnosticTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.TeoaeQuickRecord:
                        return _flashDataReaderService.Get<TeoaeQuickTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.TympRecord:
                        return _flashDataReaderService.Get<TympTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.UstRecord:
                        return _flashDataReaderService.Get<UstTestInformation>(flashData).FirstOrDefault();

                    // default
                    default:
                        // Covers every identifier not listed above, including any added to the
                        // enum later. Such records deserialize to null until a case is added.
                        return null;
            }
        }
    }
}
