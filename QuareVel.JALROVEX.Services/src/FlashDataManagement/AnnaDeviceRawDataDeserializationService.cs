/*
 * Turns a raw byte image read from a device into a data exchange result set, and decodes single
 * raw fields into numbers or strings. For the whole image, the bytes are loaded into flash data
 * and its record identifiers are walked in order. For each identifier, every record of that kind
 * is read through the reader service and handed to the matching converter. The converted entities
 * are added to one shared result set. Identifiers that no fixed case matches are looked up in a
 * map built once, by reflection, from the record attributes of the test information types;
 * unmatched ones are logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Basd;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Etf;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Screen;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Match;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Maus;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Mire;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Ust;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.LicenseManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataFields;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.AudiologyTestManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Dto.PatientManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement
{
    /// <inheritdoc />
    internal class AnnaDeviceRawDataDeserializationService : IDeserializeDeviceRawDataService
    {
        /// <summary>
        /// Created in the constructor from the log factory under the shared logger name; used for
        /// debug output on skipped records and for error output before exceptions are rethrown.
        /// </summary>
        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

        /// <summary>
        /// The services below are injected and never reassigned. The loader and reader handle the
        /// image format, the field factory and value converter serve the single-field methods, and
        /// each remaining converter turns one kind of flash record into one kind of entity inside
        /// Deserialize.
        /// </summary>
        private readonly ILoadFlashDataService _flashDataLoadService;
        private readonly IFlashDataReaderService _flashDataReaderService;
        private readonly ICreateFlashDataFieldService _flashDataFieldLoadService;
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;
        private readonly IConvertDtoPatientInformationService _patientConverterService;
        private readonly IConvertPatientStatusInformationService _patientStatusInformationConverterService;
        private readonly IConvertPatientScreeningInformationService _patientScreeningInformationConverterService;
        private readonly IConvertFreeTextCommentService _freeTextCommentConverterService;
        private readonly IConvertPredefinedCommentAssociationService _predefinedCommentAssociationConverterService;
        private readonly IConvertPatientRiskFactorAssociationService _patientRiskFactorAssociationConverterService;
        private readonly IConvertDeviceInformationService _deviceInformationConvertService;
        private readonly IConvertDeviceLicenseInformationFlashRecordService _deviceLicenseConverterService;
        private readonly IConvertUserService _userConverterService;
        private readonly IConvertTestDetailService _testDetailConverterService;
        private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;
        /// <summary>
        /// Built by CreateMap on first access, so the reflection runs only when the first record
        /// outside the fixed cases appears. Lazy in its default thread-safe mode runs the factory
        /// at most once even under concurrent DeserializeAsync calls. If the factory throws, Lazy
        /// caches that exception and rethrows it on every later access, so one bad attribute set
        /// stops test record conversion for the lifetime of this instance.
        /// </summary>
        private readonly Lazy<Dictionary<FlashDataRecordIdentifier, Type>> _testFlashRecordToTypesMap;

        /// <summary>
        /// Test information types whose record attributes decide which flash identifiers count as
        /// test detail records. Adding a type here is what makes its identifier convertible. A type
        /// without a matching attribute contributes nothing, and two types claiming the same
        /// identifier make CreateMap throw.
        /// </summary>
        private static readonly IEnumerable<Type> DirectTestDataConversionTypes = new List<Type>
        {
            typeof(AlgoAbrTestInformation),
            typeof(AbrQuickTestInformation),
            typeof(AbrQuickJewettMarker),
            typeof(AssrTestInformation),
            typeof(PtaTestInformation),
            typeof(DpoaeDiagnosticTestInformation),
            typeof(DpoaeThresholdTestInformation),
            typeof(TeoaeQuickTestInformation),
            typeof(TeoaeDiagnosticTestInformation),
            typeof(MagicScreenTestInformation),
            typeof(MagicAudioTestInformation),
            typeof(ReflexTestInformation),
            typeof(EtfTestInformation),
            typeof(TympTestInformation),
            typeof(BasdTestInformation),
            typeof(MatchTestInformation),
            typeof(MausTestInformation),
            typeof(SunTestInformation),
            typeof(UstTestInformation),
            typeof(MireTestInformation)
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnaDeviceRawDataDeserializationService"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="logFactoryService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="flashDataLoadService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="flashDataReaderService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="flashDataFieldLoadService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="flashToPcDataValueConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="patientConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="patientStatusInformationConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="patientScreeningInformationConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="freeTextCommentConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="predefinedCommentAssociationConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="patientRiskFactorAssociationConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="testDetailConvertService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="deviceInformationConvertService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="deviceLicenseConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="userConverterService"/> is null!</exception>
        /// <exception cref="ArgumentNullException"><paramref name="createDataExchangeResultSetService"/> is null!</exception>
        public AnnaDeviceRawDataDeserializationService(
            ILogFactoryService logFactoryService,
            ILoadFlashDataService flashDataLoadService,
            IFlashDataReaderService flashDataReaderService,
            ICreateFlashDataFieldService flashDataFieldLoadService,
            IConvertFlashToPcDataValueService flashToPcDataValueConverterService,
            IConvertDtoPatientInformationService patientConverterService,
            IConvertPatientStatusInformationService patientStatusInformationConverterService,
            IConvertPatientScreeningInformationService patientScreeningInformationConverterService,
            IConvertFreeTextCommentService freeTextCommentConverterService,
            IConvertPredefinedCommentAssociationService predefinedCommentAssociationConverterService,
            IConvertPatientRiskFactorAssociationService patientRiskFactorAssociationConverterService,
            IConvertTestDetailService testDetailConvertService,
            IConvertDeviceInformationService deviceInformationConvertService,
            IConvertDeviceLicenseInformationFlashRecordService deviceLicenseConverterService,
            IConvertUserService userConverterService,
            ICreateDataExchangeResultSetService createDataExchangeResultSetService)
        {
            // The log factory is checked on its own because it is not stored; it is only needed to
            // create the logger at the end of the constructor.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            // Each dependency is checked as it is assigned, so the first null one in parameter
            // order is the one reported.
            _flashDataLoadService = flashDataLoadService ?? throw new ArgumentNullException(nameof(flashDataLoadService));
            _flashDataReaderService = flashDataReaderService ?? throw new ArgumentNullException(nameof(flashDataReaderService));
            _flashDataFieldLoadService = flashDataFieldLoadService ?? throw new ArgumentNullException(nameof(flashDataFieldLoadService));
            _flashToPcDataValueConverterService = flashToPcDataValueConverterService ?? throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
            _patientConverterService = patientConverterService ?? throw new ArgumentNullException(nameof(patientConverterService));
            _patientStatusInformationConverterService = patientStatusInformationConverterService ?? throw new ArgumentNullException(nameof(patientStatusInformationConverterService));
            _patientScreeningInformationConverterService = patientScreeningInformationConverterService ?? throw new ArgumentNullException(nameof(patientScreeningInformationConverterService));
            _freeTextCommentConverterService = freeTextCommentConverterService ?? throw new ArgumentNullException(nameof(freeTextCommentConverterService));
            _predefinedCommentAssociationConverterService = predefinedCommentAssociationConverterService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationConverterService));
            _patientRiskFactorAssociationConverterService = patientRiskFactorAssociationConverterService ?? throw new ArgumentNullException(nameof(patientRiskFactorAssociationConverterService));
            _testDetailConverterService = testDetailConvertService ?? throw new ArgumentNullException(nameof(testDetailConvertService));
            _deviceInformationConvertService = deviceInformationConvertService ?? throw new ArgumentNullException(nameof(deviceInformationConvertService));
            _deviceLicenseConverterService = deviceLicenseConverterService ?? throw new ArgumentNullException(nameof(deviceLicenseConverterService));
            _userConverterService = userConverterService ?? throw new ArgumentNullException(nameof(userConverterService));
            _createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));

            // Runs only after every dependency has passed its check, so a null argument never
            // leads to a logger being created.
            _logger = logFactoryService.Create(Constants.LoggerName);

            // Only the factory delegate is captured here; no reflection happens during
            // construction.
            _testFlashRecordToTypesMap = new Lazy<Dictionary<FlashDataRecordIdentifier, Type>>(CreateMap);
        }

        /// <summary>
        /// Deserializes the device raw data to a data exchange result set.
        /// </summary>
        /// <param name="deviceRawData">The raw data from the device.</param>
        /// <returns>The data exchange result set.</returns>
        /// <exception cref="InvalidOperationException">If the <paramref name="deviceRawData"/> can't be transformed into flash data format.</exception>
        public IDataExchangeResultSet Deserialize(byte[] deviceRawData)
        {
            // Bytes the loader rejects end the call with an exception before any result set
            // exists, so callers never receive a partly filled set for unreadable input.
            if (!_flashDataLoadService.TryLoad(deviceRawData, false, out IFlashData flashData))
            {
                throw new InvalidOperationException("Raw data can't be transformed into flash data format.");
            }

            // One result set collects the entities of every record kind. Each case below appends
            // to it, so groups of entities appear in the order in which the identifiers are
            // reported.
            IDataExchangeResultSet result = _createDataExchangeResultSetService.Create();

            // ToArray fixes the identifier list before any record is read, so the loop works on a
            // snapshot. Each case asks the reader for all records of its identifier at once rather
            // than for a single record.
            foreach (FlashDataRecordIdentifier flashRecordIdentifier in flashData.GetRecordIdentifiers().ToArray())
            {
                // The try covers one identifier at a time, but the catch rethrows. One failing
                // conversion therefore aborts the whole call, and the entities already appended
                // are never returned.
                try
                {
                    switch (flashRecordIdentifier)
                    {
                        // User
                        case FlashDataRecordIdentifier.UserRecord:
                            // Every fixed case takes the same three steps: read all records of
                            // that one identifier as the case's record type, convert them with the
                            // dedicated converter, and append the resulting entities.
                            IEnumerable<UserFlashRecord> userFlashRecords =
                                _flashDataReaderService.Get<UserFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.UserRecord });
                            IEnumerable<User> users = _userConverterService.Convert(userFlashRecords);
                            AppendDataExchangeResultSet(result, users);
                            break;

                        // Device
                        case FlashDataRecordIdentifier.InstrumentInformation:
                            IEnumerable<DeviceInformationFlashRecord> deviceInformationFlashRecords =
                                _flashDataReaderService.Get<DeviceInformationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.InstrumentInformation });
                            IEnumerable<AsagDevice> devices = _deviceInformationConvertService.Convert(deviceInformationFlashRecords);
                            AppendDataExchangeResultSet(result, devices);
                            break;

                        // License
                        case FlashDataRecordIdentifier.LicenseInformation:
                            IEnumerable<LicenseInformationFlashRecord> deviceLicenseFlashRecords =
                                _flashDataReaderService.Get<LicenseInformationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.LicenseInformation });
                            IEnumerable<License> licenses = _deviceLicenseConverterService.Convert(deviceLicenseFlashRecords);
                            AppendDataExchangeResultSet(result, licenses);
                            break;

                        // Patient
                        case FlashDataRecordIdentifier.PatientRecord:
                            IEnumerable<PatientFlashRecord> patientFlashRecords =
                                _flashDataReaderService.Get<PatientFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PatientRecord });
                            IEnumerable<DtoPatientInformation> patients = _patientConverterService.Convert(patientFlashRecords);
                            AppendDataExchangeResultSet(result, patients);
                            break;
                        case FlashDataRecordIdentifier.PatientScreeningInformation:
                            IEnumerable<PatientTodoInformationFlashRecord> patientScreeningFlashRecords =
                                _flashDataReaderService.Get<PatientTodoInformationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PatientScreeningInformation });
                            IEnumerable<PatientScreeningInformation> patientScreenings = _patientScreeningInformationConverterService.Convert(patientScreeningFlashRecords);
                            AppendDataExchangeResultSet(result, patientScreenings);
                            break;
                        case FlashDataRecordIdentifier.PatientStatusRecord:
                            IEnumerable<PatientStatusInformationFlashRecord> patientStatusInformationFlashRecords =
                                _flashDataReaderService.Get<PatientStatusInformationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PatientStatusRecord });
                            IEnumerable<PatientStatusInformation> patientStatuses = _patientStatusInformationConverterService.Convert(patientStatusInformationFlashRecords);
                            AppendDataExchangeResultSet(result, patientStatuses);
                            break;

                        // Comment
                        case FlashDataRecordIdentifier.FreeTextCommentRecord:
                            IEnumerable<FreeTextCommentFlashRecord> freeTextCommentFlashRecords =
                                _flashDataReaderService.Get<FreeTextCommentFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.FreeTextCommentRecord });
                            IEnumerable<FreeTextComment> freeTextComments = _freeTextCommentConverterService.Convert(freeTextCommentFlashRecords);
                            AppendDataExchangeResultSet(result, freeTextComments);
                            break;
                        case FlashDataRecordIdentifier.PredefinedCommentAssociationRecord:
                            IEnumerable<PredefinedCommentAssociationFlashRecord> predefinedCommentAssociationFlashRecords =
                                _flashDataReaderService.Get<PredefinedCommentAssociationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PredefinedCommentAssociationRecord });
                            IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations = _predefinedCommentAssociationConverterService.Convert(predefinedCommentAssociationFlashRecords);
                            AppendDataExchangeResultSet(result, predefinedCommentAssociations);
                            break;

                        // Risk indicator
                        case FlashDataRecordIdentifier.RiskIndicatorAssociationRecord:
                            IEnumerable<RiskIndicatorAssociationFlashRecord> patientRiskFactorFlashRecords =
                                _flashDataReaderService.Get<RiskIndicatorAssociationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.RiskIndicatorAssociationRecord });
                            IEnumerable<PatientRiskIndicator> patientRiskFactors = _patientRiskFactorAssociationConverterService.Convert(patientRiskFactorFlashRecords);
                            AppendDataExchangeResultSet(result, patientRiskFactors);
                            break;

                        // To be ignored
                        case FlashDataRecordIdentifier.MessageOfTheDayRecord:
                        // These two identifiers are dropped silently, without the debug message
                        // that unknown identifiers get.
                        case FlashDataRecordIdentifier.IgnoreMeRecord:
                            break;

                        // Other (eventually test details)
                        default:
                            // Test detail identifiers are recognised only through the reflection
                            // map. Reading Value here is what runs CreateMap on first use, and a
                            // failure inside it is logged there and again by the catch below. The
                            // mapped type only decides whether the identifier is accepted. Reading
                            // and conversion always use TestDetailFlashRecord and the one test
                            // detail converter, whichever test type matched.
                            if (_testFlashRecordToTypesMap.Value.TryGetValue(flashRecordIdentifier, out Type type) && type != null)
                            {
                                IEnumerable<TestDetailFlashRecord> testDetailFlashRecords =
                                    _flashDataReaderService.Get<TestDetailFlashRecord>(flashData, new[] { flashRecordIdentifier });
                                IEnumerable<AudiologyTestInformation> audiologyTestInformation = _testDetailConverterService.Convert(testDetailFlashRecords);
                                AppendDataExchangeResultSet(result, audiologyTestInformation);
                            }
                            else
                            {
                                // The identifier is cast to ushort and printed as four hex digits,
                                // so a value of 42 appears as 0x002A; for a wider value only the
                                // low 16 bits are shown.
                                _logger.Debug($"Skipped flash record with identifier (0x{(ushort)flashRecordIdentifier:X4}).");
                            }

                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Logs the exception and then rethrows with a bare throw, which keeps the
                    // original stack trace for the caller.
                    _logger.Error(ex, "Failure while converting flash data.");
                    throw;
                }
            }

            // When the flash data reports no identifiers, or only ignored ones, this is the empty
            // set from the result set factory.
            return result;
        }

        /// <summary>
        /// Deserializes the device raw data to a data exchange result set asynchronously using a task.
        /// </summary>
        /// <param name="deviceRawData">The raw data from the device.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The data exchange result set.</returns>
        /// <exception cref="InvalidOperationException">If the <paramref name="deviceRawData"/> can't be transformed into flash data format.</exception>
        public async Task<IDataExchangeResultSet> DeserializeAsync(byte[] deviceRawData, CancellationToken cancellationToken)
        {
            // Task.Run moves the synchronous work onto the thread pool. The token is checked only
            // before the work starts: if it is already cancelled, the await throws a
            // TaskCanceledException, but once Deserialize is running it finishes or fails
            // regardless of the token. Exceptions from Deserialize, including the
            // InvalidOperationException for unreadable bytes, surface at the await.
            IDataExchangeResultSet result = await Task.Run(() => Deserialize(deviceRawData), cancellationToken);

            // A null from Deserialize is replaced by a fresh empty result set, so a caller that
            // gets no exception always receives a set object.
            return result ?? _createDataExchangeResultSetService.Create();
        }

        /// <summary>
        /// Deserialize raw data of flash field.
        /// </summary>
        /// <typeparam name="T">The type of the result (a primitive value or decimal).</typeparam>
        /// <param name="fieldRawData">Field raw data.</param>
        /// <returns>The value converted from the raw data or null if the raw data could not be parsed.</returns>
        /// <exception cref="InvalidOperationException">T is not supported!</exception>
        public T? Deserialize<T>(byte[] fieldRawData) where T : struct
        {
            // Bytes the field factory cannot turn into a field give null instead of an exception;
            // this is how callers tell unparsable data apart from an unsupported type.
            if (!_flashDataFieldLoadService.TryCreateFromInstrumentRawData(fieldRawData, out IFlashDataField flashDataField))
            {
                return null;
            }

            // Accepts only primitive types and decimal. Primitives without a case below, such as
            // bool, char or IntPtr, fall to the default branch. Other structs, such as DateTime,
            // reach the throw after the switch. Both paths report the same message.
            if ((typeof(T).IsPrimitive || typeof(T) == typeof(decimal)) && !typeof(T).IsEnum)
            {
                // Each CLR type code is paired with the data exchange type of the same width and
                // signedness; for example, ushort reads the field as UInt16 and sbyte as Int8. The
                // (T?) cast unboxes the converter's result. It succeeds only when that result is
                // null or a boxed value of exactly T, and a null result comes back as a null T?.
                switch (Type.GetTypeCode(typeof(T)))
                {
                    case TypeCode.Byte:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt8, flashDataField.RawData);
                    case TypeCode.SByte:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int8, flashDataField.RawData);
                    case TypeCode.UInt16:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt16, flashDataField.RawData);
                    case TypeCode.UInt32:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt32, flashDataField.RawData);
                    case TypeCode.UInt64:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt64, flashDataField.RawData);
                    case TypeCode.Int16:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int16, flashDataField.RawData);
                    case TypeCode.Int32:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int32, flashDataField.RawData);
                    case TypeCode.Int64:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int64, flashDataField.RawData);
                    // Decimal has no data exchange type of its own, so the field is read as Float.
                    // The overload that also receives typeof(T) is used here because the unboxing
                    // cast only succeeds if the returned value is a boxed decimal.
                    case TypeCode.Decimal:
                        return (T?)_flashToPcDataValueConverterService.GetValue(typeof(T), DataExchangeDataType.Float, flashDataField.RawData);
                    case TypeCode.Double:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Double, flashDataField.RawData);
                    // Float and decimal both read the field as Float; only the decimal case passes
                    // the target type along.
                    case TypeCode.Single:
                        return (T?)_flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Float, flashDataField.RawData);
                    default: throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
                }
            }

            throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
        }

        /// <summary>
        /// Deserialize raw data of flash field.
        /// </summary>
        /// <param name="dataExchangeDataType">Flash field type.</param>
        /// <param name="fieldRawData">Field raw data.</param>
        public string Deserialize(DataExchangeDataType dataExchangeDataType, byte[] fieldRawData)
        {
            // Unlike the generic overload, this one checks for null bytes itself before anything
            // else.
            if (fieldRawData == null)
            {
                throw new ArgumentNullException(nameof(fieldRawData));
            }

            // Only textual field kinds are accepted. Any numeric kind throws
            // ArgumentOutOfRangeException before the bytes are parsed, so a wrong type is reported
            // even for data that would not parse.
            if (dataExchangeDataType != DataExchangeDataType.String && dataExchangeDataType != DataExchangeDataType.Date)
            {
                throw new ArgumentOutOfRangeException(nameof(dataExchangeDataType));
            }

            // Unparsable bytes give null, the same as in the generic overload.
            if (!_flashDataFieldLoadService.TryCreateFromInstrumentRawData(fieldRawData, out IFlashDataField flashDataField))
            {
                return null;
            }

            // The as operator turns any non-string result from the converter into null rather than
            // raising an InvalidCastException. A Date field whose converted value is not a string
            // therefore also comes back as null.
            return _flashToPcDataValueConverterService.GetValue(dataExchangeDataType, flashDataField.RawData) as string;
        }

        /// <summary>
        /// Thin wrapper used by every case in Deserialize; the class constraint matches the
        /// reference-type entity collections that the converters return.
        /// </summary>
        private void AppendDataExchangeResultSet<T>(IDataExchangeResultSet dataExchangeResultSet, IEnumerable<T> entities) where T : class
        {
            dataExchangeResultSet.AddEntityRange(entities);
        }

        /// <summary>
        /// Reads each listed type's own DataExchangeRecordAttribute instances; inherit is false, so
        /// attributes on base types are ignored. It keeps those for the flash record exchange
        /// system that have an identifier and maps that identifier to the type, so a type with
        /// several such attributes yields several keys. Convert.ToUInt32 parses the identifier
        /// before the enum cast, so an identifier that is not convertible or is out of range
        /// throws. A second type with the same identifier also throws, because ToDictionary rejects
        /// duplicate keys.
        /// </summary>
        private Dictionary<FlashDataRecordIdentifier, Type> CreateMap()
        {
            try
            {
                return DirectTestDataConversionTypes
                    .SelectMany(t =>
                        t?.GetCustomAttributes(typeof(DataExchangeRecordAttribute), false)
                            .Cast<DataExchangeRecordAttribute>()
                            .Where(dra => dra != null && dra.DataExchangeSystem == DataExchangeSystem.PathFlashDataRecord && dra.Identifier != null)
                            .Select(dra => new { FlashRecordIdentifier = (FlashDataRecordIdentifier)Convert.ToUInt32(dra.Identifier), Type = t })
                    )
                    .Where(k => k != null && k.Type != null)
                    .ToDictionary(k => k.FlashRecordIdentifier, t => t.Type);
            }
            catch (Exception ex)
            {
                // Rethrowing lets the Lazy field cache the exception. The message names duplicate
                // identifiers as one possible cause, but conversion failures of an identifier end
                // up here too.
                _logger.Error(ex, "Falure while creating map to parse flash data. Possible duplicate record identifier?");
                throw;
            }
        }
    }
}
