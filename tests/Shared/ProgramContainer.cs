// The container as the application's bootstrap (AppBootstrap) registers it for the main
// application, up to the business services, shared by the test projects that build it.
using System.IO;
using PATH.Database;
using QuareVel.ANNA.DataLayer.Tsql;
using QuareVel.ANNA.Services;
using QuareVel.AdoNetCore;
using QuareVel.AdoNetCore.VistaDb;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Assembly;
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

namespace QuareVel.Tests.Shared;

/// <summary>
/// The bootstrap's registrations in its order (the parts that build), on one fresh VistaDB file per
/// data store in a folder; the connection information is kept in the internal storage, as the
/// database login window keeps it.
/// </summary>
internal static class ProgramContainer
{
    /// <summary>
    /// Connect saves a connection for each of these ids. The registrations below take the same
    /// three stores, listed one by one.
    /// </summary>
    public static readonly Guid[] DataStoreIds =
        { Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail };

    /// <summary>The configuration file (AppConfig.json in the folder) as the registrations name it.</summary>
    public static TypeRegistrationParameter[] FileNameParameters(string folder) =>
        new[] { TypeRegistrationParameter.Create("fileName", Path.Combine(folder, "AppConfig.json")) };

    /// <summary>The registrations up to the business services and the job configuration.</summary>
    public static AutofacTypeManagementService RegisterServices(string folder, string logName)
    {
        // Creates or overwrites the file that FileNameParameters names with an empty JSON object,
        // so the file exists before any loader registered with those parameters is resolved.
        File.WriteAllText(Path.Combine(folder, "AppConfig.json"), "{}");
        // Signatures.FactoryDefaultSettings serves as the container's id here and is passed to the
        // logger below.
        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        // Registers the container under its own registration interface, so services that take an
        // ITypeRegistrationService get this instance.
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        // The log file goes into the system temp folder under logName, not into the given folder.
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Signatures.FactoryDefaultSettings,
            Path.Combine(Path.GetTempPath(), logName));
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
        // From here on come the data layers: audit trail, data store services and the PATH
        // database, then ADO.NET, VistaDB, T-SQL data access and the business services.
        DependencyRegistrationAuditTrailDataAccessLayer.RegisterServices(typeManagementService);
        DependencyRegistrationsDataStoreServices.RegisterServices(typeManagementService);
        DependencyRegistrationPathDatabase.RegisterServices(typeManagementService);
        // Takes DataStoreIds, while the calls below list the same three ids one by one; a store
        // added to DataStoreIds must be added there as well.
        DataLayerAdoNetRegistrationFactory.RegisterServices(typeManagementService, DataStoreIds);
        // VistaDB is registered under Signatures.VistaDb, the same ProviderId that Connect saves
        // for each store.
        VistaDbServiceRegistrations.RegisterServices(typeManagementService, Signatures.VistaDb,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        // Besides the three stores, the T-SQL data access receives the data exchange ids.
        DependencyRegistrationDataAccessServiceTsql.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail,
            Signatures.DataExchangeAnnaXimple, Signatures.DataExchangeHiTrackCsv, Signatures.DataExchangeOz7,
            Signatures.DataExchangeZalrorioAudble, Signatures.DataExchangeExcel, Signatures.DataExchangeBavariaSolronor);
        // The business services get the same three store ids as the data layers above.
        DependencyRegistrationServices.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        // The two resource managers are passed under the name resourceManagers, so that name must
        // match what ResourceManagerProviderService takes.
        typeManagementService.TryRegisterTypeWithParametersAsSingleton<IProvideResourceManagerService, ResourceManagerProviderService>(
            new[]
            {
                TypeRegistrationParameter.Create("resourceManagers",
                    new[] { ProfilePermissionResources.ResourceManager, AsagModelExtensionResources.ResourceManager })
            });
        // The job management configuration is read from the AppConfig.json written above, with one
        // loader per lifetime scope.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<JobManagementConfiguration>,
            LoadFileConfigurationService<JobManagementConfiguration>>(FileNameParameters(folder));
        // Registration is left open, so the caller can add more, such as RegisterAnnaServices,
        // before completing it.
        return typeManagementService;
    }

    /// <summary>The ANNA data layer and services, registered after the reports.</summary>
    public static void RegisterAnnaServices(ITypeRegistrationService typeManagementService)
    {
        // The T-SQL data layer is registered first, then the services.
        DependencyRegistrationAnnaTsql.RegisterServices(typeManagementService);
        DependencyRegistrationAnnaServices.RegisterServices(typeManagementService);
    }

    /// <summary>The database login's connection information and the application system, as the program starts.</summary>
    public static void Connect(ITypeResolverService resolver, string folder)
    {
        // The internal-storage signature picks which connection information service is resolved;
        // the same signature is made the storage type below.
        var connectionInformationService = resolver.Resolve<IProvideDataStoreConnectionInformationService>(
            Signatures.DataStoreConnectionInformationStorageTypeInternalStorage);
        foreach (var dataStoreId in DataStoreIds)
        {
            // Each store gets its own file named after its id, e.g. Data Source=<folder>/<id>.vdb6
            // for each of the three ids.
            connectionInformationService.Save(new DataStoreConnectionInformation
            {
                DataStoreId = dataStoreId,
                ProviderId = Signatures.VistaDb,
                ConnectionString = $"Data Source={Path.Combine(folder, $"{dataStoreId}.vdb6")}"
            });
        }

        // Selects internal storage, the storage the three connections were just saved to.
        resolver.Resolve<IProvideConnectionInformationStorageTypeService>().Set(Signatures.DataStoreConnectionInformationStorageTypeInternalStorage);
        // Sets up the application system as QLink with QuareVel branding and the name "QLINK".
        resolver.Resolve<ISetupApplicationSystemInformationService>().Setup(ApplicationSystem.QLink, ApplicationBranding.QuareVel, "QLINK");
    }
}
