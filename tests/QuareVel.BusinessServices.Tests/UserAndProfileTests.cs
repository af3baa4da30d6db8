/*
 * Drives the user, profile and permission services the way the management screens do, on a fresh
 * database for each test. It covers adding, changing and deleting users and profiles, and the
 * message id returned for each refused save or delete. It also checks that a refused operation
 * does not stop later changes from being committed. Configuration saves such as password
 * complexity, the default profile or the auto-login user take effect on the very next service
 * call. The last test checks that profile hierarchy seeding clears levels the seed does not hold.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>Users, profiles and their access permissions, as the user and profile management screens keep them.</summary>
public sealed class UserAndProfileTests : IDisposable
{
    private readonly BusinessServicesFixture _fixture = BusinessServicesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    private T Get<T>() => _fixture.Get<T>();

    [Fact]
    public void UserIsAddedChangedAndDeleted()
    {
        var profile = _fixture.AddProfile("Screeners");
        var user = _fixture.AddUser("anna", "secret", profile.Id);
        // The add replaces the Password on the object it is given, so the caller's object no
        // longer holds the plain password.
        Assert.NotEqual("secret", user.Password);

        // The test user is the only entry. Neither this list nor the ones below include the
        // protected administrator account.
        var loaded = Assert.Single(Get<ILoadUserListService>().Load(true));
        loaded.Surname = "Lind";
        loaded.Password = null;
        Assert.True(Get<ISaveUserService>().UpdateUser(loaded).Success);
        Assert.Equal("Lind", Get<ILoadUserListService>().LoadByIds(new[] { user.Id }).Entities.Single().Surname);

        Assert.True(Get<IDeleteUserService>().DeleteUser(user.Id).success);
        Assert.Empty(Get<ILoadUserListService>().Load(false));
    }

    [Fact]
    public void ProfileIsAddedWithPermissionsChangedAndDeleted()
    {
        var profile = _fixture.AddProfile("Screeners", UserProfileManagementPermissions.ViewUsers, UserProfileManagementPermissions.ViewProfiles);
        Assert.Equal("Screeners", Get<ILoadProfileListService>().Load(profile.Id).Name);
        // One association is saved for each permission passed to AddProfile.
        Assert.Equal(2, Get<ILoadProfileAccessPermissionAssociationListService>().Load(profile.Id).Count());

        var loaded = Get<ILoadProfileListService>().Load(profile.Id);
        loaded.Name = "Supervisors";
        // The update sends the first permission with a false flag and a new permission with true.
        // The second original permission is left out of the list, yet it stays granted, as the
        // check below expects.
        Assert.True(Get<ISaveProfileService>().UpdateProfile(loaded, new[]
        {
            new ProfileAccessPermissionAssociation { ProfileId = profile.Id, AccessPermissionId = UserProfileManagementPermissions.ViewUsers, AccessPermissionFlag = false },
            new ProfileAccessPermissionAssociation { ProfileId = profile.Id, AccessPermissionId = UserProfileManagementPermissions.DeleteUsers, AccessPermissionFlag = true }
        }).Success);
        var granted = Get<ILoadProfileAccessPermissionAssociationListService>().Load(profile.Id).Where(a => a.AccessPermissionFlag).Select(a => a.AccessPermissionId);
        Assert.Equal(new[] { UserProfileManagementPermissions.ViewProfiles, UserProfileManagementPermissions.DeleteUsers }.OrderBy(g => g), granted.OrderBy(g => g));
        // The profile information service maps profile ids to names and already shows the new
        // name.
        Assert.Equal("Supervisors", Get<IProvideProfileInformationService>().GetProfiles()[profile.Id]);

        Assert.True(Get<IDeleteProfileService>().DeleteProfile(profile.Id).Item1);
        Assert.Empty(Get<ILoadProfileListService>().Load());
    }

    [Fact]
    public void UserIsRefusedForATakenLoginNameAMissingProfileOrASimplePassword()
    {
        var profile = _fixture.AddProfile("Screeners");
        _fixture.AddUser("anna", "secret", profile.Id);
        (bool, Guid?) Add(string loginName, string password, Guid? profileId) =>
            Get<ISaveUserService>().AddUser(new User { Id = Guid.NewGuid(), LoginName = loginName, Password = password, ProfileId = profileId, Language = "en", IsActive = true }, true);

        // Each refused add returns false with a message id. In order, the refusals are for a taken
        // login name, for no profile, and for a profile id that does not exist.
        Assert.Equal((false, UserManagementMessageIds.DuplicateLoginName), Add("anna", "secret", profile.Id));
        Assert.Equal((false, UserManagementMessageIds.UserProfileIsUndefined), Add("bert", "secret", null));
        Assert.Equal((false, UserManagementMessageIds.UserProfileNotExisting), Add("bert", "secret", Guid.NewGuid()));
        // Raising the complexity rule makes the password that was accepted for the first user fail
        // for a new one.
        Get<ISaveConfigurationService<UserManagementConfiguration>>().Save(new UserManagementConfiguration { PasswordComplexity = PasswordComplexity.Complex });
        Assert.Equal((false, UserManagementMessageIds.PasswordComplexityFailureComplexRule), Add("bert", "secret", profile.Id));
        // A password mixing letter cases, digits and symbols passes the complex rule, and the new
        // user then appears next to the first.
        Assert.True(Add("bert", "Secret-2024!", profile.Id).Item1);
        Assert.Equal(new[] { "anna", "bert" }, Get<ILoadUserListService>().Load(false).Select(u => u.LoginName).OrderBy(n => n));
    }

    [Fact]
    public void ChangesAfterARefusedUserAreStillCommitted()
    {
        var profile = _fixture.AddProfile("Screeners");
        var user = _fixture.AddUser("anna", "secret", profile.Id);
        // This user has no profile, so the add is refused. The next two calls are refused as well:
        // one clears the profile of an existing user, the other deletes the administrator account.
        Assert.False(Get<ISaveUserService>().AddUser(new User { Id = Guid.NewGuid(), LoginName = "bert", Password = "secret", Language = "en" }, true).Success);
        user.ProfileId = null;
        Assert.False(Get<ISaveUserService>().UpdateUser(user).Success);
        Assert.False(Get<IDeleteUserService>().DeleteUser(Signatures.AdministratorUserId).success);

        _fixture.AddUser("carl", "secret", profile.Id);

        // Reading through a new lifetime scope shows that the later add was committed to the
        // store, not just held by this test's services.
        using var otherSession = _fixture.Resolver.CreateLifetimeScope();
        Assert.Equal(new[] { "anna", "carl" }, otherSession.Resolve<ILoadUserListService>().Load(false).Select(u => u.LoginName).OrderBy(n => n));
    }

    [Fact]
    public void ProfileInUseOrSetAsDefaultIsNotDeleted()
    {
        var used = _fixture.AddProfile("Screeners");
        _fixture.AddUser("anna", "secret", used.Id);
        var preset = _fixture.AddProfile("Guests");
        // Saving this profile's id as the default in the configuration is what makes it
        // undeletable, even though no user has it.
        Get<ISaveConfigurationService<UserManagementConfiguration>>().Save(new UserManagementConfiguration { DefaultUserProfileId = preset.Id });

        Assert.Equal((false, ProfileManagementMessageIds.DeleteProfileFailedProfileInUseByUser), Get<IDeleteProfileService>().DeleteProfile(used.Id));
        Assert.Equal((false, ProfileManagementMessageIds.DeleteProfileFailedProfileIsDefaultProfile), Get<IDeleteProfileService>().DeleteProfile(preset.Id));
        // Both refused deletes leave both profiles in place.
        Assert.Equal(2, Get<ILoadProfileListService>().Load().Count());
    }

    [Fact]
    public void AutoLoginAndAdministratorAccountsAreProtected()
    {
        var profile = _fixture.AddProfile("Screeners");
        var user = _fixture.AddUser("anna", "secret", profile.Id);
        // Naming the user as the auto-login user in the configuration protects it from both
        // deletion and deactivation.
        Get<ISaveConfigurationService<UserManagementConfiguration>>().Save(new UserManagementConfiguration { AutoLoginUserId = user.Id });

        Assert.Equal((false, UserManagementMessageIds.AutoLoginUserDeletion), Get<IDeleteUserService>().DeleteUser(user.Id));
        user.IsActive = false;
        user.Password = null;
        Assert.Equal((false, UserManagementMessageIds.AutoLoginUserDeactivation), Get<ISaveUserService>().UpdateUser(user));
        Assert.Equal((false, UserManagementMessageIds.DeleteRequestRejectedProtectedSystemAccount), Get<IDeleteUserService>().DeleteUser(Signatures.AdministratorUserId));
        // The refused deactivation left the user active.
        Assert.True(Assert.Single(Get<ILoadUserListService>().Load(false)).IsActive);
    }

    [Fact]
    public async Task EveryProfileLeavesAHierarchyLevelThatTheSeedNoLongerHolds()
    {
        // The test adds this level itself, so the factory default seed does not contain it.
        var level = new UserProfileHierarchyLevel { Id = Guid.NewGuid(), Name = "Ward", Level = 5, IsActive = true };
        Assert.True(Get<ISaveUserProfileHierarchyLevelService>().AddProfileHierarchyLevel(level).Success);
        var profiles = new[] { _fixture.AddProfile("Screeners"), _fixture.AddProfile("Nurses") };
        foreach (var profile in profiles)
        {
            profile.UserProfileHierarchyLevelId = level.Id;
            // Each profile is updated with its current permission associations, so only the
            // hierarchy level changes.
            Assert.True(Get<ISaveProfileService>().UpdateProfile(profile, Get<ILoadProfileAccessPermissionAssociationListService>().Load(profile.Id)).Success);
        }

        // The hierarchy seeding service is resolved by its service signature and run with the
        // factory default settings. Afterwards, every profile that pointed at the added level must
        // have a null level id.
        await _fixture.Resolver.Resolve<ISeedDataService>(ServiceSignature.ProfileHierarchyLevelDataSeedingService).SeedAsync(Signatures.FactoryDefaultSettings, CancellationToken.None);

        Assert.All(profiles, profile => Assert.Null(Get<ILoadProfileListService>().Load(profile.Id).UserProfileHierarchyLevelId));
    }
}
