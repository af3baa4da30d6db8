/*
 * Translates between audiology test detail records read from device flash and the application's
 * audiology test model. Reading builds one test per record: ids, ear, result, timing and raw bytes
 * go through the injected converters, the name comes from the name service or, for algo ABR
 * records, from the screening level and method, and the user name and instrument id are looked up
 * afterwards. Writing returns only raw bytes, concatenated from tests marked with the flash-data
 * serializer. The raw data type 100 and serializer id set when reading are exactly what the
 * writing side checks, so bytes read here can be written back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.Extensions;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.AudiologyTestManagement;
using AudiologyTestInformation = QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation;
using DeviceEarCode = QuareVel.JALROVEX.Model.AudiologyTestInformation.DeviceEarCode;
using AlgoScreeningMethod = QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr.AlgoScreeningMethod;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.AudiologyTest
{
    internal class AudiologyTestInformationConverterService : IConvertTestDetailService
    {
        private readonly IConvertTestTypeService _testTypeConverterService;
        private readonly IConvertTestObjectService _testObjectConverterService;
        private readonly IConvertAsagTestResultService _asagTestResultConverterService;
        private readonly IConvertTestTypeSignatureService _testTypeSignatureConverterService;
        private readonly IProvideDetailTestNameService _detailTestNameService;
        private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService;
        private readonly ILoadInstrumentListService _loadInstrumentService;
        /// <summary>
        /// The user-name dictionary is fetched once, on first use, so a batch with no user ids
        /// never loads it.
        /// </summary>
        private readonly Lazy<IDictionary<Guid, string>> _lazyUserNamesDictionary;

        public AudiologyTestInformationConverterService(IConvertTestTypeService testTypeConverterService,
                                                        IConvertTestTypeSignatureService testTypeSignatureConverterService,
                                                        IConvertTestObjectService testObjectConverterService,
                                                        IConvertAsagTestResultService asagTestResultConverterService,
                                                        IProvideDetailTestNameService detailTestNameService,
                                                        IProvideUserNamesService loadUserNamesService,
                                                        ILoadInstrumentListService loadInstrumentService,
                                                        IProvideStringPrefixFactoryService stringPrefixFactoryService)
        {
            _testTypeConverterService = testTypeConverterService ?? throw new ArgumentNullException(nameof(testTypeConverterService));
            _testTypeSignatureConverterService = testTypeSignatureConverterService ?? throw new ArgumentNullException(nameof(testTypeSignatureConverterService));
            _testObjectConverterService = testObjectConverterService ?? throw new ArgumentNullException(nameof(testObjectConverterService));
            _asagTestResultConverterService = asagTestResultConverterService ?? throw new ArgumentNullException(nameof(asagTestResultConverterService));
            _detailTestNameService = detailTestNameService ?? throw new ArgumentNullException(nameof(detailTestNameService));
            // The service is used only through the lazy's delegate, so it is checked here to fail
            // at construction with its parameter name.
            _ = loadUserNamesService ?? throw new ArgumentNullException(nameof(loadUserNamesService));
            _loadInstrumentService = loadInstrumentService ?? throw new ArgumentNullException(nameof(loadInstrumentService));
            _stringPrefixFactoryService = stringPrefixFactoryService ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));
            _lazyUserNamesDictionary = new Lazy<IDictionary<Guid, string>>(loadUserNamesService.Get);
        }

        public IEnumerable<AudiologyTestInformation> Convert(IEnumerable<TestDetailFlashRecord> deviceTests)
        {
            if (deviceTests is null)
            {
                throw new ArgumentNullException(nameof(deviceTests));
            }

            // ConcurrentBag is an unordered collection, so callers should not rely on the result
            // following the input order. A null record throws and stops the whole conversion.
            var bag = new ConcurrentBag<AudiologyTestInformation>();
            foreach (var test in deviceTests)
            {
                bag.Add(CreateAudiologyTestFromTestDetailInformation(test));
            }

            return bag.ToList();
        }

        public IEnumerable<byte> Convert(IEnumerable<AudiologyTestInformation> tests)
        {
            var allRawData = new List<byte>();
            foreach (var test in tests)
            {
                // Tests that return null or an empty array add no bytes, so the result is the
                // plain concatenation of the qualifying tests' raw data.
                var rawData = GetTestDetailRawData(test);

                if (rawData is not null && rawData.Any())
                {
                    allRawData.AddRange(rawData);
                }
            }

            return allRawData;
        }

        private AudiologyTestInformation CreateAudiologyTestFromTestDetailInformation(TestDetailFlashRecord testFlashRecord)
        {
            if (testFlashRecord is null)
            {
                throw new ArgumentNullException(nameof(testFlashRecord));
            }

            // Missing values fall back as follows: the id becomes a new Guid, the patient id
            // becomes Guid.Empty and the test date becomes the default DateTime. A left-side code
            // fills only the left result and a right-side code only the right one. Each both-ears
            // or both-loudspeakers code puts the same converted result on both sides. Without a
            // result, or with any other ear code, both sides stay null.
            var test = new AudiologyTestInformation
            {
                Id = testFlashRecord.PrimaryRecordId ?? Guid.NewGuid(),
                PatientId = testFlashRecord.ReferenceId.GetValueOrDefault(),
                BinauralTestDetailId = testFlashRecord.BinauralTestInformationId,
                SequenceGroupId = testFlashRecord.SequenceGroupId,
                SequenceGroupType = (int?)testFlashRecord.SequenceGroupType,
                TestType = (short)_testTypeConverterService.Convert(testFlashRecord.TestTypeCode),
                TestTypeSignature = _testTypeSignatureConverterService.Convert(testFlashRecord.TestTypeCode).GetValueOrDefault(),
                TestObject = (short)_testObjectConverterService.Convert(testFlashRecord.Ear),
                LeftEarTestResult = testFlashRecord.TestResult.HasValue && (testFlashRecord.Ear == DeviceEarCode.LeftEar ||
                                                                            testFlashRecord.Ear == DeviceEarCode.LeftLoudspeaker ||
                                                                            testFlashRecord.Ear == DeviceEarCode.BothLoudspeakers ||
                                                                            testFlashRecord.Ear == DeviceEarCode.BothEarsObsolete ||
                                                                            testFlashRecord.Ear == DeviceEarCode.BothEars)
                ? (short)_asagTestResultConverterService.Convert(testFlashRecord.TestResult.Value)
                : null,
                RightEarTestResult = testFlashRecord.TestResult.HasValue && (testFlashRecord.Ear == DeviceEarCode.RightEar ||
                                                                             testFlashRecord.Ear == DeviceEarCode.RightLoudspeaker ||
                                                                             testFlashRecord.Ear == DeviceEarCode.BothLoudspeakers ||
                                                                             testFlashRecord.Ear == DeviceEarCode.BothEarsObsolete ||
                                                                             testFlashRecord.Ear == DeviceEarCode.BothEars)
                ? (short)_asagTestResultConverterService.Convert(testFlashRecord.TestResult.Value)
                : null,
                Duration = testFlashRecord.Duration,
                TestDate = testFlashRecord.TestTimeStamp.GetValueOrDefault(),
                FacilityId = testFlashRecord.FacilityId,
                FacilityLocationId = testFlashRecord.LocationId,
                TestRawDataType = 100,
                TestRawData = testFlashRecord.TestRawData,
                TestRawDataSerializerId = Signatures.SerializerPathFlashDataWithTestDetails,
                TestRawDataSerializerConfigurationId = null
            };

            // The record's id is the test's id, under which the store and the comments find it.
            test.TestDetailId = test.Id;

            // A non-blank preset name wins over the test name, and the name service makes the
            // final choice using the type code and the converted test type.
            var testName = string.IsNullOrWhiteSpace(testFlashRecord.TestPresetName) ? testFlashRecord.TestName : testFlashRecord.TestPresetName;
            test.TestName = _detailTestNameService.GetTestNameByOrderedPreferredCriteria(testName, testFlashRecord.TestTypeCode, (TestType)test.TestType);

            // For an algo ABR record with a screening value, the name is rebuilt from scratch
            // below and the name chosen above is discarded. Otherwise that name stays.
            if (testFlashRecord.TestTypeCode == FlashDataRecordIdentifier.AlgoAbrRecord)
            {
                if (testFlashRecord is AlgoAbrTestFlashRecord algoAbrTestFlashRecord && algoAbrTestFlashRecord.ScreeningMethodAndLevel != null)
                {
                    var owner = _stringPrefixFactoryService.Create(string.Empty, " ");

                    // The upper 16 bits hold the level and the lower 16 the method code. Example:
                    // 0x00230004 gives level 35 and code 4, and the name starts with "35" followed
                    // by the decibel unit. A level of 5 is padded to "05".
                    var screeningMethodLevel = (algoAbrTestFlashRecord.ScreeningMethodAndLevel >> 16);
                    var screeningMethodCode = (algoAbrTestFlashRecord.ScreeningMethodAndLevel << 16 >> 16);

                    var screeningMethod = (AlgoScreeningMethod)screeningMethodCode;

                    var testNameBuilder = new StringBuilder();
                    testNameBuilder.Append(owner.Get());
                    testNameBuilder.Append($"{screeningMethodLevel:00} {AsagModelExtensionResources.Common_db}");

                    // The order of the checks matters. SIMUL is tested first as a flag, SEQN only
                    // by exact equality, then the LEFT and RIGHT flags, so a code carrying both
                    // SIMUL and LEFT counts as SIMUL. A code matching none of them leaves
                    // TestProcedure unchanged and a name made of level and unit alone.
                    if (screeningMethod.HasFlag(AlgoScreeningMethod.SRSSM_SIMUL))
                    {
                        test.TestProcedure = 32;
                        testNameBuilder.Append(owner.Get());
                        testNameBuilder.Append(AsagModelResources.QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM_SIMUL);
                    }
                    else if (screeningMethod == AlgoScreeningMethod.SRSSM_SEQN)
                    {
                        test.TestProcedure = 8;
                        testNameBuilder.Append(owner.Get());
                        testNameBuilder.Append(AsagModelResources.QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM__SEQN);
                    }
                    else if (screeningMethod.HasFlag(AlgoScreeningMethod.SRSSM_LEFT))
                    {
                        test.TestProcedure = 2;
                        testNameBuilder.Append(owner.Get());
                        testNameBuilder.Append(AsagModelResources.QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM_LEFT);
                    }
                    else if (screeningMethod.HasFlag(AlgoScreeningMethod.SRSSM_RIGHT))
                    {
                        test.TestProcedure = 4;
                        testNameBuilder.Append(owner.Get());
                        testNameBuilder.Append(AsagModelResources.QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM__RIGHT);
                    }

                    test.TestName = testNameBuilder.ToString();
                }
            }

            // A null or empty user id is skipped, so the lazy dictionary is not touched. An id
            // without a known name still sets UserAccountId and leaves UserName unset.
            if (testFlashRecord.UserAccountId != null && testFlashRecord.UserAccountId != Guid.Empty)
            {
                test.UserAccountId = testFlashRecord.UserAccountId;
                if (_lazyUserNamesDictionary.Value.TryGetValue(testFlashRecord.UserAccountId.Value, out string userName))
                {
                    test.UserName = userName;
                }
            }

            if (testFlashRecord.SerialNumber.HasValue)
            {
                // The serial number is matched as its decimal string, and the instrument of the
                // first entity returned is taken. A failed load, no entities or a missing
                // instrument leaves InstrumentId unset.
                var instrumentResult = _loadInstrumentService.LoadByFilter(new DtoInstrumentLoadFilter { Serial = $"{testFlashRecord.SerialNumber.Value}" });

                if (instrumentResult.IsOperationSuccessful)
                {
                    var firstOrDefault = instrumentResult.Entities?.FirstOrDefault();

                    if (firstOrDefault?.Instrument is not null)
                    {
                        test.InstrumentId = firstOrDefault.Instrument.Id;
                    }
                }
            }

            return test;
        }

        /// <summary>
        /// Returns the raw bytes only for the pair of raw data type 100 and the flash-data
        /// serializer id set by the reading path. Every other test, including null, yields null,
        /// which the caller skips.
        /// </summary>
        private byte[] GetTestDetailRawData(AudiologyTestInformation test)
        {
            if (test is not null)
            {
                if (test.TestRawDataType == 100)
                {
                    if (test.TestRawDataSerializerId == Signatures.SerializerPathFlashDataWithTestDetails)
                    {
                        return test.TestRawData;
                    }
                }
            }

            return null;
        }
    }
}
