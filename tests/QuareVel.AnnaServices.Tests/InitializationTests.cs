/*
 * Tests of the init path on a fresh database: each test builds its own AnnaServicesFixture, which
 * owns a temp folder, a completed container and the two pre-created configuration tables, and
 * disposes it through `using`, so no state is shared between tests. Most tests then run the
 * seeding through the fixture's InitializeAsync, which seeds only when the state is
 * TrackingSystemEmpty or when forced. They read the results back through the load services. The
 * preset tests share LoadPresetsAsync and AddOwnAbrPresetAsync, and the permission tests add a
 * profile after seeding so that the maintenance job finds something to replace.
 */
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Abr;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model.Authentication;
using Xunit;

namespace QuareVel.AnnaServices.Tests;

/// <summary>The init verb on a new database (factory default seeding) and the seeding and maintenance rules it rests on.</summary>
public sealed class InitializationTests
{
    /// <summary>
    /// The service is used directly rather than through fixture.InitializeAsync, so the state can
    /// be asserted before and after seeding.
    /// </summary>
    [Fact]
    public async Task InitSeedsANewDatabaseWithTheFactoryDefaults()
    {
        using var fixture = AnnaServicesFixture.Create();
        var initialization = fixture.Get<IInitializeApplicationService>();
        var configuration = new ApplicationInitializationConfiguration { TrackingSystemId = Signatures.FactoryDefaultSettings };
        // Only the pre-created tables exist, so a new database reports the tracking system as
        // empty.
        Assert.Equal(CurrentTrackingSystemState.TrackingSystemEmpty, initialization.GetCurrentTrackingSystemState(configuration));

        await initialization.InitializeAsync(configuration, CancellationToken.None);

        // After seeding, the same id reports Unchanged while another id reports Changed, so the
        // state compares the requested tracking system with the one that was seeded.
        Assert.Equal(CurrentTrackingSystemState.TrackingSystemUnchanged, initialization.GetCurrentTrackingSystemState(configuration));
        Assert.Equal(CurrentTrackingSystemState.TrackingSystemChanged, initialization.GetCurrentTrackingSystemState(
            new ApplicationInitializationConfiguration { TrackingSystemId = Signatures.TrackingSystemHiTrack }));
        // ToDictionary throws on duplicate ids, so this line also requires each seeded user id to
        // appear once.
        var users = fixture.Get<ILoadUserListService>().Load(true).ToDictionary(u => u.Id);
        Assert.Equal("Admin", users[Signatures.AdministratorUserId].LoginName);
        Assert.Equal(Signatures.StandardUserProfileId, users[Signatures.StandardUserId].ProfileId);
        // Both seeded users log in with the password the seeding sets.
        Assert.All(new[] { "Admin", "Screener" }, name => Assert.Equal(AuthenticationResult.Successfully,
            fixture.Get<IAuthenticateUserService>().LoginUser(name, "1234").AuthenticationResultInformation.AuthenticationResult));
        var permissions = fixture.Get<ILoadProfileAccessPermissionAssociationListService>();
        Assert.Contains(permissions.Load(Signatures.AdministrativeProfileId), a => a.AccessPermissionId == JobManagementPermissions.RunMaintenanceJobs);
        Assert.Contains(permissions.Load(Signatures.StandardUserProfileId), a => a.AccessPermissionId == PatientManagementPermissions.AddPatients);

        // These checks must run after seeding; the patient management configuration is read back
        // from the store that the seeding filled.
        var patientManagement = fixture.Get<ILoadConfigurationService<DtoPatientManagementConfiguration>>().Load();
        Assert.Equal(Signatures.FactoryDefaultSettings, patientManagement.LocalPatientFields.FieldConfigurationSetSignature);
        // First() relies on the set's order; the record number must lead it and carry both flags
        // combined, Active | MandatoryGroup1.
        var recordNumber = patientManagement.LocalPatientFields.FieldConfigurations.First();
        Assert.Equal((PatientFieldNumber.PatientRecordNumber, FieldPresenceType.Active | FieldPresenceType.MandatoryGroup1),
            (recordNumber.FieldNumber, recordNumber.FieldPresence));
        Assert.Contains(patientManagement.TrackingPatientFields.FieldConfigurations,
            f => f.FieldNumber == PatientFieldNumber.PatientContactLastName && f.FieldPresence == FieldPresenceType.Active);

        // Every preset, active or not, must be a QScreen one; the active ones must cover exactly
        // these four preset types.
        var presets = (await fixture.Get<ILoadInstrumentMeasurementPresetListService>().LoadAsync(CancellationToken.None)).ToList();
        Assert.All(presets, p => Assert.Equal((int)DeviceType.QScreen, p.DeviceType));
        // Distinct lets several active presets share a type, and ordering both sides by Guid makes
        // the comparison ignore the load order.
        Assert.Equal(new[] { Signatures.InstrumentMeasurementPresetAbr, Signatures.InstrumentMeasurementPresetAssr, Signatures.InstrumentMeasurementPresetAeps, Signatures.InstrumentMeasurementPresetDpoae }.OrderBy(g => g),
            presets.Where(p => p.IsActive).Select(p => p.PresetTypeId).Distinct().OrderBy(g => g));
    }

    [Fact]
    public async Task HiTrackInitSeedsNamedProfilesAndRiskIndicatorsWithItsCodesAndTheAdministratorsSessionReloads()
    {
        // Create registers the configuration loader with the HiTrack id, so the init option and
        // the argument passed to InitializeAsync agree.
        using var fixture = AnnaServicesFixture.Create(Signatures.TrackingSystemHiTrack);

        // On a new database the state is empty, so the fixture's InitializeAsync does run the
        // seeding here.
        await fixture.InitializeAsync(Signatures.TrackingSystemHiTrack);

        Assert.All(fixture.Get<ILoadProfileListService>().Load(), p => Assert.False(string.IsNullOrWhiteSpace(p.Name)));
        var risks = fixture.Get<ILoadRiskIndicatorListService>().Load(true).ToList();
        Assert.All(risks, r => Assert.False(string.IsNullOrWhiteSpace(r.NameTranslations["en"])));
        // Ordinal sorting gives a culture-independent order that matches the expected array, which
        // also fixes the count at nineteen codes.
        Assert.Equal(new[] { "AP", "BW", "CF", "CHEM", "CI", "FX", "HL", "HY", "ME", "MV", "ND", "NN5L", "OD", "RCAREGC", "RHEADT", "RILLNICU", "RNEONATI", "ROMEFF", "RSYNPHL" },
            risks.Select(r => r.RiskIndicator.Code).OrderBy(c => c, StringComparer.Ordinal));
        // The seeded administrator logs in; the session's profile reloads by its name.
        var (_, information) = fixture.Get<IAuthenticateUserService>().LoginUser("Admin", "1234");
        // The login result is not asserted here; the null-forgiving `information!` expects it to
        // succeed, and a failed login surfaces at the setup call or the reload.
        fixture.Get<ISetupUserManagementSystemInformationService>().SetupAuthenticationUserInformation(information!);
        Assert.True(fixture.Get<IReloadAuthenticationInformationService>().Reload().IsOperationSuccessful);
    }

    [Fact]
    public async Task ATrackingSystemsFieldSetKeepsItsFieldsAndTakesTheSavedPresence()
    {
        using var fixture = AnnaServicesFixture.Create(Signatures.TrackingSystemAustraliaQueensland);

        await fixture.InitializeAsync(Signatures.TrackingSystemAustraliaQueensland);

        // Queensland's init seeds the factory default field set.
        var saved = fixture.Get<ILoadConfigurationService<TrackingPatientFieldConfigurationSet>>().Load();
        // The stored set keeps the factory default signature, yet the customized-or-default loader
        // returns a set signed with Queensland's id.
        Assert.Equal(Signatures.FactoryDefaultSettings, saved.FieldConfigurationSetSignature);
        var fields = fixture.Get<ILoadTrackingPatientFieldConfigurationSetService>().GetCustomizedOrDefault();
        Assert.Equal(Signatures.TrackingSystemAustraliaQueensland, fields.FieldConfigurationSetSignature);
        // Queensland's own field list in its order: a saved field takes the saved presence (the record
        // number, read-only there, is saved as unavailable), a field not saved keeps Queensland's.
        Assert.Equal(179, fields.FieldConfigurations.Count());
        // The record number is first in the list and comes back Inactive, the presence that was
        // saved, not Queensland's own.
        var first = fields.FieldConfigurations.First();
        Assert.Equal((PatientFieldNumber.PatientRecordNumber, FieldPresenceType.Inactive), (first.FieldNumber, first.FieldPresence));
        // Single throws if the field is missing or present twice; its presence is Mandatory, a
        // field not taken from the saved set.
        Assert.Equal(FieldPresenceType.Mandatory, fields.FieldConfigurations.Single(f => f.FieldNumber == PatientFieldNumber.PatientRiskIndicatorSummary).FieldPresence);
    }

    [Fact]
    public async Task AForcedInitFailsWhenTheDataStoreUpdateFails()
    {
        using var fixture = AnnaServicesFixture.Create();
        // The first init must succeed, so the forced run below is the only one that meets the
        // damaged file.
        await fixture.InitializeAsync(Signatures.FactoryDefaultSettings);
        // A forced init again, with the patient store damaged: its update, the first of the stores, fails.
        File.WriteAllText(Path.Combine(fixture.Folder, $"{Signatures.DataStorePatientAndTests}.vdb6"), "not a database");

        // force: true is needed; without it the state is no longer empty, the fixture skips the
        // seeding, and nothing would throw.
        await Assert.ThrowsAsync<InvalidOperationException>(() => fixture.InitializeAsync(Signatures.FactoryDefaultSettings, force: true));
    }

    [Fact]
    public void EachTrackingSystemsFieldSetHoldsAllItsFields()
    {
        using var fixture = AnnaServicesFixture.Create();

        // Resolving the array returns every registered provider without any seeding run;
        // ToDictionary fails if two providers share a signature.
        var sets = fixture.Get<IProvideTrackingPatientFieldConfigurationSetService[]>().Select(p => p.Get())
            .ToDictionary(s => s.FieldConfigurationSetSignature, s => s.FieldConfigurations.ToList());

        // Both sides are ordered by signature, so the registration order does not matter; five
        // pairs also fix the number of providers at five.
        Assert.Equal(new[] { (Signatures.FactoryDefaultSettings, 177), (Signatures.TrackingSystemPrisariaUk, 11), (Signatures.TrackingSystemHiTrack, 46),
                (Signatures.TrackingSystemAustraliaQueensland, 179), (Signatures.DataExchangeBavariaSolronor, 32) }.OrderBy(s => s.Item1),
            sets.Select(s => (s.Key, s.Value.Count)).OrderBy(s => s.Item1));
        var hiTrack = sets[Signatures.TrackingSystemHiTrack];
        // Index 0 is the first field of the HiTrack set in the provider's own order.
        Assert.Equal((PatientFieldNumber.RegisteredAs, FieldPresenceType.Required), (hiTrack[0].FieldNumber, hiTrack[0].FieldPresence));
        Assert.Contains(hiTrack, f => f.FieldNumber == PatientFieldNumber.PatientMotherEstimatedAge && f.FieldNumberGroup == PatientFieldNumberGroup.Mother);
    }

    [Fact]
    public async Task InitAgainAddsNoShippedPresetTwiceAndDeactivatesTheOthers()
    {
        // The shipped snapshot is taken before the own preset is added, so it holds only the
        // seeded presets.
        using var fixture = AnnaServicesFixture.Create();
        await fixture.InitializeAsync(Signatures.FactoryDefaultSettings);
        var shipped = await LoadPresetsAsync(fixture);
        var ownPreset = await AddOwnAbrPresetAsync(fixture);

        // The forced run seeds again even though the tracking system is no longer empty.
        await fixture.InitializeAsync(Signatures.FactoryDefaultSettings, force: true);

        var presets = await LoadPresetsAsync(fixture);
        // After the forced run, the user's own preset is deactivated.
        Assert.False(presets.Single(p => p.Id == ownPreset.Id).IsActive);
        // Comparing (Id, IsActive) pairs shows that no shipped preset gained a duplicate id and
        // that none changed its active flag.
        Assert.Equal(shipped.Select(p => (p.Id, p.IsActive)).OrderBy(p => p.Id), presets.Where(p => p.Id != ownPreset.Id).Select(p => (p.Id, p.IsActive)).OrderBy(p => p.Id));
    }

    [Fact]
    public async Task FailedPresetSeedingLeavesThePresetsAsTheyWere()
    {
        using var fixture = AnnaServicesFixture.Create();
        await fixture.InitializeAsync(Signatures.FactoryDefaultSettings);
        var ownPreset = await AddOwnAbrPresetAsync(fixture);
        var before = await LoadPresetsAsync(fixture);
        // An unknown system language is saved before seeding, so the preset seeding fails partway
        // through.
        var commonConfiguration = fixture.Get<ILoadConfigurationService<CommonSystemConfiguration>>().Load();
        commonConfiguration.SystemLanguage = "no-such-language";
        fixture.Get<ISaveConfigurationService<CommonSystemConfiguration>>().Save(commonConfiguration);

        // ThrowsAnyAsync accepts ArgumentException or any type derived from it; only the preset
        // seeding service runs, not the whole init.
        await Assert.ThrowsAnyAsync<ArgumentException>(() => fixture.Get<IRunInitializeSeedDataService>()
            .RunSeedDataAsync(ServiceSignature.MeasurementPresetDataSeedingService, Signatures.FactoryDefaultSettings, CancellationToken.None));

        // The own preset is still active, and the active count equals the count taken before the
        // failed run, so the failure deactivated nothing.
        Assert.True((await LoadPresetsAsync(fixture)).Single(p => p.Id == ownPreset.Id).IsActive);
        Assert.Equal(before.Count(p => p.IsActive), (await LoadPresetsAsync(fixture)).Count(p => p.IsActive));
    }

    [Fact]
    public async Task TheMaintenanceJobReplacesTheCombinedPatientPermissionOnce()
    {
        using var fixture = AnnaServicesFixture.Create();
        await fixture.InitializeAsync(Signatures.FactoryDefaultSettings);
        // The profile holds only the combined permission, which is what makes the replacement job
        // required.
        var profile = fixture.AddProfile("Screeners", PatientManagementPermissions.AddAndEditPatients);
        // A logged-in session is needed because the job reloads it; the failure test below runs
        // without one.
        fixture.LogInNewUser("anna", "secret", profile.Id);
        var job = fixture.Resolver.Resolve<IProvideAsyncJobService>(Signatures.ReplacePatientAddAndEditAccessPermissionJob);
        // The job is resolved by its signature, so its requirement state can be checked before and
        // after the run.
        Assert.Equal(JobRequirementState.Required, job.JobInformation.IsExecutionRequired());

        await fixture.Get<IRunMaintenanceJobsService>().RunMaintenanceAsync(false, Signatures.ReplacePatientAddAndEditAccessPermissionJob, CancellationToken.None);

        // Only associations flagged true count as granted; exactly AddPatients and EditPatients
        // must remain, so the combined permission is gone.
        var granted = fixture.Get<ILoadProfileAccessPermissionAssociationListService>().Load(profile.Id).Where(a => a.AccessPermissionFlag).Select(a => a.AccessPermissionId);
        Assert.Equal(new[] { PatientManagementPermissions.AddPatients, PatientManagementPermissions.EditPatients }.OrderBy(g => g), granted.OrderBy(g => g));
        // Once the job has run it reports NotRequired, so a second maintenance run would not
        // repeat it.
        Assert.Equal(JobRequirementState.NotRequired, job.JobInformation.IsExecutionRequired());
    }

    [Fact]
    public async Task APermissionReplacementThatFailsIsReportedAsFailed()
    {
        using var fixture = AnnaServicesFixture.Create();
        await fixture.InitializeAsync(Signatures.FactoryDefaultSettings);
        // No user is logged in here, unlike the replacement test above.
        fixture.AddProfile("Screeners", PatientManagementPermissions.AddAndEditPatients);
        var summaries = new List<object>();
        // The handler is attached before the job runs, so every summary the job raises is captured
        // in order.
        fixture.Get<IMessagingContainerManagerService>().MessageSourceSummarySet += (_, e) => summaries.Add(e.SummaryInfo.Summary);

        // With no user logged on, as when the job runs automatically, the session can't be reloaded.
        await fixture.Resolver.Resolve<IProvideAsyncJobService>(Signatures.ReplacePatientAddAndEditAccessPermissionJob).RunAsync(CancellationToken.None);

        // Exactly one summary is expected, and it must be the failure value.
        Assert.Equal(new object[] { SeedNewAccessPermissionSummary.SeedSplitAddAndEditPatientFailed }, summaries);
    }

    [Fact]
    public void ThePermissionSeedingJobsAreRegisteredUnderTheirSignatures()
    {
        using var fixture = AnnaServicesFixture.Create();

        // IsResolvable checks each keyed registration without resolving or running the job.
        Assert.All(new[] { Signatures.SeedQScreenAddPatientAccessPermissionJob, Signatures.SeedQScreenAllowUsageQrAndBarcodeScannerAccessPermissionJob, Signatures.SeedSentieroAddPatientAccessPermissionJob },
            signature => Assert.True(fixture.Resolver.IsResolvable<IProvideAsyncJobService>(signature)));
    }

    /// <summary>
    /// The result is materialized into a list so that callers can enumerate it more than once and
    /// compare snapshots.
    /// </summary>
    private static async Task<List<InstrumentMeasurementPreset>> LoadPresetsAsync(AnnaServicesFixture fixture) =>
        (await fixture.Get<ILoadInstrumentMeasurementPresetListService>().LoadAsync(CancellationToken.None)).ToList();

    /// <summary>An ABR preset of the user's own, saved as the device management screen saves it.</summary>
    private static async Task<InstrumentMeasurementPreset> AddOwnAbrPresetAsync(AnnaServicesFixture fixture)
    {
        // The configuration blob is the serialized default ABR setting.
        var preset = new InstrumentMeasurementPreset
        {
            Id = Guid.NewGuid(), Name = "Clinic ABR", Description = "35 dB", PresetTypeId = Signatures.InstrumentMeasurementPresetAbr,
            DeviceType = (int)DeviceType.QScreen, IsActive = true,
            ConfigurationBlob = fixture.Get<IEntitySerializationProviderService<string>>().Serialize(new QScreenAbrPresetConfigurationSetting())
        };
        // The save returns a tuple; only its success member is asserted, and the unchanged preset
        // object is returned for later lookups by Id.
        Assert.True((await fixture.Get<ISaveInstrumentMeasurementPresetService>().AddInstrumentMeasurementPresetAsync(preset, CancellationToken.None)).success);
        return preset;
    }
}
