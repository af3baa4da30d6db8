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
    /// Turns a stored device record into the matching test-information object, choosing the type
    /// from the first record identifier found in the flash data container.
    /// </summary>
    internal class AsagTestDetailDeserializationService : IDeserializeTestDetailDataService
    {
        private readonly ILoadFlashDataService _flashDataLoadService;
        private readonly IFlashDataReaderService _flashDataReaderService;

        public AsagTestDetailDeserializationService(ILoadFlashDataService flashDataLoadService,
                                                    IFlashDataReaderService flashDataReaderService)
        {
            _flashDataLoadService = flashDataLoadService ?? throw new ArgumentNullException(nameof(flashDataLoadService));
            _flashDataReaderService = flashDataReaderService ?? throw new ArgumentNullException(nameof(flashDataReaderService));
        }

        /// <summary>
        /// The type and serializer configuration arguments are not read here; the record identifier
        /// inside the data alone decides the result type.
        /// </summary>
        public ITestInformation Deserialize(byte[] testRawData,
                                            int? testRawDataType,
                                            Guid? testRawDataSerializerConfigurationId)
        {
            // check if it is flash data
            var isFlashData = _flashDataLoadService.TryLoad(testRawData, false, out var flashData);
            // Input that does not load as flash data yields null rather than an exception, so
            // callers must handle a null result.
            if (!isFlashData)
            {
                // The load is called with false as its second argument; only the success flag and
                // loaded container are used.
                return null;
            }

            // get main data record id
            var recordIdentifier = (FlashDataRecordIdentifier)flashData.GetRecordIdentifiers().FirstOrDefault();

            // get data from flash data container
            switch (recordIdentifier)
            {
                    // Only the first identifier decides the type, so a container listing several
                    // records is read as the kind of its first one. With no identifiers,
                    // FirstOrDefault gives 0, which reaches the default branch unless 0 is a
                    // listed identifier.
                    case FlashDataRecordIdentifier.AbrQuick:
                    case FlashDataRecordIdentifier.AbrQuick_2:
                    case FlashDataRecordIdentifier.AbrQuick_7:
                    case FlashDataRecordIdentifier.AbrQuick_Pro:
                        // Each branch returns only the first item the reader yields, and null if
                        // it yields none; further items of the same type are dropped.
                        return _flashDataReaderService.Get<AbrQuickTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.AlgoAbr:
                        return _flashDataReaderService.Get<AlgoAbrTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Assr:
                    case FlashDataRecordIdentifier.Assr_Pro:
                        return _flashDataReaderService.Get<AssrTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Basd:
                        return _flashDataReaderService.Get<BasdTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Match:
                        return _flashDataReaderService.Get<MatchTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.DpoaeDiagnostic:
                    case FlashDataRecordIdentifier.DpoaeDiagnostic_7:
                    case FlashDataRecordIdentifier.DpoaeDiagnostic_Pro:
                        return _flashDataReaderService.Get<DpoaeDiagnosticTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.DpoaeThreshold:
                        return _flashDataReaderService.Get<DpoaeThresholdTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Etf:
                    case FlashDataRecordIdentifier.Etf_7:
                        return _flashDataReaderService.Get<EtfTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Magic_Audio:
                        return _flashDataReaderService.Get<MagicAudioTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Magic_Screen:
                        return _flashDataReaderService.Get<MagicScreenTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Maus:
                        return _flashDataReaderService.Get<MausTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Mire:
                        return _flashDataReaderService.Get<MireTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Pta:
                        return _flashDataReaderService.Get<PtaTestInformation>(flashData).FirstOrDefault();

                    // All four reflex modes share one information type, so the mode is not visible
                    // from the returned type alone.
                    case FlashDataRecordIdentifier.Reflex_Ascending:
                    case FlashDataRecordIdentifier.Reflex_Descending:
                    case FlashDataRecordIdentifier.Reflex_Spontaneous:
                    case FlashDataRecordIdentifier.Reflex_Threshold:
                        return _flashDataReaderService.Get<ReflexTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Sun:
                        return _flashDataReaderService.Get<SunTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.TeoaeDiagnostic:
                    case FlashDataRecordIdentifier.TeoaeDiagnostic_7:
                    case FlashDataRecordIdentifier.TeoaeDiagnostic_Pro:
                        return _flashDataReaderService.Get<TeoaeDiagnosticTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.TeoaeQuick:
                    case FlashDataRecordIdentifier.TeoaeQuick_2:
                    case FlashDataRecordIdentifier.TeoaeQuick_Pro:
                        return _flashDataReaderService.Get<TeoaeQuickTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Tymp:
                    case FlashDataRecordIdentifier.Tymp_2:
                        return _flashDataReaderService.Get<TympTestInformation>(flashData).FirstOrDefault();

                    case FlashDataRecordIdentifier.Ust:
                    case FlashDataRecordIdentifier.Ust_Os:
                    case FlashDataRecordIdentifier.Ust_Sq:
                        return _flashDataReaderService.Get<UstTestInformation>(flashData).FirstOrDefault();

                    // default
                    default:
                        // Unrecognised identifiers return null, the same as non-flash input, so a
                        // new device record kind needs its own case here before it can be read.
                        return null;
            }
        }
    }
}
