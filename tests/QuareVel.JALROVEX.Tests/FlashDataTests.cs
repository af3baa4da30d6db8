/*
 * Checks the flash data reader as its registration builds it, and the two value converters between
 * PC values and flash bytes. The image tests lay out fields as UFN, byte length and payload, all
 * written by the PC-to-flash converter, and expect the registered reader to produce `User`
 * entities from them. The converter tests check the byte sizes and order, conversion into the
 * requested PC type, and the exception for data shorter than its type. Patient, record number and
 * event log services come from one local class that either does nothing or throws.
 */
using QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo;
using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.EventLogManagement.Contracts.Services;
using QuareVel.EventLogManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.FlashDataManagement.Services.ValueConverter;
using QuareVel.Infrastructure.IoC.Services;
using QuareVel.JALROVEX.FlashData;
using QuareVel.JALROVEX.FlashData.Contracts.Services;
using QuareVel.JALROVEX.Kernel.Contracts.Model;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.Tests;

public class FlashDataTests
{
    [Fact]
    public void UserRecordInADeviceImageIsReadAsUser()
    {
        // The reader is built fresh for this test from its registration.
        var deserializer = RegisteredDeserializer();

        var id = Guid.NewGuid();
        var profileId = Guid.NewGuid();
        var toFlash = new PcToFlashDataValueConverterService();
        var image = new List<byte>();
        // Writes one field: the UFN as UInt16, the payload length in bytes as UInt16, then the
        // payload.
        void Field(UniqueFieldNumbers ufn, DataExchangeDataType type, object value)
        {
            var payload = toFlash.GetByteArray(type, value);
            image.AddRange(toFlash.GetByteArray(DataExchangeDataType.UInt16, ufn));
            image.AddRange(toFlash.GetByteArray(DataExchangeDataType.UInt16, payload.Length));
            image.AddRange(payload);
        }

        // The first two fields open a record: a sync value, then the record identifier the reader
        // uses to pick the entity type.
        Field(UniqueFieldNumbers.Sync, DataExchangeDataType.UInt16, 0xC3C3);
        Field(UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType.UInt16, 0x20FF);
        Field(UniqueFieldNumbers.PrimaryRecordId, DataExchangeDataType.Guid, id);
        Field(UniqueFieldNumbers.UserLoginName, DataExchangeDataType.String, "anna");
        Field(UniqueFieldNumbers.UserSurname, DataExchangeDataType.String, "Berg");
        Field(UniqueFieldNumbers.UserProfileId, DataExchangeDataType.Guid, profileId);
        // The flag is written as a single signed byte and must come back as the
        // `IncludedInWorkList` flag.
        Field(UniqueFieldNumbers.UserFlags, DataExchangeDataType.Int8, 1);
        // Erased-flash bytes follow the last field, so the reader has to stop at them rather than
        // read them as another field.
        image.AddRange(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });

        // Exactly one `User` must come out of the image.
        var user = deserializer.Deserialize(image.ToArray()).Get<User>().Single();

        Assert.Equal(id, user.Id);
        Assert.Equal("anna", user.LoginName);
        Assert.Equal("Berg", user.Surname);
        Assert.Equal(profileId, user.ProfileId);
        Assert.Equal((short)User.UserFlags.IncludedInWorkList, user.Flags);
    }

    [Fact]
    public void ValuesTakeTheSizeOfTheirFlashTypeAndComeBackAsThePropertyType()
    {
        var toFlash = new PcToFlashDataValueConverterService();
        var toPc = new FlashToPcDataValueConverterService();

        // UInt16 is written low byte first: 0x7101 gives 0x01 then 0x71.
        Assert.Equal(new byte[] { 0x01, 0x71 }, toFlash.GetByteArray(DataExchangeDataType.UInt16, 0x7101u));
        Assert.Equal(new byte[] { 0x2A }, toFlash.GetByteArray(DataExchangeDataType.UInt8, 42));
        // One flash byte is read back as the requested `int?`, not as a byte.
        Assert.Equal(42, toPc.GetValue(typeof(int?), DataExchangeDataType.UInt8, new byte[] { 0x2A }));
        // An enum goes out as Int16 and comes back as the enum type.
        Assert.Equal(DayOfWeek.Friday, toPc.GetValue(typeof(DayOfWeek), DataExchangeDataType.Int16, toFlash.GetByteArray(DataExchangeDataType.Int16, DayOfWeek.Friday)));
        // Each element takes two bytes, which 300 needs, and the array comes back as `int[]`.
        Assert.Equal(new[] { 1, 300 }, toPc.GetValue(typeof(int[]), DataExchangeDataType.UInt16Array, toFlash.GetByteArray(DataExchangeDataType.UInt16Array, new[] { 1, 300 })));
        // Two zero bytes are appended after the encoded string, yet the value read back equals the
        // original, so trailing zero bytes are not returned.
        Assert.Equal("Größe", toPc.GetValue(DataExchangeDataType.String, toFlash.GetByteArray("Größe").Concat(new byte[] { 0, 0 }).ToArray()));
        var date = new DateTime(2024, 5, 6, 7, 8, 9);
        // A DateTime round trip keeps every component down to the second.
        Assert.Equal(date, toPc.GetValue(DataExchangeDataType.DateTime, toFlash.GetByteArray(date)));
    }

    [Fact]
    public void DataTooShortForItsTypeIsAConversionError()
    {
        var toPc = new FlashToPcDataValueConverterService();

        // Two bytes are too short for UInt32.
        Assert.Throws<DataConverterException>(() => toPc.GetValue(DataExchangeDataType.UInt32, new byte[] { 1, 2 }));
        // Eight bytes are too short for a GUID.
        Assert.Throws<DataConverterException>(() => toPc.ToGuid(new byte[8], 0));
        // Three bytes don't split into whole Int16 elements.
        Assert.Throws<DataConverterException>(() => toPc.GetValue(DataExchangeDataType.Int16Array, new byte[] { 1, 2, 3 }));
    }

    [Fact]
    public void ErasedFlashBehindTheEndMarkerIsPadding()
    {
        var deserializer = RegisteredDeserializer();

        var toFlash = new PcToFlashDataValueConverterService();
        var image = new List<byte>();
        void Field(UniqueFieldNumbers ufn, DataExchangeDataType type, object value)
        {
            var payload = toFlash.GetByteArray(type, value);
            image.AddRange(toFlash.GetByteArray(DataExchangeDataType.UInt16, ufn));
            image.AddRange(toFlash.GetByteArray(DataExchangeDataType.UInt16, payload.Length));
            image.AddRange(payload);
        }

        Field(UniqueFieldNumbers.Sync, DataExchangeDataType.UInt16, 0xC3C3);
        Field(UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType.UInt16, 0x20FF);
        Field(UniqueFieldNumbers.PrimaryRecordId, DataExchangeDataType.Guid, Guid.NewGuid());
        Field(UniqueFieldNumbers.UserLoginName, DataExchangeDataType.String, "anna");
        // The rest of a device's flash is erased: 0xFF up to its end, far more than one header.
        image.AddRange(Enumerable.Repeat((byte)0xFF, 64));

        Assert.Equal("anna", deserializer.Deserialize(image.ToArray()).Get<User>().Single().LoginName);
    }

    [Fact]
    public void AFloatFieldIsReadAsDecimal()
    {
        var deserializer = RegisteredDeserializer();

        var field = new PcToFlashDataValueConverterService().GetByteArray(DataExchangeDataType.Float, 2.5f);

        // The single-precision value 2.5 is read back as the decimal 2.5.
        Assert.Equal(2.5m, deserializer.Deserialize<decimal>(UniqueFieldNumbers.TympECV, field));
    }

    /// <summary>The flash data reader as its registration builds it.</summary>
    private static IDeserializeDeviceRawDataService RegisteredDeserializer()
    {
        // Registers the flash data management services, the two value converters and the entity
        // information provider.
        var tms = new AutofacTypeManagementService();
        DependencyRegistrationFlashDataManagement.Register(tms);
        tms.TryRegisterTypeAsLifetimeScope<IConvertFlashToPcDataValueService, FlashToPcDataValueConverterService>();
        tms.TryRegisterTypeAsLifetimeScope<IConvertPcToFlashDataValueService, PcToFlashDataValueConverterService>();
        tms.TryRegisterTypeAsLifetimeScope<IProvideEntityInformationService, EntityInformationProviderService>();
        // The patient, record number and event log services come from the application kernel.
        var kernel = new KernelServicesOutsideThisJob();
        tms.TryRegisterTypeWithInstance<IProvideEventLogService>(kernel);
        tms.TryRegisterTypeWithInstance<ICreatePatientService>(kernel);
        tms.TryRegisterTypeWithInstance<IProvideMedicalRecordNumberNormalizationService>(kernel);
        tms.TryRegisterTypeWithInstance<IMedicalRecordNumberConfigurationService>(kernel);
        // The reader is resolved right after registration is completed.
        return tms.RegistrationComplete().Resolve<IDeserializeDeviceRawDataService>();
    }

    /// <summary>Users need no patient or record number service; the event log is not looked at.</summary>
    private sealed class KernelServicesOutsideThisJob : IProvideEventLogService, ICreatePatientService,
        IProvideMedicalRecordNumberNormalizationService, IMedicalRecordNumberConfigurationService
    {
        /// <summary>
        /// Event log calls return without doing anything, so the log is never looked at.
        /// </summary>
        public void Add(PredefinedEventLogMessageType type, EventSeverity severity, string[] data = null, Exception x = null) { }
        public void AddInformation(PredefinedEventLogMessageType type, string[] data = null, Exception x = null) { }
        public void AddWarning(PredefinedEventLogMessageType type, string[] data = null, Exception x = null) { }
        public void AddError(PredefinedEventLogMessageType type, string[] data = null, Exception x = null) { }
        public void SetSummary(PredefinedEventLogMessageType type) { }
        /// <summary>
        /// A sub log is this same object.
        /// </summary>
        public IProvideEventLogService BeginSubEventLog(string name = null) => this;
        public int CountSeverityTypes(EventSeverity severity) => 0;
        /// <summary>
        /// No record number configuration is available; it is null.
        /// </summary>
        public MedicalRecordNumberConfiguration FullMedicalRecordNumberConfiguration => null;
        /// <summary>
        /// Any path into normalization or patient creation throws `NotSupportedException`, so these
        /// tests only pass while reading users needs neither.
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
