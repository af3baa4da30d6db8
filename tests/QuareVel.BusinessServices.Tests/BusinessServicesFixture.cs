using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.Infrastructure.DatabaseUpdate;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using Xunit;
using QuareVel.Tests.Shared;

namespace QuareVel.BusinessServices.Tests;

/// <summary>
/// The container as the application's bootstrap registers it for the main application (the parts
/// that build, in its order, with the business services), on one fresh VistaDB file per
/// data store in a temp folder; the connection information is kept in the internal storage, as
/// the database login window keeps it.
/// </summary>
public sealed class BusinessServicesFixture : IDisposable
{
    private BusinessServicesFixture(string folder, ITypeResolverService resolver)
    {
        Folder = folder;
        Resolver = resolver;
    }

    public string Folder { get; }

    public ITypeResolverService Resolver { get; }

    public T Get<T>() => Resolver.Resolve<T>();

    /// <param name="initialize">Runs the database update on the new files, as the first start does.</param>
    public static BusinessServicesFixture Create(bool initialize = true)
    {
        var folder = Path.Combine(Path.GetTempPath(), "QuareVel.BusinessServices.Tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var typeManagementService = ProgramContainer.RegisterServices(folder, "QuareVel.BusinessServices.Tests.log");
        DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
        ProgramContainer.RegisterAnnaServices(typeManagementService);

        var fixture = new BusinessServicesFixture(folder, typeManagementService.RegistrationComplete());
        try
        {
            ProgramContainer.Connect(fixture.Resolver, folder);
            if (initialize && !fixture.Get<IProvideRunDatabaseUpdateService>().RunDatabaseUpdate())
            {
                throw new InvalidOperationException("The database update failed.");
            }
        }
        catch
        {
            fixture.Dispose();
            throw;
        }

        return fixture;
    }

    /// <summary>A profile with the given permissions, saved as the profile management screen saves it.</summary>
    public UserProfile AddProfile(string name, params Guid[] accessPermissionIds)
    {
        var profile = new UserProfile { Id = Guid.NewGuid(), Name = name };
        var result = Get<ISaveProfileService>().AddProfile(profile, accessPermissionIds.Select(id =>
            new ProfileAccessPermissionAssociation { ProfileId = profile.Id, AccessPermissionId = id, AccessPermissionFlag = true }).ToList());
        Assert.True(result.Success, $"profile not saved: {result.ErrorId}");
        return profile;
    }

    /// <summary>A user, saved as the user management screen saves it (password rules verified).</summary>
    public User AddUser(string loginName, string password, Guid profileId)
    {
        var user = new User { Id = Guid.NewGuid(), LoginName = loginName, Forename = "Anna", Surname = "Berg", Password = password, ProfileId = profileId, Language = "en", IsActive = true };
        var result = Get<ISaveUserService>().AddUser(user, true);
        Assert.True(result.Success, $"user not saved: {result.ErrorMessageId}");
        return user;
    }

    /// <summary>Logs the user in and sets up the session, as the login screen does.</summary>
    public AuthenticationUserInformation LogIn(string loginName, string password)
    {
        var (result, user) = Get<IAuthenticateUserService>().LoginUser(loginName, password);
        Assert.Equal(AuthenticationResult.Successfully, result.AuthenticationResult);
        Get<IAuditTrailGlobalInformationStorageService>().TryStore(Signatures.AuditTrailGlobalInformationUserId, user!.UserId);
        Get<IAuditTrailGlobalInformationStorageService>().TryStore(Signatures.AuditTrailGlobalInformationUserLoginName, user.UserLoginName);
        Get<ISetupUserManagementSystemInformationService>().SetupAuthenticationUserInformation(user);
        return user;
    }

    public void Dispose()
    {
        Resolver.Dispose();
        Directory.Delete(Folder, true);
    }
}
