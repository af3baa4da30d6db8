/*
 * Turns a raw byte image from a device into a data exchange result set, and also decodes single
 * raw fields into numbers or strings. The full-image path loads the bytes as flash data, lists its
 * record identifiers and handles each identifier on a parallel worker. Identifiers with a
 * dedicated converter are read as their flash record type and converted to entities; identifiers
 * claimed by one of the listed test information types are read straight into that type; all others
 * are skipped. Every worker adds to one shared result set, which is returned after all identifiers
 * are handled. The field paths build a flash data field from the bytes and pass its payload to a
 * value converter, using a data exchange type picked from the requested C# type or given by the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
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
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.LicenseManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataFields;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.UserManagement.Model;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;


namespace QuareVel.JALROVEX.Services.FlashDataManagement
{
    /// <summary>
    /// Per-call state lives in locals of Deserialize; besides the injected services, the only
    /// instance state is the lazily built identifier-to-type map.
    /// </summary>
    internal sealed class DeviceRawDataDeserializationService : IDeserializeDeviceRawDataService
    {
        #region Fields

        /// <summary>
        /// Test information types whose flash records are used as entities without a converter
        /// service. CreateMap reads each type's own DataExchangeRecordAttribute entries for the
        /// flash record system and maps each identifier found to that type, so listing a type here
        /// is what lets the default branch of Deserialize handle its identifier. The identifier
        /// goes through Convert.ToUInt32 and a cast, so an attribute identifier of 0x0201 becomes
        /// the enum value 513. A listed type with no matching attribute adds nothing, and its
        /// records are logged and skipped.
        /// </summary>
        private static readonly IEnumerable<Type> DirectConversionTypes = new List<Type>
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
        /// Used only for the debug entry written when a record identifier has no handler.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Turns the whole raw image into flash data at the start of Deserialize.
        /// </summary>
        private readonly ILoadFlashDataService _flashDataLoadService;
        /// <summary>
        /// Reads the records for given identifiers from loaded flash data, either as a fixed
        /// generic record type or as a type taken from the map.
        /// </summary>
        private readonly IFlashDataReaderService _flashDataReaderService;
        /// <summary>
        /// Builds a single flash data field from raw bytes for the two field-level Deserialize
        /// overloads.
        /// </summary>
        private readonly ICreateFlashDataFieldService _flashDataFieldLoadService;
        /// <summary>
        /// Decodes a field payload into a boxed value or a string for a chosen data exchange type.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;

        /// <summary>
        /// Each converter from here on turns the flash records of one identifier into entities;
        /// only the explicit switch cases in Deserialize use them, never the default branch.
        /// </summary>
        private readonly IConvertPatientService _patientConverterService;
        private readonly IConvertPatientStatusInformationService _patientStatusInformationConverterService;
        private readonly IConvertFreeTextCommentService _freeTextCommentConverterService;
        private readonly IConvertPredefinedCommentAssociationService _predefinedCommentAssociationConverterService;
        private readonly IConvertPatientRiskFactorAssociationService _patientRiskFactorAssociationConverterService;

        private readonly IConvertDeviceInformationService _deviceInformationConverterService;
        private readonly IConvertDeviceLicenseInformationFlashRecordService _deviceLicenseConverterService;
        private readonly IConvertUserService _userConverterService;

        /// <summary>
        /// Supplies the empty result set that a single Deserialize call fills.
        /// </summary>
        private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;

        /// <summary>
        /// Built on first use by the default branch, not in the constructor. The default Lazy mode
        /// runs CreateMap once even when several parallel iterations reach that branch together,
        /// and if CreateMap throws, the same exception is rethrown on every later access.
        /// </summary>
        private readonly Lazy<Dictionary<FlashDataRecordIdentifier, Type>> _flashRecordToTypesMap = 
            new Lazy<Dictionary<FlashDataRecordIdentifier, Type>>(CreateMap);

        #endregion

        /// <summary>
        /// Each stored service is checked for null and rejected with ArgumentNullException naming
        /// its parameter; logFactoryService is not stored, only used to create the logger.
        /// </summary>
        public DeviceRawDataDeserializationService(
            ILogFactoryService logFactoryService,
            ILoadFlashDataService flashDataLoadService,
            IFlashDataReaderService flashDataReaderService,
            ICreateFlashDataFieldService flashDataFieldLoadService,
            IConvertFlashToPcDataValueService flashToPcDataValueConverterService,
            IConvertPatientService patientConverterService,
            IConvertPatientStatusInformationService patientStatusInformationConverterService,
            IConvertFreeTextCommentService freeTextCommentConverterService,
            IConvertPredefinedCommentAssociationService predefinedCommentAssociationConverterService,
            IConvertPatientRiskFactorAssociationService patientRiskFactorAssociationConverterService,
            IConvertDeviceInformationService deviceInformationConverterService,
            IConvertDeviceLicenseInformationFlashRecordService deviceLicenseConverterService,
            IConvertUserService userConverterService,
            ICreateDataExchangeResultSetService createDataExchangeResultSetService)
        {
            _flashDataLoadService = flashDataLoadService ?? throw new ArgumentNullException(nameof(flashDataLoadService));
            _flashDataReaderService = flashDataReaderService ?? throw new ArgumentNullException(nameof(flashDataReaderService));
            _flashDataFieldLoadService = flashDataFieldLoadService ?? throw new ArgumentNullException(nameof(flashDataFieldLoadService));
            _flashToPcDataValueConverterService = flashToPcDataValueConverterService ?? throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
            _patientConverterService = patientConverterService ?? throw new ArgumentNullException(nameof(patientConverterService));
            _patientStatusInformationConverterService = patientStatusInformationConverterService ?? throw new ArgumentNullException(nameof(patientStatusInformationConverterService));
            _freeTextCommentConverterService = freeTextCommentConverterService ?? throw new ArgumentNullException(nameof(freeTextCommentConverterService));
            _predefinedCommentAssociationConverterService = predefinedCommentAssociationConverterService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationConverterService));
            _patientRiskFactorAssociationConverterService = patientRiskFactorAssociationConverterService ?? throw new ArgumentNullException(nameof(patientRiskFactorAssociationConverterService));
            _deviceInformationConverterService = deviceInformationConverterService ?? throw new ArgumentNullException(nameof(deviceInformationConverterService));
            _deviceLicenseConverterService = deviceLicenseConverterService ?? throw new ArgumentNullException(nameof(deviceLicenseConverterService));
            _userConverterService = userConverterService ?? throw new ArgumentNullException(nameof(userConverterService));
            _createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #region Functions

        /// <inheritdoc />
        public Task<IDataExchangeResultSet> DeserializeAsync(byte[] deviceRawData, CancellationToken cancellationToken) =>
            Task.Run(() => Deserialize(deviceRawData), cancellationToken);

        /// <inheritdoc />
        public IDataExchangeResultSet Deserialize(byte[] deviceRawData)
        {
            // When the image cannot be loaded, nothing is parsed and no result set is created; the
            // caller gets InvalidOperationException instead of an empty set.
            if (!_flashDataLoadService.TryLoad(deviceRawData, false, out var flashData))
            {
                throw new InvalidOperationException("Raw data can't be transformed into flash data format.");
            }

            // Created once per call and shared by all parallel iterations below, each of which
            // adds its converted entities to it.
            var dataExchangeResultSet = _createDataExchangeResultSetService.Create();

            // The identifiers are copied into a list before the loop starts, so the parallel
            // workers iterate a fixed collection. Nothing here removes duplicates, so an
            // identifier listed twice would have its records read and appended twice.
            var flashDataRecords = flashData
                .GetRecordIdentifiers()
                .ToList();

            // One iteration per record identifier, run in no fixed order, so the order in which
            // record groups are appended is not determined. An exception in any iteration is
            // collected by Parallel.ForEach and surfaces after the loop as an AggregateException,
            // so Deserialize then returns no result set.
            Parallel.ForEach(flashDataRecords, (flashDataRecordType) =>
            {
                try
                {
                    // The listed identifier is cast to the enum without a range check; a value
                    // with no named member still reaches the default branch and is decided by the
                    // type map.
                    var flashDataRecordIdentifier = (FlashDataRecordIdentifier) flashDataRecordType;

                    // Identifiers with a dedicated converter are matched first, the two ignored
                    // kinds are dropped, and everything else falls to the map lookup.
                    switch (flashDataRecordIdentifier)
                    {
                        case FlashDataRecordIdentifier.UserRecord:
                        {
                            // The one-element identifier array limits the read to this record
                            // kind; each case below repeats the pattern with its own record type
                            // and converter.
                            var flashRecords = _flashDataReaderService.Get<UserFlashRecord>(flashData,
                                new[] {FlashDataRecordIdentifier.UserRecord});
                            // The converted entities are added to the shared set as one range per
                            // identifier.
                            var entities = _userConverterService.Convert(flashRecords);
                            AppendDataExchangeResultSet(dataExchangeResultSet, entities);
                        }
                            break;
                        case FlashDataRecordIdentifier.InstrumentInformation:
                        {
                            var flashRecords =
                                _flashDataReaderService.Get<DeviceInformationFlashRecord>(flashData,
                                    new[] {FlashDataRecordIdentifier.InstrumentInformation});
                            var entities = _deviceInformationConverterService.Convert(flashRecords);
                            AppendDataExchangeResultSet(dataExchangeResultSet, entities);
                        }

                            break;
                        case FlashDataRecordIdentifier.LicenseInformation:
                        {
                            var flashRecords =
                                _flashDataReaderService.Get<LicenseInformationFlashRecord>(flashData,
                                    new[] {FlashDataRecordIdentifier.LicenseInformation});
                            var entities = _deviceLicenseConverterService.Convert(flashRecords);
                            AppendDataExchangeResultSet(dataExchangeResultSet, entities);
                        }
                            break;
                        case FlashDataRecordIdentifier.PatientRecord:
                        {
                            var flashRecords =
                                _flashDataReaderService.Get<PatientFlashRecord>(flashData,
                                    new[] { FlashDataRecordIdentifier.PatientRecord });
                            var entities = _patientConverterService.Convert(flashRecords);
                            AppendDataExchangeResultSet(dataExchangeResultSet, entities);
                        }

                            break;
                        case FlashDataRecordIdentifier.PatientStatusRecord:
                        {
                            var flashRecords =
                                _flashDataReaderService.Get<PatientStatusInformationFlashRecord>(flashData,
                                    new[] { FlashDataRecordIdentifier.PatientStatusRecord });
                            var entities = _patientStatusInformationConverterService.Convert(flashRecords);
                            AppendDataExchangeResultSet(dataExchangeResultSet, entities);
                        }

                            break;
                        case FlashDataRecordIdentifier.FreeTextCommentRecord:
                        {
                            var flashRecords =
                                _flashDataReaderService.Get<FreeTextCommentFlashRecord>(flashData,
                                    new[] { FlashDataRecordIdentifier.FreeTextCommentRecord });
                            var entities = _freeTextCommentConverterService.Convert(flashRecords);
                            AppendDataExchangeResultSet(dataExchangeResultSet, entities);
                        }

                            break;
                        case FlashDataRecordIdentifier.PredefinedCommentAssociationRecord:
                        {
                            var flashRecords =
                                _flashDataReaderService.Get<PredefinedCommentAssociationFlashRecord>(flashData,
                                    new[] { FlashDataRecordIdentifier.PredefinedCommentAssociationRecord });
                            var entities = _predefinedCommentAssociationConverterService.Convert(flashRecords);
                            AppendDataExchangeResultSet(dataExchangeResultSet, entities);
                        }

                            break;

                        case FlashDataRecordIdentifier.RiskIndicatorAssociationRecord:
                        {
                            var flashRecords =
                                _flashDataReaderService.Get<RiskIndicatorAssociationFlashRecord>(flashData,
                                    new[] { FlashDataRecordIdentifier.RiskIndicatorAssociationRecord });
                            var entities = _patientRiskFactorAssociationConverterService.Convert(flashRecords);
                            AppendDataExchangeResultSet(dataExchangeResultSet, entities);
                        }

                            break;
                        // Unlike unmapped identifiers in the default branch, these are dropped
                        // without a debug entry.
                        case FlashDataRecordIdentifier.MessageOfTheDayRecord:
                        case FlashDataRecordIdentifier.IgnoreMeRecord:
                            // Nop. Those records are not supported on PC side due to FAT file size limitations.
                            break;
                        // Handles test information records: the map decides the record type, and
                        // the records read are themselves the entities, so no converter runs.
                        default:
                        {
                            // An identifier is handled only if some listed type claims it through
                            // its attribute and the mapped type is not null; otherwise it is
                            // skipped.
                            if (_flashRecordToTypesMap.Value.TryGetValue(flashDataRecordIdentifier, out var flashRecordType) &&
                                flashRecordType != null)
                            {
                                // The non-generic Get takes the record type at run time, because
                                // the map yields a Type rather than a compile-time type argument.
                                var flashRecords =
                                    _flashDataReaderService.Get(flashRecordType, flashData,
                                        new List<FlashDataRecordIdentifier>
                                        {
                                            flashDataRecordIdentifier
                                        });

                                // The records read are added to the result set unchanged.
                                AppendDataExchangeResultSet(dataExchangeResultSet, flashRecords);
                            }
                            else
                            {
                                // The X4 format pads to at least four upper-case hex digits, so
                                // identifier value 0x2A is logged as 0x002A.
                                _logger.Debug(
                                    $"The record identifier \"0x{(ushort)flashDataRecordIdentifier:X4}\" is not supported and data record is skipped.");
                            }
                        }

                            break;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            });

            // Parallel.ForEach blocks until every iteration ends, so the set is complete when it
            // is returned.
            return dataExchangeResultSet;
        }

        /// <summary>
        /// Thin generic wrapper so that every branch adds entities the same way; T only needs to be
        /// a reference type.
        /// </summary>
        private void AppendDataExchangeResultSet<T>(IDataExchangeResultSet dataExchangeResultSet, IEnumerable<T> entities)
            where T : class
        {
            dataExchangeResultSet.AddEntityRange(entities);
        }

        /// <inheritdoc />
        public T? Deserialize<T>(byte[] fieldRawData)
            where T: struct
        {
            // A field that cannot be built from the bytes yields null rather than an exception, so
            // null means either no field or no value.
            if (!_flashDataFieldLoadService.TryCreateFromInstrumentRawData(fieldRawData, out var flashDataField))
            {
                return null;
            }

            // Only primitive, non-enum target types and decimal get past this check. Enums, bool,
            // char and any type without a case below throw InvalidOperationException.
            var value = (typeof(T).IsPrimitive || typeof(T) == typeof(decimal)) && !typeof(T).IsEnum
                ? Type.GetTypeCode(typeof(T)) switch
                {
                     TypeCode.Byte => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt8, flashDataField.RawData),
                     TypeCode.SByte => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int8, flashDataField.RawData),
                     TypeCode.UInt16 => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt16, flashDataField.RawData),
                     TypeCode.UInt32 => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt32, flashDataField.RawData),
                     TypeCode.UInt64 => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt64, flashDataField.RawData),
                     TypeCode.Int16 => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int16, flashDataField.RawData),
                     TypeCode.Int32 => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int32, flashDataField.RawData),
                     TypeCode.Int64 => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int64, flashDataField.RawData),
                     TypeCode.Decimal => _flashToPcDataValueConverterService.GetValue(typeof(T), DataExchangeDataType.Float, flashDataField.RawData),
                     TypeCode.Double => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Double, flashDataField.RawData),
                     TypeCode.Single => _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Float, flashDataField.RawData),
                    _ => throw new InvalidOperationException($"Type {typeof(T)} is not supported!")
                }
                : throw new InvalidOperationException($"Type {typeof(T)} is not supported!");

            // The boxed result is unboxed to T?, which works only when GetValue returns either
            // null or a boxed value of exactly T; null gives a null result. For decimal, the
            // converter is asked for a Float field and is also given typeof(T), so it can return a
            // boxed decimal; for int, the Int32 case gives an int? holding the decoded value.
            return (T?) value;
        }

        /// <inheritdoc />
        public string? Deserialize(DataExchangeDataType dataExchangeDataType, byte[] fieldRawData)
        {
            // Unlike the generic overload, null input is rejected here before the field service is
            // called.
            if (fieldRawData == null)
            {
                throw new ArgumentNullException(nameof(fieldRawData));
            }

            // Only the two string data types are accepted; a numeric type throws
            // ArgumentOutOfRangeException, even when the bytes would form a valid field.
            if (dataExchangeDataType != DataExchangeDataType.String && dataExchangeDataType != DataExchangeDataType.StringAscii)
            {
                throw new ArgumentOutOfRangeException(nameof(dataExchangeDataType));
            }

            // A field that cannot be built from the bytes gives null rather than an exception.
            if (!_flashDataFieldLoadService.TryCreateFromInstrumentRawData(fieldRawData, out var flashDataField))
            {
                return null;
            }

            // The caller's string type is passed through unchanged, so String and StringAscii
            // decoding is left to the value converter.
            var value = _flashToPcDataValueConverterService.GetValue(dataExchangeDataType, flashDataField.RawData);

            // If the converter returns anything other than a string, the as cast gives null
            // instead of throwing.
            return value as string;
        }

        /// <summary>
        ///   Creates the map between a flash record identifier and all objects which are decorated
        ///   by the attribute <see cref="DataExchangeRecordAttribute"/>.
        /// </summary>
        /// <returns>
        ///   The map between flash record identifier and object type.
        /// </returns>
        private static Dictionary<FlashDataRecordIdentifier, Type> CreateMap()
        {
            // ToDictionary throws ArgumentException if two listed types carry Asag attributes with
            // the same identifier, so every identifier may be claimed by only one type. Only
            // attributes for DataExchangeSystem.PathFlashDataRecord count, and inherited attributes are left out
            // so a base type's identifier is not claimed twice.
            return DirectConversionTypes
                .SelectMany(t => t?.GetCustomAttributes(typeof(DataExchangeRecordAttribute), false)
                    .Cast<DataExchangeRecordAttribute>()
                    .Where(item => item != null && item.DataExchangeSystem == DataExchangeSystem.PathFlashDataRecord && item.Identifier != null) 
                    .Select(dra => new

                    {
                        FlashRecordIdentifier = (FlashDataRecordIdentifier)Convert.ToUInt32(dra.Identifier), 
                        Type = t, 

                    }))
                .Where(item => item is { FlashRecordIdentifier: var _, Type: not null })
                .ToDictionary(k => k.FlashRecordIdentifier, v => v.Type);
        }

        #endregion
    }
}
