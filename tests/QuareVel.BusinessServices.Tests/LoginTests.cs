/*
 * Tests the authentication service with fresh users and profiles. It covers a successful login and
 * the session it sets up, reloading permissions after a profile change, counting failed attempts
 * up to a lock, and refusing deactivated or unknown users. The local Login only checks the
 * credentials. The fixture's LogIn also stores the user for the audit trail and sets up the
 * session, so tests that need a session call LogIn.
 */
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model.Authentication;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>Logging in: the password check, locked and deactivated accounts, the session's user and permissions.</summary>
public sealed class LoginTests : IDisposable
{
    private readonly BusinessServicesFixture _fixture = BusinessServicesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    /// <summary>
    /// Calls only the authentication service and sets up no session, so failed attempts can be
    /// counted without a logged-in user.
    /// </summary>
    private (AuthenticationResultInformation Result, AuthenticationUserInformation? User) Login(string loginName, string password) =>
        _fixture.Get<IAuthenticateUserService>().LoginUser(loginName, password);

    [Fact]
    public void UserLogsInAndTheSessionCarriesTheProfilesPermissions()
    {
        var profile = _fixture.AddProfile("Screeners", UserProfileManagementPermissions.ViewUsers);
        var user = _fixture.AddUser("anna", "secret", profile.Id);

        var session = _fixture.LogIn("anna", "secret");

        // The full name is built as surname, a comma, then forename, from the user that the
        // fixture saves.
        Assert.Equal((user.Id, "Berg, Anna", "Screeners"), (session.UserId, session.UserFullName, session.ProfileName));
        Assert.Equal(session, _fixture.Get<IUserManagementSystemInformationService>().AuthenticationUserInformation);
        var permissions = _fixture.Get<IVerifyAccessPermissionService>();
        Assert.True(permissions.HasPermission(UserProfileManagementPermissions.ViewUsers));
        Assert.False(permissions.HasPermission(UserProfileManagementPermissions.DeleteUsers));
    }

    [Fact]
    public void SessionReloadTakesUpTheProfilesChangedPermissions()
    {
        var profile = _fixture.AddProfile("Screeners");
        _fixture.AddUser("anna", "secret", profile.Id);
        _fixture.LogIn("anna", "secret");
        // The profile gains a permission after the login, so the session's permissions stay out of
        // date until the reload below.
        Assert.True(_fixture.Get<ISaveProfileService>().UpdateProfile(profile, new[]
            { new ProfileAccessPermissionAssociation { ProfileId = profile.Id, AccessPermissionId = UserProfileManagementPermissions.ViewUsers, AccessPermissionFlag = true } }).Success);

        Assert.True(_fixture.Get<IReloadAuthenticationInformationService>().Reload().IsOperationSuccessful);

        Assert.True(_fixture.Get<IVerifyAccessPermissionService>().HasPermission(UserProfileManagementPermissions.ViewUsers));
    }

    [Fact]
    public void WrongPasswordsCountUntilTheAccountIsLocked()
    {
        var profile = _fixture.AddProfile("Screeners");
        _fixture.AddUser("anna", "secret", profile.Id);

        var first = Login("anna", "wrong").Result;
        // One wrong password leaves one failure and two remaining tries, so the third wrong
        // attempt below reports the account as locked.
        Assert.Equal((AuthenticationResult.BadUserOrPassword, 1, 2), (first.AuthenticationResult, first.FailedLogins, first.RemainingTries));
        Login("anna", "wrong");
        Assert.Equal(AuthenticationResult.UserAccountIsLocked, Login("anna", "wrong").Result.AuthenticationResult);

        // Once the account is locked, even the correct password is refused and no user information
        // is returned.
        var (locked, user) = Login("anna", "secret");
        Assert.Equal(AuthenticationResult.UserAccountIsLocked, locked.AuthenticationResult);
        Assert.Null(user);
    }

    [Fact]
    public void AGoodLoginClearsTheFailedLogins()
    {
        _fixture.AddUser("anna", "secret", _fixture.AddProfile("Screeners").Id);
        Login("anna", "wrong");
        Login("anna", "wrong");
        _fixture.LogIn("anna", "secret");

        // The good login reset the earlier two failures, so a new wrong password counts as the
        // first failure again.
        Assert.Equal(1, Login("anna", "wrong").Result.FailedLogins);
    }

    [Fact]
    public void DeactivatedAndUnknownUsersCannotLogIn()
    {
        var profile = _fixture.AddProfile("Screeners");
        var user = _fixture.AddUser("anna", "secret", profile.Id);
        user.IsActive = false;
        user.Password = null;
        Assert.True(_fixture.Get<ISaveUserService>().UpdateUser(user).Success);

        var (deactivated, session) = Login("anna", "secret");
        // A deactivated account gets the same result as a wrong password, with no user id. An
        // unknown login name gets that answer too, so the result does not show whether the account
        // exists.
        Assert.Equal((AuthenticationResult.BadUserOrPassword, null), (deactivated.AuthenticationResult, deactivated.UserId));
        Assert.Null(session);
        Assert.Equal(AuthenticationResult.BadUserOrPassword, Login("nobody", "secret").Result.AuthenticationResult);
    }
}
