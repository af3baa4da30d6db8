/*
 * Runs the data access services resolved from a test fixture's container against the
 * configurations data store. Each test starts the store before its body and commits it afterwards,
 * and xUnit creates a new class instance for every test. Each test adds entities, reads them back
 * through list, single, id and filter loaders, changes them and deletes them. Along the way it
 * checks the duplicate and in-use verifications. Concurrency is tested by saving a change through
 * one loaded copy and then saving an older copy of the same row, which must throw
 * DataStoreConcurrencyException.
 */
using QuareVel.ANNA.DataLayer.Contracts.Services.InstrumentManagement.InstrumentPresets;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services.FacilityLocationTypes;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services.LocationTypes;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.Authentication;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.Dto.ProfileManagement;
using QuareVel.FacilityManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.LocationManagement.Model;
using QuareVel.ProfileManagement.Model;
using QuareVel.SiteManagement.Model;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using Xunit;
using MeasurementPreset = QuareVel.InstrumentManagement.Model.InstrumentMeasurementPreset;

namespace QuareVel.Database.Tests;

/// <summary>
/// Users, profiles, sites, facilities, location types and instruments through the registered
/// data access services, in one transaction on the configurations store as the program runs them.
/// </summary>
public sealed class UserSiteInstrumentDataAccessTests : IDisposable
{
    /// <summary>
    /// Each test gets its own fixture, because xUnit builds a new instance of this class for every
    /// test.
    /// </summary>
    private readonly DatabaseFixture _fixture = DatabaseFixture.Create();
    private readonly IProvideDatabaseDataStoreService _dataStore;

    public UserSiteInstrumentDataAccessTests()
    {
        // The store is looked up by signature from the factory and started before the test body
        // runs. Services resolved later in the test then read back rows written earlier in the
        // same test without an intermediate commit.
        _dataStore = _fixture.Resolver.Resolve<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(Signatures.DataStoreConfigurations);
        _dataStore.Start();
    }

    public void Dispose()
    {
        // Commit runs before the fixture is disposed, because the store was obtained through the
        // fixture's resolver.
        _dataStore.Commit();
        _fixture.Dispose();
    }

    /// <summary>
    /// Services are resolved again on every call rather than cached, so each step uses whatever the
    /// container hands out at that moment.
    /// </summary>
    private T Get<T>() => _fixture.Resolver.Resolve<T>();

    /// <summary>
    /// Creates an active user with fixed names, password and language. When no profile id is
    /// passed, a random Guid is used that matches no stored profile. Tests that need a real
    /// profile, such as the authentication test, must therefore pass one in. The returned object is
    /// the same instance given to the add service.
    /// </summary>
    private User AddUser(string loginName, Guid? profileId = null)
    {
        var user = new User { Id = Guid.NewGuid(), LoginName = loginName, Forename = "Anna", Surname = "Berg", Password = "secret", ProfileId = profileId ?? Guid.NewGuid(), Language = "de", IsActive = true };
        Get<IAddUserDataAccessService>().AddUser(user);
        return user;
    }

    [Fact]
    public void UserIsAddedLoadedChangedAndDeleted()
    {
        var user = AddUser("anna");

        // The true argument limits the list to active users. After IsActive is cleared below, the
        // same call returns nothing, while loading by id still finds the user.
        var loaded = Assert.Single(Get<ILoadUserListDataAccessService>().LoadUsers(true));
        Assert.Equal((user.Id, "anna"), (loaded.Id, loaded.LoginName));
        Assert.Equal("Berg", Get<ILoadSingleUserDataAccessService>().LoadUserByLoginName("anna").Surname);

        // This copy is loaded before the change is saved, so it carries the old concurrency value.
        // Saving it after the newer change must fail with DataStoreConcurrencyException instead of
        // overwriting the surname.
        var stale = Get<ILoadSingleUserDataAccessService>().LoadUserById(user.Id);
        loaded.Surname = "Lind";
        loaded.IsActive = false;
        Get<IChangeUserDataAccessService>().ChangeUser(loaded);
        stale.Surname = "Stale";
        Assert.Throws<DataStoreConcurrencyException>(() => Get<IChangeUserDataAccessService>().ChangeUser(stale));
        Assert.Empty(Get<ILoadUserListDataAccessService>().LoadUsers(true));
        Assert.Equal("Lind", Assert.Single(Get<ILoadUserListDataAccessService>().LoadUsers(new[] { user.Id })).Surname);

        Get<IDeleteUserDataAccessService>().DeleteUser(user.Id);
        Assert.Null(Get<ILoadSingleUserDataAccessService>().LoadUserById(user.Id));
        // Once the row is gone, saving the earlier loaded copy throws DataStoreException instead
        // of silently doing nothing.
        Assert.Throws<DataStoreException>(() => Get<IChangeUserDataAccessService>().ChangeUser(loaded));
    }

    [Fact]
    public void LoginNameInUseIsCountedWithoutItsOwner()
    {
        var user = AddUser("anna");
        var verification = Get<IVerifyDuplicateLoginNameDataAccessService>();

        // The optional id excludes that user from the count. For example, "anna" counts 1 in
        // general but 0 when her own id is passed, which is the case when she keeps her own name.
        // An unused name counts 0.
        Assert.Equal(1, verification.GetNumberOfLoginNameInUse("anna"));
        Assert.Equal(0, verification.GetNumberOfLoginNameInUse("anna", user.Id));
        Assert.Equal(0, verification.GetNumberOfLoginNameInUse("ben"));
    }

    [Fact]
    public void AuthenticationInformationIsLoadedWithProfileAndLevelAndLoginAttemptsAreStored()
    {
        // A hierarchy level and a profile are stored first so that the authentication information
        // can carry the profile name and the level number. The second user is deactivated to show
        // that inactive users are left out.
        var level = new UserProfileHierarchyLevel { Id = Guid.NewGuid(), Name = "Administrators", Level = 10, IsActive = true };
        Get<IAddUserProfileHierarchyLevelDataAccessService>().AddUserProfileHierarchyLevel(level);
        var profile = new UserProfile { Id = Guid.NewGuid(), Name = "Admin", UserProfileHierarchyLevelId = level.Id };
        Get<IAddProfileDataAccessService>().AddProfile(profile);
        var user = AddUser("anna", profile.Id);
        var inactive = AddUser("ben");
        inactive.IsActive = false;
        Get<IChangeUserDataAccessService>().ChangeUser(inactive);
        var authentication = Get<ILoadAuthenticationUserInformationService>();

        var information = Assert.Single(authentication.GetByLoginName("anna"));
        // The password comes back exactly as it was stored on the user, and the level arrives as a
        // nullable int.
        Assert.Equal((user.Id, "secret", "Admin", (int?)10), (information.UserId, information.EncryptedPassword, information.ProfileName, information.UserProfileHierarchyLevel));
        Assert.Empty(authentication.GetByLoginName("ben"));

        // A fixed timestamp is used so the stored lock time can be compared exactly when it is
        // read back.
        var lockTime = new DateTime(2026, 1, 2, 3, 4, 5);
        // For an existing user the attempt count and lock time are written, and the method returns
        // true. Both values are then visible through GetByUserId.
        Assert.True(Get<IStoreUserLoginAttemptDataAccessService>().TryStoreLoginAttempt(
            new AuthenticationResultInformation(AuthenticationResult.UserAccountIsLocked, "anna", user.Id, 3, 0, lockTime)));
        information = authentication.GetByUserId(user.Id);
        Assert.Equal((3, lockTime), (information.LoginAttempts, information.UserLockTimeStamp));
        // An unknown user id makes the method return false rather than throw.
        Assert.False(Get<IStoreUserLoginAttemptDataAccessService>().TryStoreLoginAttempt(
            new AuthenticationResultInformation(AuthenticationResult.UserAccountIsLocked, "carl", Guid.NewGuid(), 1)));
    }

    [Fact]
    public void ProfileHierarchyLevelAndAccessPermissionsAreAddedLoadedChangedAndDeleted()
    {
        var level = new UserProfileHierarchyLevel { Id = Guid.NewGuid(), Name = "Users", Level = 1, IsActive = true };
        Get<IAddUserProfileHierarchyLevelDataAccessService>().AddUserProfileHierarchyLevel(level);
        // One level with value 1 is not a duplicate. After a second level with the same value is
        // added, the check returns true.
        Assert.False(Get<IVerifyDuplicateUserProfileHierarchyLevelDataAccessService>().IsUserProfileHierarchyLevelDuplicate(1));
        Get<IAddUserProfileHierarchyLevelDataAccessService>().AddUserProfileHierarchyLevel(
            new UserProfileHierarchyLevel { Id = Guid.NewGuid(), Name = "Others", Level = 1, IsActive = true });
        Assert.True(Get<IVerifyDuplicateUserProfileHierarchyLevelDataAccessService>().IsUserProfileHierarchyLevelDuplicate(1));
        level.Name = "Screeners";
        level.IsActive = false;
        Get<IChangeUserProfileHierarchyLevelDataAccessService>().ChangeUserProfileHierarchyLevel(level);
        Assert.Equal("Screeners", Get<ILoadUserProfileHierarchyLevelListDataAccessService>().LoadProfileHierarchyLevel(level.Id).Name);
        // The renamed level is inactive, so the active-only list returns just "Others", while
        // loading by id still finds it.
        Assert.Equal("Others", Assert.Single(Get<ILoadUserProfileHierarchyLevelListDataAccessService>().LoadProfileHierarchyLevels(true)).Name);

        var profile = new UserProfile { Id = Guid.NewGuid(), Name = "Screener", UserProfileHierarchyLevelId = level.Id };
        Get<IAddProfileDataAccessService>().AddProfile(profile);
        var permission = Guid.NewGuid();
        var association = new ProfileAccessPermissionAssociation { ProfileId = profile.Id, AccessPermissionId = permission, AccessPermissionFlag = true };
        Get<IAddProfileAccessPermissionAssociationDataAccessService>().AddProfileAccessPermissionAssociation(association);
        var user = AddUser("anna", profile.Id);
        Assert.True(Get<IVerifyProfileUsedByUserDataAccessService>().IsProfileUsedByAnyUser(profile.Id));
        // Only users whose profile holds the permission with the flag set are returned. Clearing
        // the flag below makes the same call return an empty list.
        Assert.Equal(new[] { user.Id }, Get<ILoadUserIdsByProfileAccessPermissionService>().Load(permission, true));

        association.AccessPermissionFlag = false;
        Get<IChangeProfileAccessPermissionAssociationDataAccessService>().ChangeProfileAccessPermissionAssociation(association);
        Assert.Empty(Get<ILoadUserIdsByProfileAccessPermissionService>().Load(permission, true));
        // The filter by profile and permission still finds the association after its flag was
        // cleared. This shows the flag is stored and not treated as a deletion.
        Assert.False(Assert.Single(Get<ILoadAccessPermissionAssociationsDataAccessService>().LoadByFilter(
            new DtoAccessPermissionLoadFilter { UserProfileIds = new[] { profile.Id }, AccessPermissionIds = new[] { permission } })).AccessPermissionFlag);
        Assert.Equal(profile.Id, Assert.Single(Get<ILoadAccessPermissionAssociationsByAccessPermissionIdDataAccessService>().LoadAnyByAccessPermissionIds(new[] { permission })).ProfileId);

        var loaded = Get<ILoadProfileListDataAccessService>().LoadProfile(profile.Id);
        loaded.Name = "Senior screener";
        Get<IChangeProfileDataAccessService>().ChangeProfile(loaded);
        Assert.Equal("Senior screener", Assert.Single(Get<ILoadProfileListDataAccessService>().LoadProfiles()).Name);
        Assert.Equal(new[] { profile.Id }, Get<IVerifyUserProfileExistenceDataAccessService>().GetProfileIds());

        // Deletion runs dependents first: the association, then the user, then the profile. The
        // in-use check turns false only once the user is gone.
        Get<IDeleteProfileAccessPermissionAssociationDataAccessService>().DeleteProfileAccessPermissionAssociation(association);
        Assert.Empty(Get<ILoadAccessPermissionAssociationsDataAccessService>().Load(profile.Id));
        Get<IDeleteUserDataAccessService>().DeleteUser(user.Id);
        Assert.False(Get<IVerifyProfileUsedByUserDataAccessService>().IsProfileUsedByAnyUser(profile.Id));
        Get<IDeleteProfileDataAccessService>().DeleteProfile(profile.Id);
        Assert.Null(Get<ILoadProfileListDataAccessService>().LoadProfile(profile.Id));
    }

    [Fact]
    public void SiteFacilityAndLocationTypeAreAddedLoadedChangedAndDeleted()
    {
        var site = new Site { Id = Guid.NewGuid(), Name = "North", Code = "N" };
        Get<IAddSiteDataAccessService>().AddSite(site);
        // Passing the site's own id excludes it from the check, so its own code is not a
        // duplicate. With null, as for a new site, the same code counts as taken.
        Assert.False(Get<IVerifyDuplicateSiteCodeDataAccessService>().IsSiteCodeDuplicate("N", site.Id));
        Assert.True(Get<IVerifyDuplicateSiteCodeDataAccessService>().IsSiteCodeDuplicate("N", null));
        var facility = new Facility { Id = Guid.NewGuid(), SiteId = site.Id, Name = "Ward", Code = "W", OrderNumber = 1 };
        Get<IAddFacilityDataAccessService>().AddFacility(facility);
        Assert.True(Get<IVerifyDuplicateFacilityCodeDataAccessService>().IsFacilityCodeDuplicate("W", null));
        Assert.True(Get<IVerifySiteUsedByFacilityDataAccessService>().IsSiteUsedByAnyFacility(site.Id));
        var locationType = new LocationType { Id = Guid.NewGuid(), Name = "Delivery room", Code = "DR" };
        // The location type is stored through the location add service, and its id is what the
        // facility association refers to.
        Get<IAddLocationDataAccessService>().AddLocation(locationType);
        var association = new FacilityLocationTypeAssociation { FacilityId = facility.Id, LocationTypeId = locationType.Id };
        Get<IAddFacilityLocationTypeAssociationDataAccessService>().AddFacilityLocationTypeAssociation(association);
        Assert.True(Get<IVerifyLocationUsedByFacilityDataAccessService>().IsLocationUsedByAnyFacility(locationType.Id));
        Assert.Equal(locationType.Id, Assert.Single(Get<ILoadFacilityLocationTypeAssociationListDataAccessService>().LoadFacilityLocationTypeAssociations(facility.Id, true)).LocationTypeId);

        var loadedSite = Assert.Single(Get<ILoadSiteListDataAccessService>().LoadSites(true));
        loadedSite.Name = "South";
        // Setting Inactive hides the site from the active-only list, while loading by id still
        // returns it with the new name.
        loadedSite.Inactive = DateTime.Now;
        Get<IChangeSiteDataAccessService>().ChangeSite(loadedSite);
        Assert.Empty(Get<ILoadSiteListDataAccessService>().LoadSites(true));
        Assert.Equal("South", Assert.Single(Get<ILoadSiteListDataAccessService>().Load(new[] { site.Id })).Name);
        var loadedFacility = Assert.Single(Get<ILoadFacilityListDataAccessService>().LoadFacilitiesBySiteId(site.Id));
        loadedFacility.Name = "Nursery";
        Get<IChangeFacilityDataAccessService>().ChangeFacility(loadedFacility);
        Assert.Equal("Nursery", Assert.Single(Get<ILoadFacilityListDataAccessService>().LoadFacilities(true)).Name);
        var loadedLocationType = Assert.Single(Get<ILoadLocationListDataAccessService>().LoadLocations(true));
        loadedLocationType.Inactive = DateTime.Now;
        Get<IChangeLocationDataAccessService>().ChangeLocation(loadedLocationType);
        Assert.Empty(Get<ILoadLocationListDataAccessService>().LoadLocations(true));
        // Deactivating the location type also removes the facility's association from the
        // active-only association list, even though the association row itself is unchanged.
        Assert.Empty(Get<ILoadFacilityLocationTypeAssociationListDataAccessService>().LoadFacilityLocationTypeAssociations(facility.Id, true));

        // Association, location type and facility are removed before the site, and the site is no
        // longer reported as in use once its facility is deleted.
        Get<IDeleteFacilityLocationTypeAssociationDataAccessService>().DeleteFacilityLocationTypeAssociationByFacilityId(facility.Id);
        Get<IDeleteLocationDataAccessService>().DeleteLocation(locationType.Id);
        Get<IDeleteFacilityDataAccessService>().DeleteFacility(facility.Id);
        Assert.False(Get<IVerifySiteUsedByFacilityDataAccessService>().IsSiteUsedByAnyFacility(site.Id));
        Get<IDeleteSiteDataAccessService>().DeleteSite(site.Id);
        // The false argument includes inactive sites as well, so the empty result shows the row is
        // actually gone.
        Assert.Empty(Get<ILoadSiteListDataAccessService>().LoadSites(false));
        // Deleting a site that no longer exists throws DataStoreException.
        Assert.Throws<DataStoreException>(() => Get<IDeleteSiteDataAccessService>().DeleteSite(site.Id));
    }

    [Fact]
    public void LocationTypesOfFacilitiesAreLoadedByIdsInTheTransaction()
    {
        var site = new Site { Id = Guid.NewGuid(), Name = "North", Code = "N" };
        Get<IAddSiteDataAccessService>().AddSite(site);
        var facility = new Facility { Id = Guid.NewGuid(), SiteId = site.Id, Name = "Ward", Code = "W", OrderNumber = 1 };
        Get<IAddFacilityDataAccessService>().AddFacility(facility);
        var locationType = new LocationType { Id = Guid.NewGuid(), Name = "Delivery room", Code = "DR" };
        Get<IAddLocationDataAccessService>().AddLocation(locationType);
        Get<IAddFacilityLocationTypeAssociationDataAccessService>().AddFacilityLocationTypeAssociation(
            new FacilityLocationTypeAssociation { FacilityId = facility.Id, LocationTypeId = locationType.Id });

        // The association and location type were added in this test's still-open transaction, and
        // both loaders already return them.
        Assert.Equal(locationType.Id, Assert.Single(Get<ILoadFacilityLocationTypesDataAccessService>().Get(new[] { facility.Id })).LocationTypeId);
        // An empty id list returns an empty result rather than throwing.
        Assert.Empty(Get<ILoadFacilityLocationTypesDataAccessService>().Get(Array.Empty<Guid>()));
        Assert.Equal("DR", Assert.Single(Get<ILoadLocationTypesDataAccessServices>().Get(new[] { locationType.Id })).Code);
    }

    [Fact]
    public void InstrumentWithUsersAndFacilitiesIsAddedLoadedChangedAndDeleted()
    {
        var instrument = new Instrument { Id = Guid.NewGuid(), Name = "Screener 1", Code = "S1", Serial = "123456", Manufacturer = 1, DeviceType = 7 };
        Get<IAddInstrumentDataAccessService>().AddInstrument(instrument);
        // The second instrument differs in serial and device type and has no manufacturer. A
        // filter on serial and device type therefore matches only the first, while a null filter
        // returns both.
        Get<IAddInstrumentDataAccessService>().AddInstrument(new Instrument { Id = Guid.NewGuid(), Name = "Screener 2", Code = "S2", Serial = "654321", DeviceType = 8 });
        // This check is the inverse of the duplicate checks: it returns true when the code is
        // unique. Excluding the instrument's own id makes "S1" unique, and with null it is taken.
        Assert.True(Get<IProvideUniqueInstrumentCodeVerificationService>().IsInstrumentCodeUnique("S1", instrument.Id));
        Assert.False(Get<IProvideUniqueInstrumentCodeVerificationService>().IsInstrumentCodeUnique("S1", null));
        var user = AddUser("anna");
        // No facility row is stored for this id, yet the association is added and later loaded by
        // it.
        var facilityId = Guid.NewGuid();
        Get<IAddInstrumentUserAssociationDataAccessService>().AddInstrumentUserAssociations(new[] { new InstrumentUserAssociation { InstrumentId = instrument.Id, UserId = user.Id } });
        Get<IAddInstrumentFacilityAssociationDataAccessService>().AddInstrumentFacilityAssociations(new[] { new InstrumentFacilityAssociation { InstrumentId = instrument.Id, FacilityId = facilityId } });

        var loaded = Assert.Single(Get<ILoadInstrumentListDataAccessService>().LoadInstruments(new DtoInstrumentLoadFilter { Serial = "123456", DeviceType = 7 }));
        Assert.Equal((instrument.Id, "Screener 1"), (loaded.Id, loaded.Name));
        Assert.Equal(2, Get<ILoadInstrumentListDataAccessService>().LoadInstruments(null).Count());
        Assert.Equal(user.Id, Assert.Single(Get<ILoadInstrumentUserAssociationListDataAccessService>().LoadInstrumentUserAssociationsByInstrumentIds(new[] { instrument.Id })).UserId);
        Assert.Equal(instrument.Id, Assert.Single(Get<ILoadInstrumentFacilityAssociationListDataAccessService>().LoadInstrumentFacilityAssociationsByFacilityIds(new[] { facilityId })).InstrumentId);

        // This older copy is loaded before the rename is saved, so saving it afterwards must
        // throw. The stored name stays "Screener A".
        var stale = Get<ILoadInstrumentListDataAccessService>().LoadInstruments(new DtoInstrumentLoadFilter { InstrumentId = instrument.Id }).Single();
        loaded.Name = "Screener A";
        Get<IChangeInstrumentDataAccessService>().ChangeInstrument(loaded);
        Assert.Throws<DataStoreConcurrencyException>(() => Get<IChangeInstrumentDataAccessService>().ChangeInstrument(stale));
        Assert.Equal("Screener A", Get<ILoadInstrumentListDataAccessService>().LoadInstruments(new DtoInstrumentLoadFilter { InstrumentId = instrument.Id }).Single().Name);

        // User links are removed by user id and facility links by instrument id. Both loaders then
        // return nothing for the instrument.
        Get<IDeleteInstrumentUserAssociationDataAccessService>().DeleteInstrumentUserAssociationsByUserId(user.Id);
        Get<IDeleteInstrumentFacilityAssociationDataAccessService>().DeleteInstrumentFacilityAssociationsByInstrumentId(instrument.Id);
        Assert.Empty(Get<ILoadInstrumentUserAssociationListDataAccessService>().LoadInstrumentUserAssociationsByInstrumentIds(new[] { instrument.Id }));
        Assert.Empty(Get<ILoadInstrumentFacilityAssociationListDataAccessService>().LoadInstrumentFacilityAssociationsByInstrumentIds(new[] { instrument.Id }));
        Get<IDeleteInstrumentDataAccessService>().DeleteInstrument(instrument.Id);
        Assert.Empty(Get<ILoadInstrumentListDataAccessService>().LoadInstruments(new DtoInstrumentLoadFilter { InstrumentId = instrument.Id }));
    }

    [Fact]
    public void InstrumentSiteUsersIncludeUsersWithoutDevicePresence()
    {
        // The site id has no stored site. The instrument and the user are linked only by sharing
        // this SiteId.
        var siteId = Guid.NewGuid();
        var instrument = new Instrument { Id = Guid.NewGuid(), Name = "Screener 1", Code = "S1", Serial = "123456", DeviceType = 7, SiteId = siteId };
        Get<IAddInstrumentDataAccessService>().AddInstrument(instrument);
        var user = new User { Id = Guid.NewGuid(), LoginName = "anna", Forename = "Anna", Surname = "Berg", Password = "secret", ProfileId = Guid.NewGuid(), Language = "de", IsActive = true, SiteId = siteId };
        Get<IAddUserDataAccessService>().AddUser(user);

        // The user is returned without any instrument-user association, through the shared site id
        // alone.
        Assert.Equal(new[] { user.Id }, Get<ILoadInstrumentSiteUsersDataAccessService>().LoadInstrumentUsersBySiteId(instrument.Id, siteId, 10));
    }

    [Fact]
    public async Task MeasurementPresetIsAddedLoadedChangedAndDeleted()
    {
        var presetType = Guid.NewGuid();
        var preset = new MeasurementPreset { Id = Guid.NewGuid(), Name = "Quick", PresetTypeId = presetType, DeviceType = 7, Category = 2, ConfigurationBlob = "{}", IsActive = true };
        Get<IAddInstrumentMeasurementPresetDataAccessService>().AddInstrumentMeasurementPreset(preset);
        Get<IAddInstrumentMeasurementPresetDataAccessService>().AddInstrumentMeasurementPreset(
            new MeasurementPreset { Id = Guid.NewGuid(), Name = "Other", PresetTypeId = Guid.NewGuid(), DeviceType = 7, IsActive = true });

        // Filtering by preset type returns only the first preset. The parameterless overload
        // returns both.
        var loaded = Assert.Single(Get<ILoadInstrumentMeasurementPresetListDataAccessService>().LoadInstrumentMeasurementPresets(presetType));
        Assert.Equal((preset.Id, "Quick", (int?)2), (loaded.Id, loaded.Name, loaded.Category));
        loaded.Name = "Full";
        Get<IChangeInstrumentMeasurementPresetDataAccessService>().ChangeInstrumentMeasurementPreset(loaded);
        Assert.Equal("Full", Get<ILoadInstrumentMeasurementPresetListDataAccessService>().LoadInstrumentMeasurementPresets(presetType).Single().Name);
        Assert.Equal(2, Get<ILoadInstrumentMeasurementPresetListDataAccessService>().LoadInstrumentMeasurementPresets().Count());
        // The update is given only the first preset's id. Ordered by name, "Full" comes before
        // "Other", so the categories read 0 for the updated preset and null for the untouched one,
        // which never had a category.
        await Get<IUpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService>().UpdateAsync(new[] { preset.Id }, CancellationToken.None);
        Assert.Equal(new int?[] { 0, null }, Get<ILoadInstrumentMeasurementPresetListDataAccessService>().LoadInstrumentMeasurementPresets().OrderBy(p => p.Name).Select(p => p.Category));

        // After deletion the type filter finds nothing. The other preset, with its own type, is
        // not affected.
        Get<IDeleteInstrumentMeasurementPresetDataAccessService>().DeleteInstrumentMeasurementPreset(preset.Id);
        Assert.Empty(Get<ILoadInstrumentMeasurementPresetListDataAccessService>().LoadInstrumentMeasurementPresets(presetType));
    }
}
