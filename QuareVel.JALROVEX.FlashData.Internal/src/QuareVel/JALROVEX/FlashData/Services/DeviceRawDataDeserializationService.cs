/*
 * Turns a device's raw flash memory image into a DataExchangeResultSet, and separately decodes a
 * single raw field into a nullable primitive value. The bulk path loads the bytes once through the
 * load service, then walks the record identifiers found in the image in parallel. For each known
 * identifier, the reader service reads the records into a device model. Where a converter step
 * exists they are mapped to PC-side entities, and each batch is appended to one shared result set.
 * The field path builds a flash field from the raw bytes and passes it to the value converter,
 * with a data type chosen from the requested .NET type. Neither path keeps state between calls
 * beyond the injected services.
 */
namespace QuareVel.JALROVEX.FlashData.Services {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Internal.Model.Records.Configuration;
    using QuareVel.AudiologyTestManagement.Model.Abr;
    using QuareVel.AudiologyTestManagement.Model.Assr;
    using QuareVel.AudiologyTestManagement.Model.Basd;
    using QuareVel.AudiologyTestManagement.Model.DpoaeDiagnostic;
    using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
    using QuareVel.AudiologyTestManagement.Model.Etf;
    using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
    using QuareVel.AudiologyTestManagement.Model.Magic.Screen;
    using QuareVel.AudiologyTestManagement.Model.Match;
    using QuareVel.AudiologyTestManagement.Model.Maus;
    using QuareVel.AudiologyTestManagement.Model.Mire;
    using QuareVel.AudiologyTestManagement.Model.Pta;
    using QuareVel.AudiologyTestManagement.Model.Reflex;
    using QuareVel.AudiologyTestManagement.Model.Sun;
    using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
    using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
    using QuareVel.AudiologyTestManagement.Model.Tymp;
    using QuareVel.AudiologyTestManagement.Model.Ust;
    using QuareVel.CommentManagement.Model;
    using QuareVel.JALROVEX.FlashData.Contracts.Services;
    using Internal.Contracts.Services.FlashDataFields;
    using Internal.Contracts.Model;
    using Internal.Contracts.Services;
    using Internal.Contracts.Services.FlashDataRecords;
    using Internal.Model.Records;
    using InstrumentManagement.Model;
    using InstrumentManagement.Model.Platform.Sentiero;
    using DataExchangeManagement.Extentsions.DataExchangeResultSets;
    using DataExchangeManagement.Model;
    using DataExchangeManagement.Model.DataExchangeResultSets;
    using FlashDataManagement.Contracts.Services.ValueConverter;
    using QuareVel.PatientManagement.Contracts.Services;
    using QuareVel.ProfileManagement.Model;
    using QuareVel.RiskIndicatorManagement.Model;
    using QuareVel.UserManagement.Model;
    using QuareVel.FlashDataManagement.Model;

    /// <summary>
    /// Holds only six readonly injected collaborators and no per-call state, so every call to the
    /// bulk Deserialize gets a fresh result set of its own.
    /// </summary>
    internal sealed class DeviceRawDataDeserializationService : IDeserializeDeviceRawDataService {
        /// <summary>
        /// Parses the whole raw byte array into the flash data structure whose record identifiers
        /// drive the bulk deserialization.
        /// </summary>
        private readonly ILoadFlashDataService _flashDataLoadService;
        /// <summary>
        /// Reads the records of one identifier out of the loaded flash data as a typed device model
        /// sequence; every case of the record switch goes through it.
        /// </summary>
        private readonly IFlashDataReaderService _flashDataReaderService;
        /// <summary>
        /// Maps device-side records such as users, profiles, patients, comments and licenses to
        /// PC-side entities; test records skip this step and are appended as read.
        /// </summary>
        private readonly IConvertFlashDataRecordsService _flashDataRecordConverterService;
        /// <summary>
        /// Builds a single flash field from raw bytes for the field-level Deserialize; a failed
        /// build makes that method return null.
        /// </summary>
        private readonly ICreateFlashDataFieldService _flashDataFieldLoadService;
        /// <summary>
        /// Decodes a field's raw bytes into a boxed value of the data exchange type chosen by the
        /// caller.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;
        /// <summary>
        /// Supplies the medical record number configuration, which is passed only to the patient
        /// record conversion.
        /// </summary>
        private readonly IMedicalRecordNumberConfigurationService _medicalRecordNumberConfigurationService;

        /// <summary>
        /// Takes every collaborator by injection and rejects a null one at once, so later calls
        /// never meet a null service field.
        /// </summary>
        public DeviceRawDataDeserializationService(ILoadFlashDataService flashDataLoadService, IFlashDataReaderService flashDataReaderService, IConvertFlashDataRecordsService flashDataRecordConverterService, ICreateFlashDataFieldService flashDataFieldLoadService, IConvertFlashToPcDataValueService flashToPcDataValueConverterService, IMedicalRecordNumberConfigurationService medicalRecordNumberConfigurationService) {
            if(flashDataLoadService == null) throw new ArgumentNullException(nameof(flashDataLoadService));
            if(flashDataReaderService == null) throw new ArgumentNullException(nameof(flashDataReaderService));
            if(flashDataRecordConverterService == null) throw new ArgumentNullException(nameof(flashDataRecordConverterService));
            if(flashDataFieldLoadService == null) throw new ArgumentNullException(nameof(flashDataFieldLoadService));
            if(flashToPcDataValueConverterService == null) throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
            if(medicalRecordNumberConfigurationService == null) throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationService));
            this._flashDataLoadService = flashDataLoadService;
            this._flashDataReaderService = flashDataReaderService;
            this._flashDataRecordConverterService = flashDataRecordConverterService;
            this._flashDataFieldLoadService = flashDataFieldLoadService;
            this._flashToPcDataValueConverterService = flashToPcDataValueConverterService;
            this._medicalRecordNumberConfigurationService = medicalRecordNumberConfigurationService;
        }

        /// <summary>
        /// Loads the raw bytes, then fans out over the record identifiers present and fills one
        /// result set. Identifiers without a case are skipped without error, so an image holding
        /// only unknown records yields an empty set. A failure inside any case surfaces from
        /// Parallel.ForEach as an AggregateException, not as the original exception type.
        /// </summary>
        public DataExchangeResultSet Deserialize(byte[] deviceRawData) {
            // A failed load is the only condition this method turns into its own exception. The
            // byte array reaches TryLoad unchecked, so the outcome of TryLoad alone decides
            // between this throw and the parallel pass.
            if(!this._flashDataLoadService.TryLoad(deviceRawData, false, out var flashData)) {
                throw new InvalidOperationException("Raw data can't be transformed into flash data format.");
            }
            // Created once and shared by all parallel iterations, so every append targets the same
            // instance concurrently; correctness rests on TryAddResults accepting calls from
            // several threads at once.
            var dataExchangeResultSet = new DataExchangeResultSet();
            // Each identifier is handled in its own iteration, possibly on different threads, so
            // the order in which record groups land in the result set is not fixed. If an
            // identifier occurs more than once in the sequence, its case runs once per occurrence
            // and reads the same records again.
            Parallel.ForEach(flashData.GelRecordIdentifiers(), flashDataRecordType => {
                try {
                    // The case labels only select which reader call runs; the identifier actually
                    // handed to the reader is the named constant inside each case. With no default
                    // branch, an unmatched identifier leaves the iteration without effect.
                    switch(flashDataRecordType) {
                        // Device management records follow a three-step pattern: read the device
                        // model sequence, convert it to the PC entity type, append the converted
                        // batch.
                        case (ushort) 0x20FF:
                            var deviceUsers = this._flashDataReaderService.Get<DeviceUser>(flashData, FlashDataRecordIdentifiers.UserRecord);
                            var users = this._flashDataRecordConverterService.Convert(deviceUsers);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, users);
                            break;
                        case (ushort) 0x7900:
                            var deviceUserProfiles = this._flashDataReaderService.Get<DeviceUserProfile>(flashData, FlashDataRecordIdentifiers.UserProfile);
                            var userProfiles = this._flashDataRecordConverterService.Convert(deviceUserProfiles);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, userProfiles);
                            break;
                        case (ushort) 0x7700:
                            var extendedDeviceInformations = this._flashDataReaderService.Get<ExtendedDeviceInformation>(flashData, FlashDataRecordIdentifiers.InstrumentInformation);
                            var extendedInstrumentInformations = this._flashDataRecordConverterService.Convert(extendedDeviceInformations);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, extendedInstrumentInformations);
                            break;
                        case (ushort) 0x7100:
                            var devicePatients = this._flashDataReaderService.Get<DevicePatient>(flashData, FlashDataRecordIdentifiers.PatientRecord);
                            // Patients are the only conversion given extra input: the full medical
                            // record number configuration, fetched from the configuration service
                            // each time this case runs.
                            var patients = this._flashDataRecordConverterService.Convert(devicePatients, this._medicalRecordNumberConfigurationService.FullMedicalRecordNumberConfiguration);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, patients);
                            break;
                        case (ushort) 0x7810:
                            var deviceRiskIndicatorAssociations = this._flashDataReaderService.Get<DeviceRiskIndicatorAssociation>(flashData, FlashDataRecordIdentifiers.RiskIndicatorAssociationRecord);
                            var patientRiskIndicators = this._flashDataRecordConverterService.Convert(deviceRiskIndicatorAssociations);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, patientRiskIndicators);
                            break;
                        // Free-text comments and predefined comment associations are separate
                        // identifiers, read and converted independently, so the result set
                        // receives them as two batches.
                        case (ushort) 0x7500:
                            var deviceFreeTextComments = this._flashDataReaderService.Get<DeviceFreeTextComment>(flashData, FlashDataRecordIdentifiers.FreeTextCommentRecord);
                            var freeTextComments = this._flashDataRecordConverterService.Convert(deviceFreeTextComments);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, freeTextComments);
                            break;
                        case (ushort) 0x7600:
                            var devicePredefinedCommentAssociations = this._flashDataReaderService.Get<DevicePredefinedCommentAssociation>(flashData, FlashDataRecordIdentifiers.PredefinedCommentAssociationRecord);
                            var predefinedCommentAssociations = this._flashDataRecordConverterService.Convert(devicePredefinedCommentAssociations);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, predefinedCommentAssociations);
                            break;
                        // From here on each case has its own braces and therefore its own scope;
                        // several cases reuse the same local name, which would otherwise clash
                        // inside the single switch block.
                        case (ushort) 0xD000: {
                            var deviceLicenseInformations = this._flashDataReaderService.Get<DeviceLicenseInformation>(flashData, FlashDataRecordIdentifiers.LicenseInformation);
                            var licenses = this._flashDataRecordConverterService.Convert(deviceLicenseInformations);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, licenses);

                            break;
                        }
                        case (ushort) 0xD100: {
                            var devicePatientStatusInformations = this._flashDataReaderService.Get<DevicePatientStatusInformation>(flashData, FlashDataRecordIdentifiers.PatientStatusRecord);
                            var patientStatusInformations = this._flashDataRecordConverterService.Convert(devicePatientStatusInformations);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, patientStatusInformations);

                            break;
                        }
                        // Test records are appended exactly as the reader returns them, with no
                        // converter call between read and append.
                        case (ushort) 0x80D1: {
                            var deviceMireTestInformations = this._flashDataReaderService.Get<MireTestInformation>(flashData, FlashDataRecordIdentifiers.MireRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, deviceMireTestInformations);

                            break;
                        }
                        case (ushort) 0x80D3: {
                            var deviceUstTestInformations = this._flashDataReaderService.Get<UstTestInformation>(flashData, FlashDataRecordIdentifiers.CdPlayerRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, deviceUstTestInformations);

                            break;
                        }
                        case (ushort) 0x80C1: {
                            var assrTestInformations = this._flashDataReaderService.Get<AssrTestInformation>(flashData, FlashDataRecordIdentifiers.AssrRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, assrTestInformations);

                            break;
                        }
                        case (ushort) 0x80BE: {
                            var ptaTestInformations = this._flashDataReaderService.Get<PtaTestInformation>(flashData, FlashDataRecordIdentifiers.PtaRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, ptaTestInformations);

                            break;
                        }
                        // Three identifiers in a row feed the same DPOAE diagnostic model. They
                        // differ only in the reader constant, so their results arrive as separate
                        // batches of one type.
                        case (ushort) 0x80A2: {
                            var dpoaeDiagnosticTestInformations = this._flashDataReaderService.Get<DpoaeDiagnosticTestInformation>(flashData, FlashDataRecordIdentifiers.DpoaeQuickRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, dpoaeDiagnosticTestInformations);

                            break;
                        }
                        case (ushort) 0x80A0: {
                            var dpoaeDiagnosticTestInformations = this._flashDataReaderService.Get<DpoaeDiagnosticTestInformation>(flashData, FlashDataRecordIdentifiers.DpoaeDiagnosticRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, dpoaeDiagnosticTestInformations);

                            break;
                        }
                        case (ushort) 0x80A1: {
                            var dpoaeDiagnosticTestInformations = this._flashDataReaderService.Get<DpoaeDiagnosticTestInformation>(flashData, FlashDataRecordIdentifiers.DpoaeFineStructureRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, dpoaeDiagnosticTestInformations);

                            break;
                        }
                        // The threshold identifier has its own model type, distinct from the three
                        // diagnostic cases above.
                        case (ushort) 0x80AA: {
                            var dpoaeThresholdTestInformations = this._flashDataReaderService.Get<DpoaeThresholdTestInformation>(flashData, FlashDataRecordIdentifiers.DpoaeThresholdRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, dpoaeThresholdTestInformations);

                            break;
                        }
                        case (ushort) 0x80E0: {
                            var teoaeQuickTestInformations = this._flashDataReaderService.Get<TeoaeQuickTestInformation>(flashData, FlashDataRecordIdentifiers.TeoaeQuickRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, teoaeQuickTestInformations);

                            break;
                        }
                        case (ushort) 0x80E1: {
                            var teoaeDiagnosticTestInformations = this._flashDataReaderService.Get<TeoaeDiagnosticTestInformation>(flashData, FlashDataRecordIdentifiers.TeoaeDiagnosticRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, teoaeDiagnosticTestInformations);

                            break;
                        }
                        case (ushort) 0x80D0: {
                            var magicScreenTestInformations = this._flashDataReaderService.Get<MagicScreenTestInformation>(flashData, FlashDataRecordIdentifiers.MagicScreenRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, magicScreenTestInformations);

                            break;
                        }
                        case (ushort) 0x80BD: {
                            var magicAudioTestInformations = this._flashDataReaderService.Get<MagicAudioTestInformation>(flashData, FlashDataRecordIdentifiers.MagicAudioRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, magicAudioTestInformations);

                            break;
                        }
                        // Four identifiers share the ABR quick model in the same way, each read
                        // with its own constant and appended as its own batch.
                        case (ushort) 0x80CE: {
                            var abrQuickTestInformations = this._flashDataReaderService.Get<AbrQuickTestInformation>(flashData, FlashDataRecordIdentifiers.AbrRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, abrQuickTestInformations);

                            break;
                        }
                        case (ushort) 0x80C7: {
                            var abrQuickTestInformations = this._flashDataReaderService.Get<AbrQuickTestInformation>(flashData, FlashDataRecordIdentifiers.QuickAbrRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, abrQuickTestInformations);

                            break;
                        }
                        case (ushort) 0x80D8: {
                            var abrQuickTestInformations = this._flashDataReaderService.Get<AbrQuickTestInformation>(flashData, FlashDataRecordIdentifiers.EAbrRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, abrQuickTestInformations);

                            break;
                        }
                        case (ushort) 0x80C0: {
                            var abrQuickTestInformations = this._flashDataReaderService.Get<AbrQuickTestInformation>(flashData, FlashDataRecordIdentifiers.ECochGRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, abrQuickTestInformations);

                            break;
                        }
                        // Jewett markers are a separate record kind with their own model and are
                        // appended independently of the ABR test batches; nothing in this method
                        // links a marker to its test.
                        case (ushort) 0x7200: {
                            var abrQuickJewettMarkers = this._flashDataReaderService.Get<AbrQuickJewettMarker>(flashData, FlashDataRecordIdentifiers.AbrJewettRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, abrQuickJewettMarkers);

                            break;
                        }
                        // The model type is fixed per case, not per family of reader constants, so
                        // related constants in the next four cases land in either the tympanometry
                        // or the ETF model.
                        case (ushort) 0x80C2: {
                            var tympTestInformations = this._flashDataReaderService.Get<TympTestInformation>(flashData, FlashDataRecordIdentifiers.EtfNonPerforatedRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, tympTestInformations);

                            break;
                        }
                        case (ushort) 0x80C4: {
                            var etfTestInformations = this._flashDataReaderService.Get<EtfTestInformation>(flashData, FlashDataRecordIdentifiers.EtfPatulousRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, etfTestInformations);

                            break;
                        }
                        case (ushort) 0x80C3: {
                            var etfTestInformations = this._flashDataReaderService.Get<EtfTestInformation>(flashData, FlashDataRecordIdentifiers.EtfPerforatedRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, etfTestInformations);

                            break;
                        }
                        case (ushort) 0x80C5: {
                            var tympTestInformations = this._flashDataReaderService.Get<TympTestInformation>(flashData, FlashDataRecordIdentifiers.TympRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, tympTestInformations);

                            break;
                        }
                        case (ushort) 0x80BA: {
                            var basdTestInformations = this._flashDataReaderService.Get<BasdTestInformation>(flashData, FlashDataRecordIdentifiers.BasdRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, basdTestInformations);

                            break;
                        }
                        case (ushort) 0x80CD: {
                            var matchTestInformations = this._flashDataReaderService.Get<MatchTestInformation>(flashData, FlashDataRecordIdentifiers.MatchRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, matchTestInformations);

                            break;
                        }
                        case (ushort) 0x80DE: {
                            var mausTestInformations = this._flashDataReaderService.Get<MausTestInformation>(flashData, FlashDataRecordIdentifiers.MausRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, mausTestInformations);

                            break;
                        }
                        case (ushort) 0x80CB: {
                            var sunTestInformations = this._flashDataReaderService.Get<SunTestInformation>(flashData, FlashDataRecordIdentifiers.SunRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, sunTestInformations);

                            break;
                        }
                        // The UST model is read here and in the next case, as well as in an
                        // earlier case; each read is appended as its own batch.
                        case (ushort) 0x80CA: {
                            var ustTestInformations = this._flashDataReaderService.Get<UstTestInformation>(flashData, FlashDataRecordIdentifiers.UstRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, ustTestInformations);

                            break;
                        }
                        case (ushort) 0x80D2: {
                            var ustTestInformations = this._flashDataReaderService.Get<UstTestInformation>(flashData, FlashDataRecordIdentifiers.LiveSpeechRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, ustTestInformations);

                            break;
                        }
                        // The last four cases all decode into the reflex model, each with its own
                        // reader constant.
                        case (ushort) 0x80C6: {
                            var reflexTestInformations = this._flashDataReaderService.Get<ReflexTestInformation>(flashData, FlashDataRecordIdentifiers.ReflexRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, reflexTestInformations);

                            break;
                        }
                        case (ushort) 0x80C8: {
                            var reflexTestInformations = this._flashDataReaderService.Get<ReflexTestInformation>(flashData, FlashDataRecordIdentifiers.ReflexDecayRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, reflexTestInformations);

                            break;
                        }
                        case (ushort) 0x80B0: {
                            var reflexTestInformations = this._flashDataReaderService.Get<ReflexTestInformation>(flashData, FlashDataRecordIdentifiers.ReflexLatencyRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, reflexTestInformations);

                            break;
                        }
                        case (ushort) 0x80B1: {
                            var reflexTestInformations = this._flashDataReaderService.Get<ReflexTestInformation>(flashData, FlashDataRecordIdentifiers.EReflexRecord);
                            this.AppendDataExchangeResultSet(dataExchangeResultSet, reflexTestInformations);

                            break;
                        }
                    }
                }catch(Exception) {
                    // The bare throw keeps the original stack trace. Parallel.ForEach then stops
                    // starting new iterations and, once running ones finish, throws an
                    // AggregateException holding every failure. The caller therefore never
                    // receives the partly filled set.
                    throw;
                }
            });
            // Reached only after Parallel.ForEach returns, which happens once all iterations are
            // complete, so no append is still running when the set is handed back.
            return dataExchangeResultSet;
        }

        /// <summary>
        /// Decodes one field's raw bytes into T. A failed field build gives null, a supported
        /// primitive or decimal gives the converted value, and any other T throws
        /// InvalidOperationException. The data type handed to the converter comes solely from T,
        /// never from the field itself.
        /// </summary>
        public T? Deserialize<T>(UniqueFieldNumbers uniqueFieldNumber, byte[] fieldRawData) where T : struct {
            // Boxed holder for whichever converter branch runs; it is unboxed to T? at the end.
            object result;
            // The field number enum is cast to its ushort value. The build is tried before T is
            // validated, so an unsupported T combined with unbuildable data returns null instead
            // of throwing.
            if(!this._flashDataFieldLoadService.TryCreateFromInstrumentRawData((ushort) uniqueFieldNumber, 0, fieldRawData, out var flashDataField))
                return null;
            // Only primitive, non-enum value types and decimal are accepted. Enums are turned away
            // even though they are primitive-backed, and any other struct ends in the else branch
            // with the same InvalidOperationException.
            if((typeof(T).IsPrimitive || typeof(T) == typeof(decimal)) && !typeof(T).IsEnum)
                switch(Type.GetTypeCode(typeof(T))) {
                    // The 8-bit types map by signedness: byte selects UInt8 and sbyte selects
                    // Int8. The wider integer types map to the data exchange type of the same
                    // name, so T = ushort selects UInt16 and T = long selects Int64.
                    case TypeCode.Byte:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt8, flashDataField.RawData);
                        break;
                    case TypeCode.SByte:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int8, flashDataField.RawData);
                        break;
                    case TypeCode.UInt16:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt16, flashDataField.RawData);
                        break;
                    case TypeCode.UInt32:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt32, flashDataField.RawData);
                        break;
                    case TypeCode.UInt64:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.UInt64, flashDataField.RawData);
                        break;
                    case TypeCode.Int16:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int16, flashDataField.RawData);
                        break;
                    case TypeCode.Int32:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int32, flashDataField.RawData);
                        break;
                    case TypeCode.Int64:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Int64, flashDataField.RawData);
                        break;
                    // Decimal has no data exchange type of its own. The field is decoded as Float
                    // through the overload that also receives typeof(T), so the target type
                    // reaches the converter.
                    case TypeCode.Decimal:
                        result = this._flashToPcDataValueConverterService.GetValue(typeof(T), DataExchangeDataType.Float, flashDataField.RawData);
                        break;
                    // Double and float map to their own data exchange types and use the overload
                    // without a target type.
                    case TypeCode.Double:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Double, flashDataField.RawData);
                        break;
                    case TypeCode.Single:
                        result = this._flashToPcDataValueConverterService.GetValue(DataExchangeDataType.Float, flashDataField.RawData);
                        break;
                    // Primitive types with no case here, such as bool, char, IntPtr and UIntPtr,
                    // pass the outer check and are rejected by this branch with the same message.
                    default:
                        throw new InvalidOperationException(string.Format("Type {0} is not supported!", typeof(T)));
                }
            else
                throw new InvalidOperationException(string.Format("Type {0} is not supported!", typeof(T)));
            // The cast unboxes, so it succeeds only when the converter returned a boxed T or null.
            // A boxed value of another numeric type raises InvalidCastException rather than being
            // converted.
            return (T?) result;
        }

        /// <summary>
        /// Single funnel for every append from the record switch; the class constraint admits both
        /// converted entity sequences and test model sequences.
        /// </summary>
        private void AppendDataExchangeResultSet<T>(DataExchangeResultSet dataExchangeResultSet, IEnumerable<T> entities) where T : class {
            // The success flag from TryAddResults is not inspected, so a batch the result set
            // declines does not change what Deserialize returns or throws.
            dataExchangeResultSet.TryAddResults(entities);
        }
    }
}
