using System.IO;
using PATH.Database;
using QuareVel.ANNA.DataLayer.Tsql;
using QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Statistic.Models.PatientStatistic;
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
using QuareVel.Statistics;
using QuareVel.Timer;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.WindowsRegistry;
using Xunit;

namespace QuareVel.Modules.Tests;

/// <summary>
/// The container as the application's bootstrap registers it for the main application (the parts
/// that build, in its order, with the business services of 084 and the modules whose view models
/// run without WPF), on one fresh VistaDB file per
/// data store in a temp folder; the connection information is kept in the internal storage, as
/// the database login window keeps it.
/// </summary>
public sealed class ModulesFixture : IDisposable
{
    private static readonly Guid[] DataStoreIds =
        { Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail };

    private ModulesFixture(string folder, ITypeResolverService resolver)
    {
        Folder = folder;
        Resolver = resolver;
    }

    public string Folder { get; }

    public ITypeResolverService Resolver { get; }

    public T Get<T>() => Resolver.Resolve<T>();

    /// <param name="initialize">Runs the database update on the new files, as the first start does.</param>
    public static ModulesFixture Create(bool initialize = true)
    {
        var folder = Path.Combine(Path.GetTempPath(), "QuareVel.Modules.Tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var configurationFileName = Path.Combine(folder, "AppConfig.json");
        File.WriteAllText(configurationFileName, "{}");
        TypeRegistrationParameter[] FileNameParameters() => new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) };

        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Signatures.FactoryDefaultSettings,
            Path.Combine(Path.GetTempPath(), "QuareVel.Modules.Tests.log"));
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
        // The modules' registrations also name their views, which need WPF: their view-model lines are made here as they make them.
        RegisterViewModel<IPatientStatisticViewModel>(typeManagementService, typeof(PatientStatisticSummaryViewItemModel).Assembly, "QuareVel.ANNA.Modules.Statistic.ViewModels.PatientStatisticViewModel");
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<PatientStatisticConfiguration>,
            LoadFileConfigurationService<PatientStatisticConfiguration>>(FileNameParameters());

        var fixture = new ModulesFixture(folder, typeManagementService.RegistrationComplete());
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

    /// <summary>TryRegisterTypeAsLifetimeScope&lt;TContract, T&gt;() for the module's internal view model T.</summary>
    private static void RegisterViewModel<TContract>(ITypeRegistrationService typeRegistrationService, System.Reflection.Assembly module, string typeName) =>
        typeof(ITypeRegistrationService).GetMethod(nameof(ITypeRegistrationService.TryRegisterTypeAsLifetimeScope))!
            .MakeGenericMethod(typeof(TContract), module.GetType(typeName, true))
            .Invoke(typeRegistrationService, new object?[] { null, null });

    public void Dispose()
    {
        Resolver.Dispose();
        Directory.Delete(Folder, true);
    }
}
