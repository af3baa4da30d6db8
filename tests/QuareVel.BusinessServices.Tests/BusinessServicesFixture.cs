using PATH.Database;
using QuareVel.ANNA.DataLayer.Tsql;
using QuareVel.ANNA.Services;
using QuareVel.AdoNetCore;
using QuareVel.AdoNetCore.VistaDb;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Assembly;
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.AuditTrail.DataAccessLayer;
using QuareVel.Calendar;
using QuareVel.Compression.ZLib.SharpZipLib;
using QuareVel.Compression.Zip;
using QuareVel.Compression.Zip.SharpZipLib;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json;
using QuareVel.Configuration.Json.Services;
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
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.Reflection;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Services.ResourceManagers;
using QuareVel.Serialization.Bson;
using QuareVel.Serialization.Json;
using QuareVel.Serialization.Json.Common;
using QuareVel.Serialization.Xml;
using QuareVel.Settings;
using QuareVel.Timer;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using QuareVel.WindowsRegistry;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>
/// The container as the application's bootstrap registers it for the main application (the parts
/// that build, in its order, with the business services of 084), on one fresh VistaDB file per
/// data store in a temp folder; the connection information is kept in the internal storage, as
/// the database login window keeps it.
/// </summary>
public sealed class BusinessServicesFixture : IDisposable
{
    private static readonly Guid[] DataStoreIds =
        { Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail };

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
        var configurationFileName = Path.Combine(folder, "AppConfig.json");
        File.WriteAllText(configurationFileName, "{}");
        TypeRegistrationParameter[] FileNameParameters() => new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) };

        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Signatures.FactoryDefaultSettings,
            Path.Combine(Path.GetTempPath(), "QuareVel.BusinessServices.Tests.log"));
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
        DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
        DependencyRegistrationAnnaTsql.RegisterServices(typeManagementService);
        DependencyRegistrationAnnaServices.RegisterServices(typeManagementService);

        var fixture = new BusinessServicesFixture(folder, typeManagementService.RegistrationComplete());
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
