/*
 * Exercises the site, facility, location type, instrument and measurement preset services of a
 * fresh fixture: items are added through helpers that fail the test on a refused save, then
 * loaded, changed and deleted. Facilities join a site and any number of location types through
 * association rows, and users can point at a facility, so deletes must free references first.
 * Other tests check that duplicate codes are refused with a module message id, that message ids
 * map to their resource texts, and that renaming an instrument keeps the data the device reported.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>Sites, facilities, location types, instruments and measurement presets, as the management screens keep them.</summary>
public sealed class SiteFacilityInstrumentTests : IDisposable
{
    /// <summary>
    /// A new fixture per test instance, so every list load in a test starts from an empty store.
    /// </summary>
    private readonly BusinessServicesFixture _fixture = BusinessServicesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    private T Get<T>() => _fixture.Get<T>();

    /// <summary>
    /// Adds a site named from its code and fails the test unless the returned success flag is set.
    /// </summary>
    private Site AddSite(string code)
    {
        var site = new Site { Id = Guid.NewGuid(), Name = $"Site {code}", Code = code };
        Assert.True(Get<ISaveSiteService>().AddSite(site).success);
        return site;
    }

    /// <summary>
    /// Location types are saved through the location service; justAdded must be set for a new code.
    /// </summary>
    private LocationType AddLocationType(string code)
    {
        var locationType = new LocationType { Id = Guid.NewGuid(), Name = $"Ward {code}", Code = code };
        Assert.True(Get<ISaveLocationService>().AddLocation(locationType).justAdded);
        return locationType;
    }

    /// <summary>
    /// Adds a facility under the given site with one association row per location type id; with no
    /// ids the association list is empty.
    /// </summary>
    private Facility AddFacility(string code, Guid siteId, params Guid[] locationTypeIds)
    {
        var facility = new Facility { Id = Guid.NewGuid(), SiteId = siteId, Name = $"Facility {code}", Code = code };
        Assert.True(Get<ISaveFacilityService>().AddFacility(facility,
            locationTypeIds.Select(id => new FacilityLocationTypeAssociation { FacilityId = facility.Id, LocationTypeId = id }).ToList()).IsSuccess);
        return facility;
    }

    [Fact]
    public void SiteFacilityAndLocationTypeAreAddedChangedAndDeleted()
    {
        var site = AddSite("S1");
        var ward = AddLocationType("W1");
        var facility = AddFacility("F1", site.Id, ward.Id);

        // The facility holds exactly the one location type it was added with.
        Assert.Equal(ward.Id, Assert.Single(Get<ILoadFacilityLocationTypeAssociationListService>().Load(facility.Id, true)).LocationTypeId);
        var loadedSite = Assert.Single(Get<ILoadSiteListService>().Load(true));
        loadedSite.Name = "North";
        Assert.True(Get<ISaveSiteService>().UpdateSite(loadedSite).success);
        Assert.Equal("North", Assert.Single(Get<ILoadSiteListService>().Load(true)).Name);

        // The facility is deleted first because it holds the site and the location type, which are
        // refused while a facility refers to them.
        Assert.True(Get<IDeleteFacilityService>().DeleteFacility(facility.Id).Success);
        Assert.True(Get<IDeleteLocationService>().DeleteLocation(ward.Id).isItemDeleted);
        Assert.True(Get<IDeleteSiteService>().DeleteSite(site.Id).success);
        // With everything deleted, all three lists are empty.
        Assert.Empty(Get<ILoadFacilityListService>().Load(false));
        Assert.Empty(Get<ILoadLocationListService>().Load(false));
        Assert.Empty(Get<ILoadSiteListService>().Load(false));
    }

    [Fact]
    public void DuplicateCodesAreRefused()
    {
        var site = AddSite("S1");
        var ward = AddLocationType("W1");
        AddFacility("F1", site.Id);

        // Each duplicate add returns false with its own module's duplicated-code message id,
        // compared as a tuple.
        Assert.Equal((false, SiteManagementMessageIds.SiteSaveFailedSiteCodeDuplicated), Get<ISaveSiteService>().AddSite(new Site { Id = Guid.NewGuid(), Name = "Other", Code = "S1" }));
        Assert.Equal((false, LocationManagementMessageIds.LocationTypeSaveFailedLocationTypeCodeDuplicated), Get<ISaveLocationService>().AddLocation(new LocationType { Id = Guid.NewGuid(), Name = "Other", Code = "W1" }));
        Assert.Equal((false, FacilityManagementMessageIds.FacilitySaveFailedFacilityCodeDuplicated),
            Get<ISaveFacilityService>().AddFacility(new Facility { Id = Guid.NewGuid(), SiteId = site.Id, Name = "Other", Code = "F1" }, Array.Empty<FacilityLocationTypeAssociation>()));
        // The refused location type was not stored, so the only one is the first.
        Assert.Equal(ward.Id, Assert.Single(Get<ILoadLocationListService>().Load(true)).Id);
    }

    [Fact]
    public void ReferencedSiteFacilityAndLocationTypeAreNotDeleted()
    {
        var site = AddSite("S1");
        var ward = AddLocationType("W1");
        var facility = AddFacility("F1", site.Id, ward.Id);
        var user = _fixture.AddUser("anna", "secret", _fixture.AddProfile("Screeners").Id);
        // Assigning the user to the facility adds a second reference, so the facility itself is
        // now in use.
        user.FacilityId = facility.Id;
        user.Password = null;
        Assert.True(Get<ISaveUserService>().UpdateUser(user).Success);

        // Each delete is refused with an in-use message id: the site and location type are held by
        // the facility, the facility by the user; the single facility remains.
        Assert.Equal((false, SiteManagementMessageIds.DeleteSiteFailedSiteInUseByFacility), Get<IDeleteSiteService>().DeleteSite(site.Id));
        Assert.Equal((false, LocationManagementMessageIds.DeleteLocationFailedLocationInUseByFacility), Get<IDeleteLocationService>().DeleteLocation(ward.Id));
        Assert.Equal((false, FacilityManagementMessageIds.DeleteFacilityFailedFacilityInUseByUser), Get<IDeleteFacilityService>().DeleteFacility(facility.Id));
        Assert.Single(Get<ILoadFacilityListService>().Load(false));
    }

    [Fact]
    public void InstrumentIsAddedChangedAndDeletedAndItsCodeIsUnique()
    {
        var instrument = new Instrument { Id = Guid.NewGuid(), Name = "Screener 1", Code = "I1", Serial = "123456", DeviceType = 1 };
        Assert.True(Get<ISaveInstrumentService>().AddInstrument(instrument).IsOperationSuccessful);
        // A second instrument with the same code is refused with the code-not-unique message id
        // and nothing is added, so one row loads below.
        Assert.Equal(InstrumentManagementMessageIds.InstrumentCodeNotUnique,
            Get<ISaveInstrumentService>().AddInstrument(new Instrument { Id = Guid.NewGuid(), Name = "Screener 2", Code = "I1", Serial = "654321" }).MessageId);

        // Load returns entries that wrap the instrument, hence the Instrument property.
        var loaded = Assert.Single(Get<ILoadInstrumentListService>().Load().Entities).Instrument;
        loaded.Name = "Ward screener";
        Assert.True(Get<ISaveInstrumentService>().UpdateInstrument(loaded).IsOperationSuccessful);
        Assert.Equal("Ward screener", Assert.Single(Get<ILoadInstrumentListService>().Load().Entities).Instrument.Name);

        Assert.True(Get<IDeleteInstrumentService>().DeleteInstrument(instrument.Id).IsOperationSuccessful);
        Assert.Empty(Get<ILoadInstrumentListService>().Load().Entities);
    }

    [Fact]
    public void AFailedInstrumentDeleteIsReportedAsADeleteFailure()
    {
        // The message provider is resolved by the instrument module's category id and maps a
        // message id to its resource text.
        var messages = _fixture.Resolver.Resolve<IProvideMessageIdInformationService>(InstrumentManagementMessageIds.CategoryId);

        Assert.Equal(MessageIdsStringResources.InstrumentManagement_MessageId_DataStoreDeleteFailure, messages.GetMessageTextOrDefault(InstrumentManagementMessageIds.DataStoreDeleteFailure));
    }

    [Fact]
    public void AFailedAlgoCommonConfigurationSaveIsReportedAsASaveFailure()
    {
        var messages = _fixture.Resolver.Resolve<IProvideMessageIdInformationService>(InstrumentManagementMessageIds.CategoryId);

        // Same lookup as the delete-failure test, here for the failed save of the algorithm common
        // configuration.
        Assert.Equal(MessageIdsStringResources.InstrumentManagement_MessageId_AlgoCommonConfigurationSaveFailure, messages.GetMessageTextOrDefault(InstrumentManagementMessageIds.AlgoCommonConfigurationSaveFailure));
    }

    [Fact]
    public async Task ARenamedInstrumentKeepsItsDeviceDataAndTheQrCodeOptionIsStored()
    {
        // The instrument as device registration stores it, with the data the device reports.
        var instrument = new Instrument
        {
            Id = Guid.NewGuid(), Name = "Screener 1", Code = "I1", Serial = "123456", DeviceType = 1, FirmwareBuildNumber = 4711,
            HardwareVersion = "B", LanguagePackName = "EU", LastConnected = new DateTime(2024, 5, 6, 7, 8, 9), LastUpdated = new DateTime(2024, 5, 6)
        };
        Assert.True(Get<ISaveInstrumentService>().AddInstrument(instrument).IsOperationSuccessful);
        // Read back so the update below starts from the stored row.
        var row = Assert.Single(Get<ILoadInstrumentListService>().Load().Entities).Instrument;

        // The device list's save of a renamed row with the QR-code option ticked.
        var renamed = new Instrument
        {
            Id = row.Id, Name = "Ward screener", Serial = row.Serial, Code = row.Code, SiteId = row.SiteId, FirmwareBuildNumber = row.FirmwareBuildNumber,
            HardwareVersion = row.HardwareVersion, LanguagePackName = row.LanguagePackName, LastConnected = row.LastConnected, LastUpdated = row.LastUpdated, Modified = row.Modified
        };
        // Passes empty user and facility association lists, settings with the QR option set, and
        // null for the next argument.
        Assert.True((await Get<ISaveInstrumentService>().UpdateInstrumentAsync(renamed, new List<InstrumentUserAssociation>(), new List<InstrumentFacilityAssociation>(),
            new AlgoCommonSettings { DisplayQrResultOnDevice = true }, null, CancellationToken.None)).IsOperationSuccessful);

        var saved = Assert.Single(Get<ILoadInstrumentListService>().Load().Entities).Instrument;
        // The name changes while the device-reported firmware, hardware, language pack and
        // timestamps stay as added; the L suffix gives that expected value the long type of the
        // loaded build number.
        Assert.Equal(("Ward screener", 4711L, "B", "EU", instrument.LastConnected, instrument.LastUpdated),
            (saved.Name, saved.FirmwareBuildNumber, saved.HardwareVersion, saved.LanguagePackName, saved.LastConnected, saved.LastUpdated));
        // The QR option sent with the update is read back through the configuration loader for the
        // algorithm common settings.
        Assert.True(Get<ILoadConfigurationService<AlgoCommonSettings>>().Load().DisplayQrResultOnDevice);
    }

    [Fact]
    public void MeasurementPresetIsAddedChangedAndDeleted()
    {
        var preset = new InstrumentMeasurementPreset { Id = Guid.NewGuid(), Name = "Quick ABR", PresetTypeId = Guid.NewGuid(), DeviceType = 1, ConfigurationBlob = "{}", IsActive = true };
        Assert.True(Get<ISaveInstrumentMeasurementPresetService>().AddInstrumentMeasurementPreset(preset).success);

        // Loads by the preset type id generated above, which only this preset has.
        var loaded = Assert.Single(Get<ILoadInstrumentMeasurementPresetListService>().LoadByPresetTypeId(preset.PresetTypeId));
        loaded.Name = "Slow ABR";
        Assert.True(Get<ISaveInstrumentMeasurementPresetService>().UpdateInstrumentMeasurementPreset(loaded).success);
        Assert.Equal("Slow ABR", Assert.Single(Get<ILoadInstrumentMeasurementPresetListService>().Load()).Name);

        // After the delete, the full preset list is empty.
        Assert.True(Get<IDeleteInstrumentMeasurementPresetService>().DeleteInstrumentMeasurementPreset(preset.Id).IsSuccess);
        Assert.Empty(Get<ILoadInstrumentMeasurementPresetListService>().Load());
    }
}
