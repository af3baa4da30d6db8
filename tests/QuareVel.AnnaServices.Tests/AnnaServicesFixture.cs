using QuareVel.AdoNetCore.Contracts.Services.DatabaseUpdate;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.TrackingManagement;
using QuareVel.TrackingManagement.Model;
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using Xunit;
using QuareVel.Tests.Shared;

namespace QuareVel.AnnaServices.Tests;

/// <summary>
/// The container as the application's bootstrap registers it for the init verb (the parts that
/// build, in its order, with the business services and the ANNA services), on one
/// fresh VistaDB file per data store in a temp folder; the connection information is kept in the
/// internal storage, as the database login window keeps it.
/// </summary>
public sealed class AnnaServicesFixture : IDisposable
{
    private AnnaServicesFixture(string folder, ITypeResolverService resolver)
    {
        Folder = folder;
        Resolver = resolver;
    }

    public string Folder { get; }

    public ITypeResolverService Resolver { get; }

    public T Get<T>() => Resolver.Resolve<T>();

    /// <param name="trackingSystemId">The tracking system of the init option (factory default without one).</param>
    public static AnnaServicesFixture Create(Guid? trackingSystemId = null)
    {
        trackingSystemId ??= Signatures.FactoryDefaultSettings;
        var folder = Path.Combine(Path.GetTempPath(), "QuareVel.AnnaServices.Tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var typeManagementService = ProgramContainer.RegisterServices(folder, "QuareVel.AnnaServices.Tests.log");
        // The tracking system's CSV exchange, which holds its init seeding, before the ANNA services as in the bootstrap.
        QuareVel.DataExchange.HiTrack.Csv.DependencyRegistrationDataExchangeHiTrackServices.Register(typeManagementService);
        ProgramContainer.RegisterAnnaServices(typeManagementService);

        // The init run: the tracking system of the option, and the audit trail off.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem>, AuxLoadTrackingSystemConfigurationService>(
            new[] { TypeRegistrationParameter.Create("trackingSystemConfigurationId", (Guid?)trackingSystemId) });
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AuditTrailConfigurationSettings>,
            LoadFixedValuesConfigurationService<AuditTrailConfigurationSettings>>(
            new[] { TypeRegistrationParameter.Create("configuration", new AuditTrailConfigurationSettings { EnableAuditTrail = false }) });

        var fixture = new AnnaServicesFixture(folder, typeManagementService.RegistrationComplete());
        try
        {
            ProgramContainer.Connect(fixture.Resolver, folder);
            fixture.PreInitializeDatabase();
        }
        catch
        {
            fixture.Dispose();
            throw;
        }

        return fixture;
    }

    /// <summary>
    /// The tool runs' first step on a new database: the two tables the init run reads before the
    /// full update.
    /// </summary>
    private void PreInitializeDatabase()
    {
        var providerId = Resolver.Resolve<IProvideDataStoreConnectionInformationService>(
            Signatures.DataStoreConnectionInformationStorageTypeInternalStorage).Load(Signatures.DataStoreConfigurations).ProviderId;
        var scriptService = Resolver.Resolve<IProvideDatabaseUpdateScriptGenerationService>(providerId);
        var script = scriptService.GetTableUpdateScript(Signatures.DataStoreConfigurations, "SystemConfiguration") + Environment.NewLine +
                     scriptService.GetTableUpdateScript(Signatures.DataStoreConfigurations, "JobExecutionInformation");
        var dataStoreService = Get<IProvideDataStoreFactoryService>().Get<IProvideDatabaseDataStoreService>(Signatures.DataStoreConfigurations);
        dataStoreService.StartTransaction(null);
        var command = dataStoreService.GetDbCommandCreationService().Create(script);
        dataStoreService.AssignTransactionOrConnection(command);
        dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
        dataStoreService.Commit();
    }

    /// <summary>
    /// The init verb after its first steps: the tracking system's seeding when the database has none
    /// yet, or when forced.
    /// </summary>
    public async Task InitializeAsync(Guid trackingSystemId, bool force = false)
    {
        var configuration = new ApplicationInitializationConfiguration { TrackingSystemId = trackingSystemId, ForceInitialization = force };
        var initialization = Get<IInitializeApplicationService>();
        if (initialization.GetCurrentTrackingSystemState(configuration) == CurrentTrackingSystemState.TrackingSystemEmpty || force)
        {
            await initialization.InitializeAsync(configuration, CancellationToken.None);
        }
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

    /// <summary>A user of the profile, saved and logged in as the user management and login screens do.</summary>
    public void LogInNewUser(string loginName, string password, Guid profileId)
    {
        var user = new User { Id = Guid.NewGuid(), LoginName = loginName, Forename = "Anna", Surname = "Berg", Password = password, ProfileId = profileId, Language = "en", IsActive = true };
        var saved = Get<ISaveUserService>().AddUser(user, true);
        Assert.True(saved.Success, $"user not saved: {saved.ErrorMessageId}");
        var (result, information) = Get<IAuthenticateUserService>().LoginUser(loginName, password);
        Assert.Equal(AuthenticationResult.Successfully, result.AuthenticationResult);
        Get<IAuditTrailGlobalInformationStorageService>().TryStore(Signatures.AuditTrailGlobalInformationUserId, information!.UserId);
        Get<IAuditTrailGlobalInformationStorageService>().TryStore(Signatures.AuditTrailGlobalInformationUserLoginName, information.UserLoginName);
        Get<ISetupUserManagementSystemInformationService>().SetupAuthenticationUserInformation(information);
    }

    public void Dispose()
    {
        Resolver.Dispose();
        Directory.Delete(Folder, true);
    }
}
