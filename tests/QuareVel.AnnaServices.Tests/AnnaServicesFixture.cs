using PATH.Database;
using QuareVel.ANNA.DataLayer.Tsql;
using QuareVel.AdoNetCore;
using QuareVel.AdoNetCore.Contracts.Services.DatabaseUpdate;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.VistaDb;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Assembly;
using QuareVel.AuditTrail.DataAccessLayer;
using QuareVel.Calendar;
using QuareVel.Compression.Zip;
using QuareVel.Compression.Zip.SharpZipLib;
using QuareVel.Compression.ZLib.SharpZipLib;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json;
using QuareVel.Configuration.Json.Services;
using QuareVel.Configuration.Services;
using QuareVel.Crc;
using QuareVel.Culture;
using QuareVel.DataAccessLayer.Tsql;
using QuareVel.DataStore;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Encryption.Aes.Rijndael;
using QuareVel.Encryption.Rsa;
using QuareVel.Expressions;
using QuareVel.Extensions;
using QuareVel.FileSystem.Windows;
using QuareVel.Hashing.Md5;
using QuareVel.Infrastructure.DatabaseUpdate;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Model.Extensions;
using QuareVel.JobManagement;
using QuareVel.Logger.Log4Net;
using QuareVel.Reflection;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Services.ResourceManagers;
using QuareVel.Serialization.Bson;
using QuareVel.Serialization.Json;
using QuareVel.Serialization.Json.Common;
using QuareVel.Serialization.Xml;
using QuareVel.Settings;
using QuareVel.Timer;
using QuareVel.WindowsRegistry;
using QuareVel.ANNA.Services;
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

namespace QuareVel.AnnaServices.Tests;

/// <summary>
/// The container as the application's bootstrap registers it for the init verb (the parts that
/// build, in its order, with the business services of 084 and the ANNA services of 019), on one
/// fresh VistaDB file per data store in a temp folder; the connection information is kept in the
/// internal storage, as the database login window keeps it.
/// </summary>
public sealed class AnnaServicesFixture : IDisposable
{
    private static readonly Guid[] DataStoreIds =
        { Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail };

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
        var configurationFileName = Path.Combine(folder, "AppConfig.json");
        File.WriteAllText(configurationFileName, "{}");
        TypeRegistrationParameter[] FileNameParameters() => new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) };

        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Signatures.FactoryDefaultSettings,
            Path.Combine(Path.GetTempPath(), "QuareVel.AnnaServices.Tests.log"));
        DependencyRegistrationAssemblyServices.RegisterServices(typeManagementService);
        DependencyRegistrationCalendar.RegisterServices(typeManagementService);
        DependencyRegistrationCompressionZipServices.RegisterServices(typeManagementService);
        DependencyRegistrationZipSharpZipLibCompressionServices.RegisterServices(typeManagementService);
        DependencyRegistrationZlibCompressionServices.RegisterServices(typeManagementService);
        DependencyRegistrationJsonConfiguration.RegisterServices(typeManagementService);
        DependencyInjectionCulture.RegisterServices(typeManagementService);
        DependencyRegistrationCrc.RegisterServices(typeManagementService);
        DependencyRegistrationRsaEncryption.RegisterServices(typeManagementService);
        DependencyRegistrationMd5Hashing.RegisterServices(typeManagementService);
        DependencyRegistrationEncryptionAesRijndael.RegisterServices(typeManagementService);
        DependencyRegistrationExpressions.RegisterServices(typeManagementService);
        DependencyRegistrationExtensions.RegisterServices(typeManagementService);
        DependencyRegistrationWindowsFileSystemServices.RegisterServices(typeManagementService);
        DependencyRegistrationReflection.RegisterServices(typeManagementService);
        DependencyRegistrationJsonSerializationCommon.RegisterServices(typeManagementService);
        DependencyRegistrationBsonSerializationServices.RegisterServices(typeManagementService);
        DependencyRegistrationJsonSerializationServices.RegisterServices(typeManagementService);
        DependencyRegistrationXmlSerializationServices.RegisterServices(typeManagementService);
        DependencyRegistrationSettingsServices.RegisterServices(typeManagementService);
        DependencyRegistrationTimer.RegisterServices(typeManagementService);
        DependencyRegistrationWindowsRegistry.RegisterServices(typeManagementService);
        DependencyRegistrationAuditTrailDataAccessLayer.RegisterServices(typeManagementService);
        DependencyRegistrationsDataStoreServices.RegisterServices(typeManagementService);
        DependencyRegistrationPathDatabase.RegisterServices(typeManagementService);
        DataLayerAdoNetRegistrationFactory.RegisterServices(typeManagementService, DataStoreIds);
        VistaDbServiceRegistrations.RegisterServices(typeManagementService, Signatures.VistaDb,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        DependencyRegistrationDataAccessServiceTsql.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail,
            Signatures.DataExchangeAnnaXimple, Signatures.DataExchangeHiTrackCsv, Signatures.DataExchangeOz7,
            Signatures.DataExchangeZalrorioAudble, Signatures.DataExchangeExcel, Signatures.DataExchangeBavariaSolronor);
        DependencyRegistrationServices.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        typeManagementService.TryRegisterTypeWithParametersAsSingleton<IProvideResourceManagerService, ResourceManagerProviderService>(
            new[]
            {
                TypeRegistrationParameter.Create("resourceManagers",
                    new[] { ProfilePermissionResources.ResourceManager, AsagModelExtensionResources.ResourceManager })
            });
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<JobManagementConfiguration>,
            LoadFileConfigurationService<JobManagementConfiguration>>(FileNameParameters());
        DependencyRegistrationAnnaTsql.RegisterServices(typeManagementService);
        DependencyRegistrationAnnaServices.RegisterServices(typeManagementService);

        // The init run: the tracking system of the option, and the audit trail off.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem>, AuxLoadTrackingSystemConfigurationService>(
            new[] { TypeRegistrationParameter.Create("trackingSystemConfigurationId", (Guid?)trackingSystemId) });
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AuditTrailConfigurationSettings>,
            LoadFixedValuesConfigurationService<AuditTrailConfigurationSettings>>(
            new[] { TypeRegistrationParameter.Create("configuration", new AuditTrailConfigurationSettings { EnableAuditTrail = false }) });

        var fixture = new AnnaServicesFixture(folder, typeManagementService.RegistrationComplete());
        try
        {
            var connectionInformationService = fixture.Resolver.Resolve<IProvideDataStoreConnectionInformationService>(
                Signatures.DataStoreConnectionInformationStorageTypeInternalStorage);
            foreach (var dataStoreId in DataStoreIds)
            {
                connectionInformationService.Save(new DataStoreConnectionInformation
                {
                    DataStoreId = dataStoreId,
                    ProviderId = Signatures.VistaDb,
                    ConnectionString = $"Data Source={Path.Combine(folder, $"{dataStoreId}.vdb6")}"
                });
            }

            fixture.Get<IProvideConnectionInformationStorageTypeService>().Set(Signatures.DataStoreConnectionInformationStorageTypeInternalStorage);
            fixture.Get<ISetupApplicationSystemInformationService>().Setup(ApplicationSystem.QLink, ApplicationBranding.QuareVel, "QLINK");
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
