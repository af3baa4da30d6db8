/*
 * Checks what a device configuration upload writes into the device flash, and how the converters
 * carry profiles, patients and bar code formats between database and device form. The first test
 * walks the whole path: it initializes and sets up the database, adds a patient to the work list
 * and connects to the fixture's device. It then acquires a configuration for the device's
 * platform, uploads it and reads the records back from the flash. The remaining tests resolve a
 * single converter or facility from a fresh DeviceDataFixture and check that values survive a
 * conversion one way and back, or arrive in the form the device reads.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.DeviceConfigurationSynchronization.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae;
using QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Dpoae;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Contracts.Services.WorkLists;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Model;
using QuareVel.Serialization.Contracts.Services;

namespace QuareVel.DeviceServices.Tests;

/// <summary>
/// The upload of the users, presets and work list patients that an initialized database holds, as
/// device synchronization acquires and uploads them, read back from the device flash.
/// </summary>
public sealed class DevicePatientUserUploadTests
{
    [Fact]
    public async Task UsersAndPresetsReachTheDeviceFlashAndWorkListPatientsStayOffADeviceWithoutCommunicationLicence()
    {
        using var fixture = DeviceDataFixture.Create();
        // InformationRecord(n) yields the information answer of a device running build n, as the
        // firmware tests show by reading FirmwareBuild back.
        fixture.Device.Information = fixture.InformationRecord(101);
        // The init verb's seeding (users, profiles, presets, tracking system), then the program's
        // start, which sets up the capabilities the database decides.
        await fixture.Get<IInitializeApplicationService>().InitializeAsync(
            new ApplicationInitializationConfiguration { TrackingSystemId = Signatures.FactoryDefaultSettings }, CancellationToken.None);
        fixture.Get<ISetupApplicationSystemInformationService>().SetupDbDependant();
        // A patient added as the patient screen adds one, on the work list.
        var patient = new DtoPatientInformation();
        patient.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        Assert.True(fixture.Get<IAddPatientWithScreeningInformationService>().Add(patient,
            fixture.Get<IProvidePatientScreeningInformationFactoryService>().Create(patient.Patient.Id)).IsOperationSuccessful);
        // This confirms that the patient is on the work list before the upload, so its absence
        // from the flash at the end comes from the licence and not from an empty list.
        Assert.Contains((await fixture.Get<IProvidePatientWorkListService>().GetAsync(CancellationToken.None)).Entities, p => p.Id == patient.Patient.Id);
        var context = await fixture.ConnectAsync(Guid.NewGuid());
        // The cast throws if the connected context's device is not an AsagDevice.
        var device = (AsagDevice)context.Device;

        // The platform is looked up by the device type, falling back to 0 when the device reports
        // none; the same device object fills several of the parameters.
        var configuration = await fixture.Get<IAcquireDeviceConfigurationService<IClient>>().GetAsync(device,
            fixture.Get<IProvideDeviceApplicationPlatformService>().Get(device.DeviceType ?? 0), null!, device, null, device, device, device, CancellationToken.None);
        // No identifiers are passed in the Guid list, and only the success flag of the returned
        // tuple is checked.
        var (success, _) = await fixture.Get<IUploadDeviceConfigurationService>().TryUploadConfigurationDataAsync(context.CommunicationChannelService!,
            configuration.Entity!, device, Enumerable.Empty<Guid>(), context.MessageServiceContainerId, CancellationToken.None);

        Assert.True(success);
        // The flash is read back through ILoadFlashDataService from a copy of the device's bytes.
        Assert.True(fixture.Get<ILoadFlashDataService>().TryLoad(fixture.Device.Flash.ToArray(), false, out var flashData));
        var reader = fixture.Get<IFlashDataReaderService>();
        Assert.Contains(reader.Get<UserFlashRecord>(flashData!), u => u.LoginName == "Admin");
        Assert.NotEmpty(reader.Get<Type1077AbrScreeningPreset>(flashData!));
        // Each seeded DPOAE preset opens with a minimum level that the DPOAE screen offers (Off), which the device gets as -30.
        var dpoaePresets = (await fixture.Get<ILoadInstrumentMeasurementPresetListService>().LoadAsync(CancellationToken.None)).Where(p => p.PresetTypeId == Signatures.InstrumentMeasurementPresetDpoae).ToList();
        // Five DPOAE presets come from the seeding, and the database side stores each of them with
        // MinLevel Off.
        Assert.Equal(5, dpoaePresets.Count);
        Assert.All(dpoaePresets, p => Assert.Equal(MinLevelValues.Off,
            fixture.Get<IEntityDeserializationProviderService<string>>().Deserialize<QScreenDpoaePresetConfigurationSetting>(p.ConfigurationBlob).MinLevel));
        var uploadedDpoaePresets = reader.Get<Type1077DpoaeScreeningPreset>(flashData!).ToList();
        Assert.NotEmpty(uploadedDpoaePresets);
        // The check runs per frequency level, so a single level in any uploaded preset that is not
        // -30 fails it.
        Assert.All(uploadedDpoaePresets, p => Assert.All(p.MinimumFrequencyLevels, level => Assert.Equal(-30f, level)));
        // The device has no communication licence: its patient data upload is not allowed.
        Assert.Empty(reader.Get<PatientFlashRecord>(flashData!));
    }

    [Fact]
    public void AnAddPatientRightThatAProfileHasOnTwoPlatformsReachesTheDeviceAsGranted()
    {
        using var fixture = DeviceDataFixture.Create();
        var profileId = Guid.NewGuid();

        // The two associations grant one profile the add-patient right of two different platforms,
        // and the converter must fold them into a single record. Slots 0 to 19 of that record are
        // then searched, with the expected value cast to the slots' nullable type.
        var record = Assert.Single(fixture.Get<IConvertUserProfileService>().Convert(new[]
        {
            new ProfileAccessPermissionAssociation { ProfileId = profileId, AccessPermissionId = Algo7iPermissions.Algo7iAddPatients, AccessPermissionFlag = true },
            new ProfileAccessPermissionAssociation { ProfileId = profileId, AccessPermissionId = SentieroPermissions.SentieroAddPatients, AccessPermissionFlag = true },
        }));

        // The device reads adding patients the other way round: a granted right is left out of the record.
        Assert.DoesNotContain((Guid?)FirmwareUserPermissions.GUID_USER_RIGHT_ADD_PAT, Enumerable.Range(0, 20).Select(i => record[i]));
    }

    [Fact]
    public void APatientsRaceTypeReadFromTheDeviceIsWrittenBackToIt()
    {
        using var fixture = DeviceDataFixture.Create();
        var converter = fixture.Get<IConvertDtoPatientInformationService>();
        var raceTypeId = Guid.NewGuid();

        // This is a round trip from flash record to DTO and back, and the race type must survive
        // both conversions.
        var dto = Assert.Single(converter.Convert(new[] { new PatientFlashRecord { PrimaryRecordId = Guid.NewGuid(), Forename = "Mia", Surname = "Berg", RaceType = raceTypeId } }));

        Assert.Equal(raceTypeId, Assert.Single(converter.Convert(new[] { dto })).RaceType);
    }

    [Fact]
    public void APatientsGestationalAgeAndReferralsReadFromTheDeviceAreWrittenBackToIt()
    {
        using var fixture = DeviceDataFixture.Create();
        var converter = fixture.Get<IConvertDtoPatientInformationService>();

        // MotherForename is set but is not among the values checked.
        var dto = Assert.Single(converter.Convert(new[] { new PatientFlashRecord { PrimaryRecordId = Guid.NewGuid(), GestationalAge = 38, IsAudiologyReferral = 1,
            ReferralTo = "Clinic", MotherForename = "Eva", MotherId = "M-1", Email = "eva@example.org" } }));
        var record = Assert.Single(converter.Convert(new[] { dto }));

        // The casts type the first two expected elements as ushort? and int? for comparison with
        // the record's values.
        Assert.Equal(((ushort?)38, (int?)1, "Clinic", "M-1", "eva@example.org"),
            (record.GestationalAge, record.IsAudiologyReferral, record.ReferralTo, record.MotherId, record.Email));
    }

    [Theory]
    [InlineData(BarCodeFormat.Code39)]
    [InlineData(BarCodeFormat.Code39NoChecksum)]
    public void ABarCodeFormatWrittenToTheDeviceIsReadBackAsItself(BarCodeFormat format)
    {
        using var fixture = DeviceDataFixture.Create();
        var facilities = fixture.Get<IProvidePatientDemographicsQrCodeFacilitiesService>();

        // Each format is turned into its device bytes and back, so the two Code39 variants pass
        // only if the bytes keep them apart.
        var bytes = facilities.GetBarCodeFormat(new PatientManagementQrBarCodeConfiguration { BarCodeFormat = format });

        Assert.Equal(format, facilities.GetQrBarCodeConfiguration(null!, bytes).BarCodeFormat);
    }
}
