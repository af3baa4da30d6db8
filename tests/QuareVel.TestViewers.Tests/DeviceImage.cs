/*
 * Builds a device memory image byte by byte and reads it back through the program's own
 * deserializer, so tests get model objects as the program builds them from device data. The
 * constructor writes three header fields and chained Field calls append more. Read wires a fresh
 * dependency container, deserializes the bytes and returns the one object of the asked type. One
 * stub class supplies the kernel services that deserialization may ask for.
 */
using QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo;
using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.EventLogManagement.Contracts.Services;
using QuareVel.EventLogManagement.Model;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.FlashDataManagement.Services.ValueConverter;
using QuareVel.Infrastructure.IoC.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.JALROVEX.FlashData;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// A device memory image with one test record, read the way the program reads a device's data.
/// </summary>
internal sealed class DeviceImage
{
    /// <summary>
    /// One converter encodes every field number, length and payload, so all parts of the image
    /// share one encoding.
    /// </summary>
    private readonly PcToFlashDataValueConverterService _toFlash = new();
    /// <summary>
    /// Holds the bytes in call order: the constructor's header fields first, then each Field call.
    /// Read never clears it, so every Read sees everything added so far.
    /// </summary>
    private readonly List<byte> _image = new();

    /// <summary>
    /// Most records keep their identifier in two bytes; some (ETF) in four.
    /// </summary>
    public DeviceImage(ushort recordIdentifier, DataExchangeDataType recordIdentifierType = DataExchangeDataType.UInt16)
    {
        // The sync field comes first, then the record identifier in the width the caller chose.
        // Each instance then gets a fresh GUID, so two images of the same record still carry
        // different primary record ids.
        Field(UniqueFieldNumbers.Sync, DataExchangeDataType.UInt16, 0xC3C3);
        Field(UniqueFieldNumbers.RecordIdentifier, recordIdentifierType, recordIdentifier);
        Field(UniqueFieldNumbers.PrimaryRecordId, DataExchangeDataType.Guid, Guid.NewGuid());
    }

    public DeviceImage Field(UniqueFieldNumbers field, DataExchangeDataType type, object value)
    {
        // The payload is converted first because its length is written in front of it. Each field
        // becomes a two-byte field number, a two-byte length and the payload. Returning this lets
        // tests chain fields.
        var payload = _toFlash.GetByteArray(type, value);
        _image.AddRange(_toFlash.GetByteArray(DataExchangeDataType.UInt16, field));
        _image.AddRange(_toFlash.GetByteArray(DataExchangeDataType.UInt16, payload.Length));
        _image.AddRange(payload);
        return this;
    }

    public T Read<T>() where T : class
    {
        // A new container is built on each call, so one image can be read more than once without
        // sharing resolved services.
        var tms = new AutofacTypeManagementService();
        DependencyRegistrationFlashDataManagement.Register(tms);
        tms.TryRegisterTypeAsLifetimeScope<IConvertFlashToPcDataValueService, FlashToPcDataValueConverterService>();
        tms.TryRegisterTypeAsLifetimeScope<IConvertPcToFlashDataValueService, PcToFlashDataValueConverterService>();
        tms.TryRegisterTypeAsLifetimeScope<IProvideEntityInformationService, QuareVel.DataExchangeManagement.Services.EntityInformationProviderService>();
        var kernel = new KernelServicesOutsideThisJob();
        tms.TryRegisterTypeWithInstance<IProvideEventLogService>(kernel);
        tms.TryRegisterTypeWithInstance<ICreatePatientService>(kernel);
        tms.TryRegisterTypeWithInstance<IProvideMedicalRecordNumberNormalizationService>(kernel);
        tms.TryRegisterTypeWithInstance<IMedicalRecordNumberConfigurationService>(kernel);
        // Six 0xFF bytes follow the last field in the array handed over; _image itself is not
        // changed.
        var image = _image.Concat(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }).ToArray();
        // Single throws unless the result holds exactly one object of type T, so an image yielding
        // none or several fails the test.
        return tms.RegistrationComplete().Resolve<IDeserializeDeviceRawDataService>().Deserialize(image).Get<T>().Single();
    }

    /// <summary>Tests need no patient or record number service; the event log is not looked at.</summary>
    private sealed class KernelServicesOutsideThisJob : IProvideEventLogService, ICreatePatientService,
        IProvideMedicalRecordNumberNormalizationService, IMedicalRecordNumberConfigurationService
    {
        /// <summary>
        /// Event log calls do nothing, no entries are ever counted, and BeginSubEventLog hands back
        /// this same stub.
        /// </summary>
        public void Add(PredefinedEventLogMessageType type, EventSeverity severity, string[] data = null, Exception x = null) { }
        public void AddInformation(PredefinedEventLogMessageType type, string[] data = null, Exception x = null) { }
        public void AddWarning(PredefinedEventLogMessageType type, string[] data = null, Exception x = null) { }
        public void AddError(PredefinedEventLogMessageType type, string[] data = null, Exception x = null) { }
        public void SetSummary(PredefinedEventLogMessageType type) { }
        public IProvideEventLogService BeginSubEventLog(string name = null) => this;
        public int CountSeverityTypes(EventSeverity severity) => 0;
        public MedicalRecordNumberConfiguration FullMedicalRecordNumberConfiguration => null;
        /// <summary>
        /// Normalization and patient creation throw NotSupportedException, so a deserialization
        /// path that reaches them fails loudly. The configuration property above returns null.
        /// </summary>
        public string Normalize(string medicalRecordNumber) => throw new NotSupportedException();
        public Patient CreatePatient(Guid id, string forename, string surname) => throw new NotSupportedException();
        public Contact CreatePatientContact(Patient patient, ContactRelationType relation) => throw new NotSupportedException();
        public PatientContactAssociation Create(Patient patient, Contact contact, ContactRelationType relation) => throw new NotSupportedException();
        public ContactToContactAddressAssociation Create(Contact contact, ContactAddress contactAddress, AddressType addressType) => throw new NotSupportedException();
        public Contact GetOrCreateContact(Patient patient, ContactRelationType relation, bool createMissingAddress = true) => throw new NotSupportedException();
        public ContactAddress GetOrCreateAddress(Contact contact) => throw new NotSupportedException();
        public void GetOrCreateContactWithAddress(Patient patient, ContactRelationType relation, out Contact contact, out ContactAddress address) => throw new NotSupportedException();
    }
}
