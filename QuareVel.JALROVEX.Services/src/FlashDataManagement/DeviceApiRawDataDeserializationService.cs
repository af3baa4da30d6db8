/*
 * Turns a device raw flash image into a data exchange result set, and decodes single flash fields
 * into numbers or strings. The whole-image path loads the bytes into flash data and walks the
 * record identifiers it contains. For each known identifier it reads all records of that kind and
 * adds them to one shared result set. License records pass through a converter before they are
 * added, and identifiers without a case are skipped. The two field overloads share the
 * field-creation service and the value converter, and both return null when a field cannot be
 * built. The async variant runs the synchronous image path on a worker thread.
 */
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Dpoae;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.LicenseManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.SiteManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataFields;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.DataExchangeResultSets;

namespace QuareVel.JALROVEX.Services.FlashDataManagement
{
    /// <summary>
    ///     This service deserializes the device flash memory into a transfer container for data exchange with
    ///     a client system.
    /// </summary>
    internal sealed class DeviceApiRawDataDeserializationService : IDeserializeDeviceRawDataService
    {
        /// <summary>
        /// Creates the result set that Deserialize fills, and the empty set that DeserializeAsync
        /// returns in place of a null result.
        /// </summary>
        private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;
        /// <summary>
        /// Turns license information records into the device license records that reach the result
        /// set instead of the records as read.
        /// </summary>
        private readonly IConvertDeviceLicenseInformationFlashRecordService _deviceLicenseConverterService;
        /// <summary>
        /// Builds a field record from raw field bytes; both field-decoding overloads depend on it
        /// and return null when it fails.
        /// </summary>
        private readonly ICreateFlashDataFieldService _flashDataFieldLoadService;
        /// <summary>
        /// Parses a whole raw image into flash data; this must succeed before any record can be
        /// read.
        /// </summary>
        private readonly ILoadFlashDataService _flashDataLoadService;
        /// <summary>
        /// Reads typed records for the given identifiers out of already loaded flash data.
        /// </summary>
        private readonly IFlashDataReaderService _flashDataReaderService;
        /// <summary>
        /// Converts a field's raw bytes into a value for a given data exchange type; the choice of
        /// type decides how the bytes are read.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;

        /// <summary>
        /// Each dependency is checked for null here, so a missing registration fails at
        /// construction rather than partway through a deserialization.
        /// </summary>
        public DeviceApiRawDataDeserializationService(ILoadFlashDataService flashDataLoadService, IFlashDataReaderService flashDataReaderService, ICreateFlashDataFieldService flashDataFieldLoadService, IConvertFlashToPcDataValueService flashToPcDataValueConverterService, IConvertDeviceLicenseInformationFlashRecordService deviceLicenseConverterService, ICreateDataExchangeResultSetService createDataExchangeResultSetService)
        {
            _flashDataLoadService = flashDataLoadService ?? throw new ArgumentNullException(nameof(flashDataLoadService));
            _flashDataReaderService = flashDataReaderService ?? throw new ArgumentNullException(nameof(flashDataReaderService));
            _flashDataFieldLoadService = flashDataFieldLoadService ?? throw new ArgumentNullException(nameof(flashDataFieldLoadService));
            _flashToPcDataValueConverterService = flashToPcDataValueConverterService ?? throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
            _deviceLicenseConverterService = deviceLicenseConverterService ?? throw new ArgumentNullException(nameof(deviceLicenseConverterService));
            _createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));
        }

        /// <summary>
        /// Throws InvalidOperationException when the image cannot be loaded. Otherwise it returns
        /// the filled result set, which holds nothing when no identifier matches a case.
        /// </summary>
        public IDataExchangeResultSet Deserialize(byte[] deviceRawData)
        {
            // Loading runs before the result set is created, so a bad image throws and never
            // yields a partially filled result.
            if (!_flashDataLoadService.TryLoad(deviceRawData, false, out var flashData))
            {
                throw new InvalidOperationException("Raw data can't be transformed into flash data format.");
            }

            var result = _createDataExchangeResultSetService.Create();
            /*
             * Keep sync in sequence with DataCardDownloadTransactionDataFile2 and Device/flash.c
             * Append result set data in order how response must be imported.
             * E.g. A patient need a valid facility and location type.
             * - FacilityFlashRecord
             * - LocationTypeFlashRecord
             * - PatientFlashRecord
             */
            foreach (var recordIdentifier in flashData.GetRecordIdentifiers())
            // ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
            {
                // Appends happen in the order GetRecordIdentifiers yields, not in the order of the
                // cases below. An identifier with no case falls through and adds nothing. Each
                // case reads every record of its kind in one call, so a repeated identifier would
                // read and append that kind a second time.
                switch ((FlashDataRecordIdentifier)recordIdentifier)
                {

                    /*
                     * Tests
                     */
                    // 32991
                    case FlashDataRecordIdentifier.DpoaeScreeningPreset:
                        // Each case passes only its own identifier, so the reader returns just the
                        // records of that kind, typed as the given record class.
                        var audiometerTestResultRecords = _flashDataReaderService.Get<Type1077DpoaeScreeningPreset>(flashData, new[] { FlashDataRecordIdentifier.DpoaeScreeningPreset });
                        AppendDataExchangeResultSet(result, audiometerTestResultRecords);
                        break;

                    /*
                     * User
                     */
                    case FlashDataRecordIdentifier.UserRecord:
                        var userFlashRecords = _flashDataReaderService.Get<UserFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.UserRecord });
                        AppendDataExchangeResultSet(result, userFlashRecords);
                        break;
                    case FlashDataRecordIdentifier.UserProfile:
                        var userProfileFlashRecords = _flashDataReaderService.Get<UserProfileFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.UserProfile });
                        AppendDataExchangeResultSet(result, userProfileFlashRecords);
                        break;


                    /*
                     * Site
                     */
                    // 41216
                    case FlashDataRecordIdentifier.FacilityRecord:
                        // Facility and location type records are appended as soon as their
                        // identifiers come up. Patients that refer to them depend on those
                        // identifiers coming earlier in the sequence.
                        var facilityFlashRecords = _flashDataReaderService.Get<FacilityFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.FacilityRecord });
                        AppendDataExchangeResultSet(result, facilityFlashRecords);
                        break;
                    // 41472
                    case FlashDataRecordIdentifier.LocationTypeRecord:
                        var locationTypeFlashRecords = _flashDataReaderService.Get<LocationTypeFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.LocationTypeRecord });
                        AppendDataExchangeResultSet(result, locationTypeFlashRecords);
                        break;

                    /*
                     * Device
                     */
                    // 30464
                    case FlashDataRecordIdentifier.InstrumentInformation:
                        var deviceInformationRecords = _flashDataReaderService.Get<DeviceInformationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.InstrumentInformation });
                        AppendDataExchangeResultSet(result, deviceInformationRecords);
                        break;
                    // 41056
                    case FlashDataRecordIdentifier.InstrumentConfiguration:
                        var deviceConfigurationRecords = _flashDataReaderService.Get<DeviceConfigurationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.InstrumentConfiguration });
                        AppendDataExchangeResultSet(result, deviceConfigurationRecords);
                        break;

                    /*
                     * License
                     */
                    // 53248
                    case FlashDataRecordIdentifier.LicenseInformation:
                        var licenseInformationRecords = _flashDataReaderService.Get<LicenseInformationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.LicenseInformation });
                        // License records are the one kind not appended as read. Only the
                        // converted device license records are added to the result set.
                        var deviceLicenseRecords = _deviceLicenseConverterService.Convert(licenseInformationRecords);
                        AppendDataExchangeResultSet(result, deviceLicenseRecords);
                        break;

                    /*
                     * RiskIndicator
                     */
                    // 30720
                    case FlashDataRecordIdentifier.RiskIndicatorRecord:
                        var riskIndicatorRecords = _flashDataReaderService.Get<RiskIndicatorFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.RiskIndicatorRecord });
                        AppendDataExchangeResultSet(result, riskIndicatorRecords);
                        break;

                    /*
                     * Comment
                     */
                    // 29696
                    case FlashDataRecordIdentifier.PredefinedCommentRecord:
                        var predefinedCommentRecords = _flashDataReaderService.Get<PredefinedCommentFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PredefinedCommentRecord });
                        AppendDataExchangeResultSet(result, predefinedCommentRecords);
                        break;

                    /*
                     * Patient
                     */

                    // 41040
                    case FlashDataRecordIdentifier.PatientFieldSetupRecord:
                        var patientConfigurationRecords = _flashDataReaderService.Get<PatientConfigurationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PatientFieldSetupRecord });
                        AppendDataExchangeResultSet(result, patientConfigurationRecords);
                        break;
                    // 28928
                    case FlashDataRecordIdentifier.PatientRecord:
                        var patientFlashRecords = _flashDataReaderService.Get<PatientFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PatientRecord });
                        AppendDataExchangeResultSet(result, patientFlashRecords);
                        break;
                    // 30752
                    case FlashDataRecordIdentifier.PatientScreeningInformation:
                        var patientTodoInformationFlashRecords = _flashDataReaderService.Get<PatientTodoInformationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PatientScreeningInformation });
                        AppendDataExchangeResultSet(result, patientTodoInformationFlashRecords);
                        break;
                    // 53504
                    case FlashDataRecordIdentifier.PatientStatusRecord:
                        var patientStatusInformationFlashRecords = _flashDataReaderService.Get<PatientStatusInformationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PatientStatusRecord });
                        AppendDataExchangeResultSet(result, patientStatusInformationFlashRecords);
                        break;

                    /*
                     * Comment
                     */
                    // 29952
                    case FlashDataRecordIdentifier.FreeTextCommentRecord:
                        var freeTextCommentFlashRecords = _flashDataReaderService.Get<FreeTextCommentFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.FreeTextCommentRecord });
                        AppendDataExchangeResultSet(result, freeTextCommentFlashRecords);
                        break;
                    // 30208
                    case FlashDataRecordIdentifier.PredefinedCommentAssociationRecord:
                        // Association records are appended in identifier order like the rest;
                        // nothing in this method checks that the records they point to were
                        // appended first.
                        var predefinedCommentAssociationFlashRecords = _flashDataReaderService.Get<PredefinedCommentAssociationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.PredefinedCommentAssociationRecord });
                        AppendDataExchangeResultSet(result, predefinedCommentAssociationFlashRecords);
                        break;

                    /*
                     * RiskIndicator
                     */
                    // 30736
                    case FlashDataRecordIdentifier.RiskIndicatorAssociationRecord:
                        var riskIndicatorAssociationFlashRecords = _flashDataReaderService.Get<RiskIndicatorAssociationFlashRecord>(flashData, new[] { FlashDataRecordIdentifier.RiskIndicatorAssociationRecord });
                        AppendDataExchangeResultSet(result, riskIndicatorAssociationFlashRecords);
                        break;

                    // 32980
                    case FlashDataRecordIdentifier.AlgoAbrRecord:
                        var testInformationRecords = _flashDataReaderService.Get<AlgoAbrTestInformation>(flashData, new[] { FlashDataRecordIdentifier.AlgoAbrRecord });
                        AppendDataExchangeResultSet(result, testInformationRecords);
                        break;
                }
            }

            // The set is returned even when no case matched, so callers get an empty set rather
            // than an error for images with only unknown records.
            return result;
        }

        /// <summary>
        /// Runs the synchronous Deserialize on the thread pool. The token can only prevent the work
        /// from starting, because Deserialize takes no token. A load failure surfaces as
        /// InvalidOperationException when the task is awaited.
        /// </summary>
        public async Task<IDataExchangeResultSet> DeserializeAsync(byte[] deviceRawData, CancellationToken cancellationToken)
        {
            var result = await Task.Run(() => Deserialize(deviceRawData), cancellationToken);
            // A null result is replaced by a fresh empty set, so callers of the async path get an
            // empty set rather than null.
            return result ?? _createDataExchangeResultSetService.Create();
        }

        /// <summary>
        /// Decodes one field into a primitive numeric type or decimal. It returns null when the field
        /// cannot be created from the raw data, and throws for enums and for types with no case below.
        /// </summary>
        public T? Deserialize<T>(byte[] fieldRawData) where T : struct
        {
            // Field creation is checked before the type, so for bytes that cannot form a field
            // even an unsupported T returns null instead of throwing.
            if (!_flashDataFieldLoadService.TryCreateFromInstrumentRawData(fieldRawData, out var dataCardDownloadTransactionDataFieldRecord))
            {
                return null;
            }

            object? value;
            // Decimal passes this check although it is not primitive. Boolean and Char are
            // primitive but have no case below, so they reach the default branch and throw.
            if ((typeof(T).IsPrimitive || typeof(T) == typeof(decimal)) && !typeof(T).IsEnum)
            {
                switch (Type.GetTypeCode(typeof(T)))
                {
                    case TypeCode.Byte:
                        // Each case maps the CLR type to the data exchange type of the same width
                        // and signedness, e.g. Byte to UInt8 and Int64 to Int64. RawData is
                        // asserted non-null on the basis that field creation succeeded.
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt8, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.SByte:
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int8, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.UInt16:
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt16, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.UInt32:
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt32, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.UInt64:
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt64, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.Int16:
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int16, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.Int32:
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int32, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.Int64:
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int64, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.Decimal:
                        // Decimal reads the field as Float, and it is the only case that also
                        // passes typeof(T) to the converter.
                        value = _flashToPcDataValueConverterService.GetValue(typeof(T), DataExchangeDataType.Float, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.Double:
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Double, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    case TypeCode.Single:
                        // Single also reads Float, but uses the overload without a target type, so
                        // the converter's own result type decides what is returned.
                        value = _flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Float, dataCardDownloadTransactionDataFieldRecord!.RawData!);
                        break;
                    default:
                        // Primitive types without a case, for example Boolean, Char or
                        // native-sized integers, end up here.
                        throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
                }
            }
            else
            {
                throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
            }

            // The cast unboxes value into T?. A null value gives null, while a boxed value whose
            // runtime type differs from T throws InvalidCastException, e.g. a boxed Int64 when T
            // is Int32.
            return (T?)value;
        }

        /// <summary>
        /// Unlike the generic overload, null raw data is rejected up front. Only the two string
        /// types are accepted, and any other type throws before a field is created.
        /// </summary>
        public string? Deserialize(DataExchangeDataType dataExchangeDataType, byte[] fieldRawData)
        {
            if (fieldRawData is null)
            {
                throw new ArgumentNullException(nameof(fieldRawData));
            }

            if (dataExchangeDataType != DataExchangeDataType.StringAscii && dataExchangeDataType != DataExchangeDataType.String)
            {
                throw new ArgumentOutOfRangeException(nameof(dataExchangeDataType));
            }

            // A field that cannot be created yields null, matching the generic overload.
            if (!_flashDataFieldLoadService.TryCreateFromInstrumentRawData(fieldRawData, out var dataCardDownloadTransactionDataFieldRecord))
            {
                return null;
            }

            // The as cast yields null instead of throwing when the converter returns something
            // that is not a string.
            return _flashToPcDataValueConverterService.GetValue(dataExchangeDataType, dataCardDownloadTransactionDataFieldRecord!.RawData!) as string;
        }

        /// <summary>
        /// Adds the whole sequence to the shared result set in one call. Every switch case in
        /// Deserialize passes a record sequence here.
        /// </summary>
        private void AppendDataExchangeResultSet<T>(IDataExchangeResultSet dataExchangeResultSet, IEnumerable<T> entities) where T : class
        {
            dataExchangeResultSet.AddEntityRange(entities);
        }
    }
}
