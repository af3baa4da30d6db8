/*
 * Turns one or two per-ear audiology test records into a single Audble test record, choosing an
 * A7i-style or an A3i-style ABR path from the records' test type signature. Convert is the entry
 * point. It loads the user, site, facility and location-type lookup tables once per instance
 * through Initialize, then resolves a deserializer by each record's serializer id to unpack the
 * raw test data. GetCommonAudbleTestInformation fills the fields shared by both paths, and
 * InjectTransducerInformation adds serial numbers on the A7i path. The GetA5 and GetA3 builders
 * map the ABR measurements for each ear. Enum-like values pass through injected converter
 * services, and only the converted value of each result is kept.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Audble.Contracts.Services;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;
using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.AlgoAbr;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using Algo3IAbrTestInformation = QuareVel.Algo3I.Contracts.Model.Algo3IAbrTestInformation;
using Algo3IDeviceEarCode = QuareVel.Algo3I.Contracts.Model.Algo3IDeviceEarCode;
using AlgoAbrTestInformation = QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr.AlgoAbrTestInformation;

namespace QuareVel.DataExchange.Audble.Services.Converter.ToAudble;

/// <summary>
/// Converts a <see cref="AudiologyTestInformation"/> to an Audble compatible data model.
/// </summary>
internal class AudiologyTestInformationToAudbleConverterService :
    IConvertAudiologyTestInformationToAudbleService
{
    #region Fields

    /// <summary>
    /// Resolves an IDeserializeTestDetailDataService by the serializer id stored on each test
    /// record, so each record is unpacked by the deserializer registered for that id.
    /// </summary>
    private readonly ITypeResolverService _typeResolverService;
    /// <summary>
    /// Supplies the TestModelType instance that GetCommonAudbleTestInformation fills in.
    /// </summary>
    private readonly ICreateTestModelType _testModelTypeCreationService;
    /// <summary>
    /// Converters from internal values to Audble types. Every call site keeps only the
    /// convertedValue (second) element of the returned tuple, so a failed conversion still yields
    /// whatever value the converter returns for it.
    /// </summary>
    private readonly IConvertScreeningMethodTypeService _audbleScreeningMethodConverterService;
    private readonly IConvertAudbleScreeningApplicationTypeService _screeningApplicationConverterService;
    private readonly IConvertAudbleLeftEarTestResultService _leftEarTestResultConverterService;
    private readonly IConvertAudbleRightEarTestResultService _rightEarTestResultConverterService;
    private readonly IConvertAudbleEarScreeningStateValueService _earScreeningStateConverterService;
    private readonly IConvertAudbleProtocolTypeService _protocolTypeConverterService;
    private readonly IConvertAudbleEarTypeService _earTypeConverterService;
    /// <summary>
    /// Source of the account-id to user-name table loaded in Initialize and used to fill Examiner.
    /// </summary>
    private readonly IProvideUserNamesService _userNameProviderService;
    /// <summary>
    /// Loaders for the site, facility and location-type lists, which Initialize turns into id-keyed
    /// dictionaries.
    /// </summary>
    private readonly ILoadSiteListService _loadSitesServices;
    private readonly ILoadFacilityListService _loadFacilitiesService;
    private readonly ILoadLocationListService _loadLocationTypesService;
    /// <summary>
    /// Gives the UTC offset for a local test date, which is written into HourOffset and
    /// MinuteOffset.
    /// </summary>
    private readonly IProvideUtcTimeOffsetService _utcDateTimeOffsetProviderService;

    /// <summary>
    /// These lookup tables are filled by Initialize and read by GetCommonAudbleTestInformation.
    /// They stay null until the first Convert call and are not reloaded afterwards, so this
    /// instance never sees later changes to users, sites, facilities or location types.
    /// </summary>
    private IDictionary<Guid, string> _userNamesDictionary;
    private Dictionary<Guid, string> _siteDictionary;
    /// <summary>
    /// Maps a facility id to its name and optional parent site id. The site id is then resolved
    /// through _siteDictionary to fill TestFacility.
    /// </summary>
    private Dictionary<Guid, (string facilityName, Guid? siteId)> _facilityDictionary;
    /// <summary>
    /// Maps a location-type id to its name and code. Both are compared case-insensitively to pick
    /// the Audble location type.
    /// </summary>
    private Dictionary<Guid, (string locationTypeName, string locationTypeCode)> _locationTypeDictionary;

    /// <summary>
    /// Checked both before and inside the lock in Initialize, and set last, after all four tables
    /// are assigned.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Private lock object guarding the one-time load in Initialize.
    /// </summary>
    private readonly object _initializationLocker = new();
    #endregion

    #region Constructor

    /// <summary>
    /// Takes every collaborator by injection and keeps it for the instance's lifetime. No loading
    /// happens here; the lookup tables are filled on the first Convert call.
    /// </summary>
    public AudiologyTestInformationToAudbleConverterService(
        ITypeResolverService typeResolverService,
        ICreateTestModelType testModelTypeCreationService,
        IConvertScreeningMethodTypeService audbleScreeningMethodConverterService,
        IConvertAudbleScreeningApplicationTypeService screeningApplicationConverterService,
        IConvertAudbleLeftEarTestResultService leftEarTestResultConverterService,
        IConvertAudbleRightEarTestResultService rightEarTestResultConverterService,
        IConvertAudbleEarScreeningStateValueService earScreeningStateConverterService,
        IConvertAudbleProtocolTypeService protocolTypeConverterService,
        IConvertAudbleEarTypeService earTypeConverterService,
        IProvideUserNamesService userNameProviderService,
        ILoadSiteListService loadSitesServices,
        ILoadFacilityListService loadFacilitiesService,
        ILoadLocationListService loadLocationTypesService,
        IProvideUtcTimeOffsetService utcDateTimeOffsetProviderService)
    {
        // Each dependency is required. A null argument throws ArgumentNullException naming that
        // parameter, so a misconfigured container fails at construction rather than during
        // conversion.
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _testModelTypeCreationService = testModelTypeCreationService ?? throw new ArgumentNullException(nameof(testModelTypeCreationService));
        _audbleScreeningMethodConverterService = audbleScreeningMethodConverterService ?? throw new ArgumentNullException(nameof(audbleScreeningMethodConverterService));
        _screeningApplicationConverterService = screeningApplicationConverterService ?? throw new ArgumentNullException(nameof(screeningApplicationConverterService));
        _leftEarTestResultConverterService = leftEarTestResultConverterService ?? throw new ArgumentNullException(nameof(leftEarTestResultConverterService));
        _rightEarTestResultConverterService = rightEarTestResultConverterService ?? throw new ArgumentNullException(nameof(rightEarTestResultConverterService));
        _earScreeningStateConverterService = earScreeningStateConverterService ?? throw new ArgumentNullException(nameof(earScreeningStateConverterService));
        _protocolTypeConverterService = protocolTypeConverterService ?? throw new ArgumentNullException(nameof(protocolTypeConverterService));
        _earTypeConverterService = earTypeConverterService ?? throw new ArgumentNullException(nameof(earTypeConverterService));
        _userNameProviderService = userNameProviderService ?? throw new ArgumentNullException(nameof(userNameProviderService));
        _loadSitesServices = loadSitesServices ?? throw new ArgumentNullException(nameof(loadSitesServices));
        _loadFacilitiesService = loadFacilitiesService ?? throw new ArgumentNullException(nameof(loadFacilitiesService));
        _loadLocationTypesService = loadLocationTypesService ?? throw new ArgumentNullException(nameof(loadLocationTypesService));
        _utcDateTimeOffsetProviderService = utcDateTimeOffsetProviderService ?? throw new ArgumentNullException(nameof(utcDateTimeOffsetProviderService));
    }

    #endregion

    #region Conversion

    /// <summary>
    /// Builds one Audble test record from the left and right ear records, either of which may be
    /// null. If either ear is Algo7IAabr, the A7i path runs; otherwise, if either is Algo3IAabr,
    /// the A3i path runs. For any other signature the record is returned with none of its parts
    /// set.
    /// </summary>
    public MedicalRecordsPatientTestRecordTest Convert(
        AudiologyTestInformation leftEarAudiologyTestInformation,
        AudiologyTestInformation rightEarAudiologyTestInformation)
    {
        // At least one ear is required. With both null, the call throws
        // ArgumentOutOfRangeException whose parameter name lists both argument names.
        if (leftEarAudiologyTestInformation == null &&
            rightEarAudiologyTestInformation == null)
        {
            throw new ArgumentOutOfRangeException(
                $"{nameof(leftEarAudiologyTestInformation)}, " +
                $"{nameof(rightEarAudiologyTestInformation)}");
        }

        // Loads the lookup tables before any mapping reads them. After the first successful load
        // this returns immediately.
        Initialize();

        var testRecord = new MedicalRecordsPatientTestRecordTest();

        // The A7i check comes first. A pair where one ear is Algo7IAabr and the other Algo3IAabr
        // therefore takes this path, and both payloads are cast to the A7i type.
        if (leftEarAudiologyTestInformation?.TestTypeSignature == TestTypeSignatures.Algo7IAabr ||
            rightEarAudiologyTestInformation?.TestTypeSignature == TestTypeSignatures.Algo7IAabr)
        {
            // If left ear data exists, deserialize left ear test information
            AlgoAbrTestInformation leftEarTestDetails = null;
            // Raw data is deserialized only when it holds at least one element; a null or empty
            // payload leaves the details null. The serializer id, data type and configuration id
            // stored on the record select and drive the deserializer.
            if (leftEarAudiologyTestInformation?.TestRawData?.Any() == true)
            {
                // Resolving per record lets the two ears use different deserializers.
                var deserializeTestInformationService = _typeResolverService
                    .Resolve<IDeserializeTestDetailDataService>(
                        leftEarAudiologyTestInformation.TestRawDataSerializerId);

                // The as-cast yields null when the deserializer returns a different type, which
                // the code below treats the same as missing data.
                leftEarTestDetails = deserializeTestInformationService.Deserialize(
                        leftEarAudiologyTestInformation.TestRawData,
                        leftEarAudiologyTestInformation.TestRawDataType,
                        leftEarAudiologyTestInformation.TestRawDataSerializerConfigurationId)
                    as AlgoAbrTestInformation;
            }

            // If right ear data exists, deserialize right ear test information
            AlgoAbrTestInformation rightEarTestDetails = null;
            // Same as the left ear, using the right record's own serializer id and settings.
            if (rightEarAudiologyTestInformation?.TestRawData?.Any() == true)
            {
                var deserializeTestInformationService = _typeResolverService
                    .Resolve<IDeserializeTestDetailDataService>(
                        rightEarAudiologyTestInformation.TestRawDataSerializerId);

                rightEarTestDetails = deserializeTestInformationService.Deserialize(
                        rightEarAudiologyTestInformation.TestRawData,
                        rightEarAudiologyTestInformation.TestRawDataType,
                        rightEarAudiologyTestInformation.TestRawDataSerializerConfigurationId)
                    as AlgoAbrTestInformation;
            }

            // The shared model is built from the records alone. Serial numbers come from the
            // deserialized payloads and are added only when a model was produced.
            testRecord.TestModel = GetCommonAudbleTestInformation(leftEarAudiologyTestInformation, rightEarAudiologyTestInformation);
            if (testRecord.TestModel != null)
            {
                InjectTransducerInformation(testRecord.TestModel, leftEarTestDetails, rightEarTestDetails);
            }

            // GetA5TestDetailModel throws ArgumentNullException when neither payload deserialized
            // to AlgoAbrTestInformation, so on this path Convert throws instead of returning a
            // record without details. The extension model carries fixed defaults: version 1, empty
            // texts and default(DateTime) dates.
            testRecord.TestExtensions = new MedicalRecordsPatientTestRecordTestTestExtensions
            {
                A5_TestDetailsModel = GetA5TestDetailModel(
                    leftEarAudiologyTestInformation,
                    leftEarTestDetails,
                    rightEarAudiologyTestInformation,
                    rightEarTestDetails),
                A5TestExtensionModel = new A5TestExtensionModelType
                {
                    version = 1,
                    UniqueId = string.Empty,
                    UserDate1 = default(DateTime),
                    UserDate2 = default(DateTime),
                    UserDate3 = default(DateTime),
                    UserDate4 = default(DateTime),
                    UserDate5 = default(DateTime),
                    UserText1 = string.Empty,
                    UserText2 = string.Empty,
                    UserText3 = string.Empty,
                    UserText4 = string.Empty,
                    UserText5 = string.Empty
                }
            };

            // An empty array, not null, is assigned for the references.
            testRecord.TestConfluenceReferences = new string[] { };
        }
        else if (leftEarAudiologyTestInformation?.TestTypeSignature == TestTypeSignatures.Algo3IAabr ||
                 rightEarAudiologyTestInformation?.TestTypeSignature == TestTypeSignatures.Algo3IAabr)
        {
            // If left ear data exists, deserialize left ear test information
            Algo3IAbrTestInformation leftEarTestDetails = null;
            // Unlike the A7i path, only a null check guards deserialization. An empty payload is
            // still passed to the deserializer, and null is passed for the data type and
            // configuration id.
            if (leftEarAudiologyTestInformation?.TestRawData != null)
            {
                var deserializeTestInformationService = _typeResolverService
                    .Resolve<IDeserializeTestDetailDataService>(
                        leftEarAudiologyTestInformation.TestRawDataSerializerId);

                // A payload that does not deserialize to Algo3IAbrTestInformation leaves this
                // ear's details null. GetA3TestDetailModel then omits that ear or returns null.
                leftEarTestDetails = deserializeTestInformationService.Deserialize(
                        leftEarAudiologyTestInformation.TestRawData,
                        null,
                        null)
                    as Algo3IAbrTestInformation;
            }

            // If right ear data exists, deserialize right ear test information
            Algo3IAbrTestInformation rightEarTestDetails = null;
            // Same rule as the left ear, keyed by the right record's serializer id.
            if (rightEarAudiologyTestInformation?.TestRawData != null)
            {
                var deserializeTestInformationService = _typeResolverService
                    .Resolve<IDeserializeTestDetailDataService>(
                        rightEarAudiologyTestInformation.TestRawDataSerializerId);

                rightEarTestDetails = deserializeTestInformationService.Deserialize(
                        rightEarAudiologyTestInformation.TestRawData,
                        null,
                        null)
                    as Algo3IAbrTestInformation;
            }

            // There is no transducer injection on this path; device data is carried in the A3i
            // extension.
            testRecord.TestModel = GetCommonAudbleTestInformation(leftEarAudiologyTestInformation, rightEarAudiologyTestInformation);
            // A3i_ABRModelSpecified is set to true even when GetA3TestDetailModel returns null
            // because the chosen ear has no payload.
            testRecord.TestExtensions = new MedicalRecordsPatientTestRecordTestTestExtensions
            {
                A3i_ABRModel = GetA3TestDetailModel(
                    leftEarAudiologyTestInformation,
                    leftEarTestDetails,
                    rightEarAudiologyTestInformation,
                    rightEarTestDetails),
                A3i_ABRModelSpecified = true
            };

            testRecord.TestConfluenceReferences = new string[] { };
        }

        // When neither signature matched, TestModel, TestExtensions and TestConfluenceReferences
        // keep the values the constructor gave them.
        return testRecord;
    }

    /// <summary>
    /// Fills the fields shared by both device paths. Values that describe the whole test (id,
    /// protocol, date, duration, examiner, location) come from the left record when present,
    /// otherwise from the right one. Per-ear results come from each ear's own record.
    /// </summary>
    private TestModelType GetCommonAudbleTestInformation(
        AudiologyTestInformation leftEarAudiologyTestInformation,
        AudiologyTestInformation rightEarAudiologyTestInformation)
    {
        // Repeats Convert's precondition, because the chosen record is dereferenced
        // unconditionally below. It throws ArgumentNullException without a parameter name.
        if (leftEarAudiologyTestInformation == null
            && rightEarAudiologyTestInformation == null)
        {
            throw new ArgumentNullException();
        }

        // For example, with only a right-ear record, UniqueId, TestType, TestDateTime and Examiner
        // all come from that right record.
        var audiologyTestInformation = leftEarAudiologyTestInformation ?? rightEarAudiologyTestInformation;

        // Any field below that is not explicitly assigned keeps whatever value Create gave it.
        var audbleTestModel = _testModelTypeCreationService.Create();

        #region Test Information

        // The record id is written in its default string form through interpolation.
        audbleTestModel.UniqueId = $"{audiologyTestInformation.Id}";

        // Only the converted value is kept; the other tuple element is discarded, as everywhere
        // else in this class.
        audbleTestModel.TestType = _protocolTypeConverterService
            .Convert(audiologyTestInformation.ETestType)
            .convertedValue;

        // The ear type reflects which records were supplied, not each record's own TestObject. Two
        // records give BothEars; one record gives that record's ear.
        if (leftEarAudiologyTestInformation != null &&
            rightEarAudiologyTestInformation != null)
        {
            audbleTestModel.EarType = _earTypeConverterService.TryConvert(
                    TestObject.BothEars)
                .convertedValue;
        }
        else if (leftEarAudiologyTestInformation != null)
        {
            audbleTestModel.EarType = _earTypeConverterService.TryConvert(
                    TestObject.LeftEar)
                .convertedValue;
        }
        else
        {
            audbleTestModel.EarType = _earTypeConverterService.TryConvert(
                    TestObject.RightEar)
                .convertedValue;
        }

        // For A5i.Version => 3.0.0.0, like for the A3i, we want the test outcome globally for the test
        // Therefore, we override the default test outcome as the outcome of test information object.
        audbleTestModel.Left_Result = _leftEarTestResultConverterService.TryConvert(
                leftEarAudiologyTestInformation?.ELeftEarTestResult)
            .convertedValue;

        // A missing ear passes null to its converter. The right value is read only from
        // ERightEarTestResult of the right record, and the left value only from ELeftEarTestResult
        // of the left record.
        audbleTestModel.Right_Result = _rightEarTestResultConverterService.TryConvert(
                rightEarAudiologyTestInformation?.ERightEarTestResult)
            .convertedValue;

        // Also, we don't want the to have the default date time. Test date is a mandator field.
        if (audiologyTestInformation.TestDate != null)
        {
            // Date and offsets are set only when a test date exists; otherwise the model keeps its
            // defaults. For an offset of 2 hours and 15 minutes, HourOffset becomes "2" and
            // MinuteOffset "15".
            audbleTestModel.TestDateTime = audiologyTestInformation.TestDate;
            var offsetDateTime = _utcDateTimeOffsetProviderService
                .GetOffsetFromLocalDateTime(audiologyTestInformation.TestDate);

            audbleTestModel.HourOffset = $"{offsetDateTime.Hours}";
            audbleTestModel.MinuteOffset = $"{offsetDateTime.Minutes}";
        }

        // A null or zero duration leaves the field unset.
        if (audiologyTestInformation.Duration != null && audiologyTestInformation.Duration > 0)
        {
            // Duration is read as milliseconds and written as whole seconds with N0, which rounds
            // and uses the current culture's group separator. For example, 90400 ms gives "90",
            // and 4000000 ms gives "4,000" under an en-US culture.
            audbleTestModel.Duration = $"{TimeSpan.FromMilliseconds(audiologyTestInformation.Duration.Value).TotalSeconds:N0}";
        }

        // Examiner is chosen in this order: the name found for UserAccountId in the user table,
        // then the record's own UserName, otherwise none. Both named cases set the same exam type.
        if (audiologyTestInformation.UserAccountId != null &&
            _userNamesDictionary?.TryGetValue(audiologyTestInformation.UserAccountId.Value, out string userName) == true)
        {
            audbleTestModel.Examiner = userName;
            audbleTestModel.ExamType = new ExamType
            {
                id = ExamId.Item171, // HearingTestInitiationBy ==  HOST_COMPUTER
                Value = ExamValue.INITIAL  // ExaminationInitiationMethod == HOST_COMPUTER
            };
        }
        else if (!string.IsNullOrWhiteSpace(audiologyTestInformation.UserName))
        {
            audbleTestModel.Examiner = audiologyTestInformation.UserName;
            audbleTestModel.ExamType = new ExamType
            {
                id = ExamId.Item171, // HearingTestInitiationBy ==  HOST_COMPUTER
                Value = ExamValue.INITIAL  // ExaminationInitiationMethod == HOST_COMPUTER
            };
        }
        else
        {
            // With no name found, Examiner is not assigned and only the unknown exam type is set.
            audbleTestModel.ExamType = new ExamType
            {
                id = ExamId.Item170, // HearingTestInitiationBy == Unknown
                Value = ExamValue.UNKNOWN // ExaminationInitiationMethod == UNKNOWN
            };
        }

        #endregion

        #region Location Information

        // All facility and site data is skipped when the facility id is null or not in the table
        // loaded at initialization.
        if (audiologyTestInformation.FacilityId != null
            && _facilityDictionary?.TryGetValue(
                audiologyTestInformation.FacilityId.Value,
                out var facilityNameTuple) == true)
        {
            // The location is configured as facility
            if (!string.IsNullOrWhiteSpace(facilityNameTuple.facilityName))
            {
                // A blank facility name leaves Location unset, while the site lookup below still
                // runs.
                audbleTestModel.Location = facilityNameTuple.facilityName;
            }

            // Try to locate the a valid entry in site properties, to determine parent
            // site of the facility where the audiologyTestInformation values were captured.
            if (facilityNameTuple.siteId != null
                && _siteDictionary?.TryGetValue(facilityNameTuple.siteId.Value, out string siteName) == true
                && !string.IsNullOrWhiteSpace(siteName))
            {
                // TestFacility holds the parent site's name, not the facility's. It stays unset
                // when the facility has no site id, or when the site is missing from the table or
                // has a blank name.
                audbleTestModel.TestFacility = siteName;
            }
        }

        // The property 'FacilityLocationId' refers to a location type entry.
        if (audiologyTestInformation.FacilityLocationId != null && _locationTypeDictionary.TryGetValue(
                audiologyTestInformation.FacilityLocationId.Value,
                out var locationTypeTuple))
        {
            // Name and code are compared case-insensitively, in the order outpatient, inpatient,
            // home visit, so the first match wins. A type named "Outpatient" with code "IN" maps
            // to Outpatient. Code "home" maps to HomeVisit. If the id is not in the table,
            // LocationType stays unset.
            if (string.Compare(
                    locationTypeTuple.locationTypeName,
                    "Outpatient",
                    StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(
                    locationTypeTuple.locationTypeCode,
                    "Outpatient",
                    StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(
                    locationTypeTuple.locationTypeCode,
                    "OUT",
                    StringComparison.OrdinalIgnoreCase) == 0)
            {
                audbleTestModel.LocationType = new LocationTypeType
                {
                    id = LocationTypeId.Item372,
                    Value = LocationTypeValue.Outpatient
                };
            }
            else if (string.Compare(
                         locationTypeTuple.locationTypeName,
                         "Inpatient",
                         StringComparison.OrdinalIgnoreCase) == 0 ||
                     string.Compare(
                         locationTypeTuple.locationTypeCode,
                         "Inpatient",
                         StringComparison.OrdinalIgnoreCase) == 0 ||
                     string.Compare(
                         locationTypeTuple.locationTypeCode,
                         "IN",
                         StringComparison.OrdinalIgnoreCase) == 0)
            {
                audbleTestModel.LocationType = new LocationTypeType
                {
                    id = LocationTypeId.Item371,
                    Value = LocationTypeValue.Inpatient
                };
            }
            else if (string.Compare(
                         locationTypeTuple.locationTypeName,
                         "Home Visit",
                         StringComparison.OrdinalIgnoreCase) == 0 ||
                     string.Compare(
                         locationTypeTuple.locationTypeCode,
                         "Home Visit",
                         StringComparison.OrdinalIgnoreCase) == 0 ||
                     string.Compare(
                         locationTypeTuple.locationTypeCode,
                         "HOMEVISIT",
                         StringComparison.OrdinalIgnoreCase) == 0 ||
                     string.Compare(
                         locationTypeTuple.locationTypeCode,
                         "HOME",
                         StringComparison.OrdinalIgnoreCase) == 0)
            {
                audbleTestModel.LocationType = new LocationTypeType
                {
                    id = LocationTypeId.Item373,
                    Value = LocationTypeValue.HomeVisit
                };
            }
            else
            {
                // Any location type whose name and code match none of the strings above ends up
                // here, for example one named "Clinic" with code "CL".
                audbleTestModel.LocationType = new LocationTypeType
                {
                    id = LocationTypeId.Item370,
                    Value = LocationTypeValue.Undefined
                };
            }
        }

        #endregion

        #region Comp. Device

        // For A5i.Version => 3.0.0.0, like for the A3i, we want to locally retrieved test results
        // Therefore, we update the test outcome as properties of the single-ear test information.
        if (leftEarAudiologyTestInformation?.TestObject == (int)TestObject.LeftEar)
        {
            // Reassigns the left result from the same field when the left record's TestObject is
            // LeftEar. A left record with any other TestObject keeps the value assigned above.
            audbleTestModel.Left_Result =
                _leftEarTestResultConverterService.TryConvert(
                        leftEarAudiologyTestInformation?.ELeftEarTestResult)
                    .convertedValue;
        }

        if (rightEarAudiologyTestInformation?.TestObject == (int)TestObject.RightEar)
        {
            // Same rule for the right record, which must carry TestObject RightEar.
            audbleTestModel.Right_Result =
                _rightEarTestResultConverterService.TryConvert(
                        rightEarAudiologyTestInformation?.ERightEarTestResult)
                    .convertedValue;
        }


        // CollectingDevice depends on the chosen record's signature; for any other signature it
        // keeps the value Create gave it.
        if (audiologyTestInformation.TestTypeSignature == TestTypeSignatures.Algo7IAabr)
        {
            audbleTestModel.CollectingDevice = "A7i";
        }
        else if (audiologyTestInformation.TestTypeSignature == TestTypeSignatures.Algo3IAudbleAbrScreening)
        {
            audbleTestModel.CollectingDevice = "A3i";
        }

        // Every model built here is given the same transport system value.
        audbleTestModel.TransportSystem = "SDK";

        #endregion

        return audbleTestModel;
    }

    /// <summary>
    /// Adds probe and instrument serial numbers from the deserialized A7i payloads; either payload
    /// may be null.
    /// </summary>
    private void InjectTransducerInformation(
        TestModelType audbleTestModel,
        AlgoAbrTestInformation leftEarTestDetails,
        AlgoAbrTestInformation rightEarTestDetails)
    {
        if (audbleTestModel == null)
        {
            throw new ArgumentNullException(nameof(audbleTestModel));
        }

        // The instrument serial number comes from the left payload when it exists, otherwise from
        // the right one.
        var preciseTestDetails = leftEarTestDetails ?? rightEarTestDetails;

        // A set keeps each serial number once across both ears. For example, left [101, 102] and
        // right [102, 103] give a ProbeSerialNumber listing 101, 102 and 103 once each, joined by
        // ", ".
        var transducerSerialNumbers = new HashSet<long>();
        if (leftEarTestDetails?.TransducerSerialNumberList?.Any() == true)
        {
            foreach (var transducerSerialNumber in leftEarTestDetails.TransducerSerialNumberList)
            {
                transducerSerialNumbers.Add(transducerSerialNumber);
            }
        }

        if (rightEarTestDetails?.TransducerSerialNumberList?.Any() == true)
        {
            foreach (var transducerSerialNumber in rightEarTestDetails.TransducerSerialNumberList)
            {
                transducerSerialNumbers.Add(transducerSerialNumber);
            }
        }

        // With no serial numbers on either ear, ProbeSerialNumber is not assigned.
        if (transducerSerialNumbers.Any())
        {
            audbleTestModel.ProbeSerialNumber = string.Join(", ", transducerSerialNumbers);
        }

        if (preciseTestDetails != null)
        {
            if (preciseTestDetails.InstrumentSerialNumber != null)
            {
                // Written only when the chosen payload has an instrument serial number. A null on
                // the left payload is not filled from the right one.
                audbleTestModel.DeviceSerialNumber = $"{preciseTestDetails.InstrumentSerialNumber.Value}";
            }
        }
    }

    /// <summary>
    /// Builds the A7i ABR detail block. Values for the whole test come from one payload, and a
    /// per-ear block is added for each ear that has both a record and a payload.
    /// </summary>
    private A5_TestDetailsModelType GetA5TestDetailModel(
        AudiologyTestInformation leftEarAudiologyTestInformation,
        AlgoAbrTestInformation leftEarTestDetails,
        AudiologyTestInformation rightEarAudiologyTestInformation,
        AlgoAbrTestInformation rightEarTestDetails)
    {
        // Both checks throw ArgumentNullException without a parameter name: at least one record
        // and at least one payload are required.
        if (leftEarAudiologyTestInformation == null && rightEarAudiologyTestInformation == null)
        {
            throw new ArgumentNullException();
        }

        if (leftEarTestDetails == null && rightEarTestDetails == null)
        {
            throw new ArgumentNullException();
        }

        // The payload is chosen by which record exists, not which payload. With a left record
        // whose payload failed to deserialize, preciseTestDetails is null even if the right
        // payload exists. The fields below then stay unset, and Method and Application get
        // whatever the converters return for null.
        var preciseTestDetails = leftEarAudiologyTestInformation != null ?
            leftEarTestDetails :
            rightEarTestDetails;

        var a5AbrTestDetail = new A5_TestDetailsModelType
        {
            version = 1
        };

        // The procedure and stimulus level are read through extension methods on the payload, and
        // null is passed when there is no payload.
        var (_, screeningMethodType) = _audbleScreeningMethodConverterService
            .TryConvert(preciseTestDetails?.GetTestProcedure());
        a5AbrTestDetail.Method = screeningMethodType;

        var (_, applicationMethodType) = _screeningApplicationConverterService
            .TryConvert(preciseTestDetails?.GetStimulusLevel());
        a5AbrTestDetail.Application = applicationMethodType;

        // Noise percentages are written as plain numbers.
        if (preciseTestDetails?.AmbientNoisePercent != null)
        {
            a5AbrTestDetail.AmbientNoise = $"{preciseTestDetails.AmbientNoisePercent}";
        }

        if (preciseTestDetails?.MyogenicNoisePercent != null)
        {
            a5AbrTestDetail.MyogenicNoise = $"{preciseTestDetails.MyogenicNoisePercent}";
        }

        // Impedances use N0, which rounds to whole numbers and inserts the current culture's group
        // separator.
        if (preciseTestDetails?.Impedance1 != null)
        {
            a5AbrTestDetail.Impedance_vc = $"{preciseTestDetails.Impedance1:N0}";
        }

        if (preciseTestDetails?.Impedance2 != null)
        {
            a5AbrTestDetail.Impedance_nc = $"{preciseTestDetails.Impedance2:N0}";
        }

        // Estimates the duration from sweeps, but only when both noise percentages exist. The
        // larger noise percentage is subtracted from 100 and the result is clamped to at least 1.
        // For example, 3550 sweeps with ambient 20 and myogenic 30 give divisor 70, so the
        // duration is (3550 / 35.5) * 100 / 70, about 142.86. At 100 percent noise the divisor
        // clamps to 1.
        if (preciseTestDetails?.Sweeps != null && preciseTestDetails.Sweeps > 0)
        {
            if (preciseTestDetails.AmbientNoisePercent != null &&
                preciseTestDetails.MyogenicNoisePercent != null)
            {
                uint minDiv = 1;
                uint maxDiv = 100;
                uint noiseDivisor = Math.Max(preciseTestDetails.MyogenicNoisePercent.Value,
                    preciseTestDetails.AmbientNoisePercent.Value);
                uint rejectionDiv = Math.Max(minDiv, maxDiv - noiseDivisor);
                a5AbrTestDetail.Duration = ((preciseTestDetails.Sweeps.Value / 35.5) * 100) / rejectionDiv;
            }
        }

        // A recorded duration takes precedence and overwrites the estimate above.
        if (preciseTestDetails?.Duration != null)
        {
            a5AbrTestDetail.Duration = preciseTestDetails.Duration.Value;
        }
        // Each ear block needs both its record and its payload; an ear missing either leaves its
        // details unset.
        if (leftEarAudiologyTestInformation != null && leftEarTestDetails != null)
        {
            a5AbrTestDetail.LeftDetails = GetA5LeftAbrDetails(leftEarAudiologyTestInformation, leftEarTestDetails);
        }

        if (rightEarAudiologyTestInformation != null && rightEarTestDetails != null)
        {
            a5AbrTestDetail.RightDetails = GetA5RightAbrDetails(rightEarAudiologyTestInformation, rightEarTestDetails);
        }

        return a5AbrTestDetail;
    }

    /// <summary>
    /// Maps one left-ear record and its payload to the left detail block. GetA5RightAbrDetails
    /// mirrors this for the right ear, using the right-ear result field.
    /// </summary>
    private A5_LeftAbrDetailsType GetA5LeftAbrDetails(
        AudiologyTestInformation audiologyTestInformation,
        AlgoAbrTestInformation audiologyTestDetails)
    {
        var leftEarABR = new A5_LeftAbrDetailsType()
        {
            version = 1
        };

        // TestedEar comes from the record's own TestObject, unlike the model-level EarType, which
        // reflects which records were supplied.
        leftEarABR.TestedEar = _earTypeConverterService
            .TryConvert(audiologyTestInformation.ETestObject)
            .convertedValue;

        leftEarABR.Result = _leftEarTestResultConverterService
            .TryConvert(audiologyTestInformation.ELeftEarTestResult)
            .convertedValue;

        // FullResult is the payload's screening state, while Result is the record's left-ear
        // outcome.
        leftEarABR.FullResult = _earScreeningStateConverterService
            .TryConvert(audiologyTestDetails.TestResult)
            .convertedValue;

        // Values above int.MaxValue are not clamped; the field keeps its default instead. The same
        // rule applies to LR below.
        if (audiologyTestDetails.Sweeps != null)
        {
            if (audiologyTestDetails.Sweeps.Value <= int.MaxValue)
            {
                leftEarABR.Sweeps = (int)audiologyTestDetails.Sweeps.Value;
            }
        }

        if (audiologyTestDetails.LikelihoodRatio != null)
        {
            if (audiologyTestDetails.LikelihoodRatio.Value <= int.MaxValue)
            {
                leftEarABR.LR = (int)audiologyTestDetails.LikelihoodRatio.Value;
            }
        }

        // TemplateShift is copied unchanged when present.
        if (audiologyTestDetails.TemplateShift != null)
        {
            leftEarABR.TemplateShift = audiologyTestDetails.TemplateShift.Value;
        }

        return leftEarABR;
    }

    /// <summary>
    /// Right-ear counterpart of GetA5LeftAbrDetails, with the same range rules for Sweeps and LR.
    /// </summary>
    private A5_RightAbrDetailsType GetA5RightAbrDetails(
        AudiologyTestInformation audiologyTestInformation,
        AlgoAbrTestInformation audiologyTestDetails)
    {
        var rightEarABR = new A5_RightAbrDetailsType()
        {
            version = 1
        };

        rightEarABR.TestedEar = _earTypeConverterService
            .TryConvert(audiologyTestInformation.ETestObject)
            .convertedValue;

        // Result is read from ERightEarTestResult of this record.
        rightEarABR.Result = _rightEarTestResultConverterService
            .TryConvert(audiologyTestInformation.ERightEarTestResult)
            .convertedValue;

        rightEarABR.FullResult = _earScreeningStateConverterService
            .TryConvert(audiologyTestDetails.TestResult)
            .convertedValue;

        if (audiologyTestDetails.Sweeps != null)
        {
            if (audiologyTestDetails.Sweeps.Value <= int.MaxValue)
            {
                rightEarABR.Sweeps = (int)audiologyTestDetails.Sweeps.Value;
            }
        }

        if (audiologyTestDetails.LikelihoodRatio != null)
        {
            if (audiologyTestDetails.LikelihoodRatio.Value <= int.MaxValue)
            {
                rightEarABR.LR = (int)audiologyTestDetails.LikelihoodRatio.Value;
            }
        }

        if (audiologyTestDetails.TemplateShift != null)
        {
            rightEarABR.TemplateShift = audiologyTestDetails.TemplateShift.Value;
        }

        return rightEarABR;
    }

    /// <summary>
    /// Builds the A3i ABR block. Fields for the whole test come from one payload, and each ear's
    /// result block is built from that ear's own payload whenever it exists.
    /// </summary>
    private A3i_ABRModelType GetA3TestDetailModel(
        AudiologyTestInformation leftEarAudiologyTestInformation,
        Algo3IAbrTestInformation leftEarTestDetails,
        AudiologyTestInformation rightEarAudiologyTestInformation,
        Algo3IAbrTestInformation rightEarTestDetails)
    {
        var audblA3iAbrType = new A3i_ABRModelType();

        // The payload is picked by which record exists, left first, then right. A left record
        // whose payload is null yields null here, and the whole block is dropped even if the right
        // payload exists.
        var preciseTestDetails = leftEarAudiologyTestInformation != null ?
            leftEarTestDetails :
            rightEarAudiologyTestInformation != null ?
                rightEarTestDetails :
                null;
        // Callers get null, not an empty block, when the chosen ear has no payload.
        if (preciseTestDetails == null)
        {
            return null;
        }

        audblA3iAbrType.version = 1;

        // The System.Convert calls in this method throw OverflowException when a value does not
        // fit the target type, for example a negative percentage passed to ToUInt16. That
        // exception propagates out of Convert.
        audblA3iAbrType.FirmwareVersion = $"{preciseTestDetails.FirmwareVersion}";
        audblA3iAbrType.UniqueId = $"{preciseTestDetails.Id}";
        audblA3iAbrType.Percent_Ambient = System.Convert.ToUInt16(preciseTestDetails.PercentAmbient);
        audblA3iAbrType.Percent_Myogenic = System.Convert.ToUInt16(preciseTestDetails.PercentMyogenic);

        #region Test Information

        // Both ear blocks start as null and are filled below only for ears that have a payload.
        audblA3iAbrType.LeftEar = null;

        audblA3iAbrType.RightEar = null;

        // Method follows the device's ear code. For any other code, ScreeningOrder 0 maps to
        // sequential and 1 to simultaneous; any other order leaves Method unset.
        if (preciseTestDetails.Ear == Algo3IDeviceEarCode.LeftEar)
        {
            audblA3iAbrType.Method = new ScreeningMethodType
            {
                id = ScreeningMethodId.Item211,
                Value = ScreeningMethodValue.LeftOnly
            };
        }
        else if (preciseTestDetails.Ear == Algo3IDeviceEarCode.RightEar)
        {
            audblA3iAbrType.Method = new ScreeningMethodType
            {
                id = ScreeningMethodId.Item212,
                Value = ScreeningMethodValue.RightOnly
            };
        }
        else
        {
            if (preciseTestDetails.ScreeningOrder == 0)
            {
                audblA3iAbrType.Method = new ScreeningMethodType
                {
                    id = ScreeningMethodId.Item213,
                    Value = ScreeningMethodValue.LeftRightSequentialy
                };
            }

            if (preciseTestDetails.ScreeningOrder == 1)
            {
                audblA3iAbrType.Method = new ScreeningMethodType
                {
                    id = ScreeningMethodId.Item214,
                    Value = ScreeningMethodValue.LeftRightSimultaneous
                };
            }
        }

        // Determine screening application
        audblA3iAbrType.Application = _screeningApplicationConverterService
            .TryConvert(preciseTestDetails.ScreeningLevel)
            .convertedValue;

        #endregion

        #region Left Ear Test Result

        // The left block reads only the left payload's left-ear fields. Array fields are joined
        // with ", ", so [3, 5, 8] becomes "3, 5, 8"; a null or empty array is joined from an empty
        // array instead.
        if (leftEarTestDetails != null)
        {
            audblA3iAbrType.LeftEar = new LeftEarResultType()
            {
                version = 1
            };

            audblA3iAbrType.LeftEar.NSweep = System.Convert.ToInt32(leftEarTestDetails.LeftEarAbrResultNSweep);
            audblA3iAbrType.LeftEar.Lr = System.Convert.ToInt32(leftEarTestDetails.LeftEarAbrResultLr);
            audblA3iAbrType.LeftEar.LRCount = System.Convert.ToUInt16(leftEarTestDetails.LeftEarAbrResultLrCount);
            audblA3iAbrType.LeftEar.LRValue = string.Join(", ",
                leftEarTestDetails.LeftEarAbrResultLrValue?.Any() == true ?
                    leftEarTestDetails.LeftEarAbrResultLrValue :
                    new int[] { });

            audblA3iAbrType.LeftEar.Shift = System.Convert.ToInt16(leftEarTestDetails.LeftEarAbrResultShift);
            audblA3iAbrType.LeftEar.BinoRan = string.Join(", ",
                leftEarTestDetails.LeftEarAbrResultBinoRan?.Any() == true ?
                    leftEarTestDetails.LeftEarAbrResultBinoRan :
                    new int[] { });

            audblA3iAbrType.LeftEar.AbrSum = string.Join(", ",
                leftEarTestDetails.LeftEarAbrResultAbrSum?.Any() == true ?
                    leftEarTestDetails.LeftEarAbrResultAbrSum :
                    new int[] { });
        }

        #endregion

        #region Right Ear Test Result

        // Same mapping as the left block, reading the right payload's right-ear fields.
        if (rightEarTestDetails != null)
        {
            audblA3iAbrType.RightEar = new RightEarResultType
            {
                version = 1
            };

            audblA3iAbrType.RightEar.NSweep = System.Convert.ToInt32(rightEarTestDetails.RightEarAbrResultNSweep);
            audblA3iAbrType.RightEar.Lr = System.Convert.ToInt32(rightEarTestDetails.RightEarAbrResultLr);
            audblA3iAbrType.RightEar.LRCount = System.Convert.ToUInt16(rightEarTestDetails.RightEarAbrResultLrCount);
            audblA3iAbrType.RightEar.LRValue = string.Join(", ",
                rightEarTestDetails.RightEarAbrResultLrValue?.Any() == true ?
                    rightEarTestDetails.RightEarAbrResultLrValue :
                    new int[] { });

            audblA3iAbrType.RightEar.Shift = System.Convert.ToInt16(rightEarTestDetails.RightEarAbrResultShift);
            audblA3iAbrType.RightEar.BinoRan = string.Join(", ",
                rightEarTestDetails.RightEarAbrResultBinoRan?.Any() == true ?
                    rightEarTestDetails.RightEarAbrResultBinoRan :
                    new int[] { });

            audblA3iAbrType.RightEar.AbrSum = string.Join(", ",
                rightEarTestDetails.RightEarAbrResultAbrSum?.Any() == true ?
                    rightEarTestDetails.RightEarAbrResultAbrSum :
                    new int[] { });
        }

        #endregion

        return audblA3iAbrType;
    }

    #endregion

    #region Initialization

    /// <summary>
    /// Loads the four lookup tables once per instance using double-checked locking. The outer check
    /// skips the lock after the first load, and the inner check stops a thread that waited on the
    /// lock from loading a second time.
    /// </summary>
    private void Initialize()
    {
        // Avoid early lock operation
        if (_isInitialized)
        {
            return;
        }

        lock (_initializationLocker)
        {
            // Avoid multiple initialization operations
            if (_isInitialized)
            {
                return;
            }

            // If any loader throws, _isInitialized stays false, so the next Convert retries the
            // whole load and replaces any tables assigned before the failure.
            _userNamesDictionary = _userNameProviderService.Get();
            // ToDictionary throws ArgumentException when two entries share an Id, which fails
            // initialization and the Convert call that triggered it.
            _siteDictionary = _loadSitesServices
                .Load(true)
                .ToDictionary(x => x.Id, x => x.Name);

            _facilityDictionary = _loadFacilitiesService
                .Load(true)
                .ToDictionary(x => x.Id, x => (x.Name, x.SiteId));

            _locationTypeDictionary = _loadLocationTypesService
                .Load(true)
                .ToDictionary(x => x.Id, x => (x.Name, x.Code));


            // Set only after every table is assigned, so the flag marks a completed load.
            _isInitialized = true;
        }
    }
    #endregion
}
