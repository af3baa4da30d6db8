using PATH.Database;
using QuareVel.ANNA.DataLayer.Tsql;
using QuareVel.AdoNetCore;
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
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using QuareVel.UserInterface.Reports.DevExpress;
using PATH.DataExchange.Database;
using QuareVel.ANNA.Services;
using PATH.DataExchange.XML;
using QuareVel.DataExchange.Oz7;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Audble;
using QuareVel.DataExchange.BavariaSolronor;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using Xunit;

namespace QuareVel.DataExchange.Tests;

/// <summary>
/// The container as the application's bootstrap registers it for the main application (the parts
/// that build, in its order, with the business services of 084), on one fresh VistaDB file per
/// data store in a temp folder; the connection information is kept in the internal storage, as
/// the database login window keeps it.
/// </summary>
public sealed class DataExchangeFixture : IDisposable
{
    private static readonly Guid[] DataStoreIds =
        { Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail };

    private DataExchangeFixture(string folder, ITypeResolverService resolver)
    {
        Folder = folder;
        Resolver = resolver;
    }

    public string Folder { get; }

    public ITypeResolverService Resolver { get; }

    public T Get<T>() => Resolver.Resolve<T>();

    /// <param name="initialize">Runs the database update on the new files, as the first start does.</param>
    public static DataExchangeFixture Create(bool initialize = true)
    {
        var folder = Path.Combine(Path.GetTempPath(), "QuareVel.DataExchange.Tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var configurationFileName = Path.Combine(folder, "AppConfig.json");
        File.WriteAllText(configurationFileName, "{}");
        TypeRegistrationParameter[] FileNameParameters() => new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) };

        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Signatures.FactoryDefaultSettings,
            Path.Combine(Path.GetTempPath(), "QuareVel.DataExchange.Tests.log"));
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
        DependencyRegistrationDataExchangeServices.RegisterServices(typeManagementService);
        DependencyRegistrationDataExchangeDatabase.Register(typeManagementService);
        DependencyRegistrationDataExchangeXmlServices.Register(typeManagementService);
        DependencyRegistrationDataExchangeBavariaSolronorService.Register(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SolronorDataExchangePluginOptions>,
            LoadFileConfigurationService<SolronorDataExchangePluginOptions>>(FileNameParameters());
        // The bootstrap does not register the Audble and Oz7 exports yet; they are registered here as their parts provide.
        DependencyRegistrationAudbleImportService.Register(typeManagementService);
        DependencyRegistrationOz7ExportServices.Register(typeManagementService);
        // The message hub's converters (part of the application) stand here as plain text lists.
        typeManagementService.TryRegisterGenericTypeAsPerDependency(typeof(IConvertMessageCategoryService<,>), typeof(MessageTexts<,>));
        typeManagementService.TryRegisterGenericTypeAsPerDependency(typeof(IConvertSourceSummaryService<,>), typeof(SummaryValue<,>));

        var fixture = new DataExchangeFixture(folder, typeManagementService.RegistrationComplete());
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

    /// <summary>
    /// Saves a preset as the data exchange screen saves it (the settings serialized into its
    /// configuration blob) and runs it as the screen runs it, in a lifetime scope of its own; returns
    /// the run's summary and messages as the message hub receives them.
    /// </summary>
    public (object? Summary, object? Data, List<string> Messages) RunPreset(Guid dataExchangeSystemTypeId, object settings)
    {
        var preset = new DataExchangeConfigurationPreset
        {
            Id = Guid.NewGuid(),
            Name = "Preset",
            Description = string.Empty,
            Created = DateTime.Now,
            Modified = DateTime.Now,
            DataExchangeSystemTypeId = dataExchangeSystemTypeId,
            ConfigurationBlob = Get<IEntitySerializationProviderService<string>>().Serialize(settings),
        };
        Assert.True(Get<ISaveDataExchangeConfigurationPresetService>().AddDataExchangeConfigurationPreset(preset).Item1);

        var messaging = Get<IMessagingContainerManagerService>();
        MessagingContainerManagerEventArgs? summary = null;
        void OnSummary(object? sender, MessagingContainerManagerEventArgs e) => summary = e;
        messaging.MessageSourceSummarySet += OnSummary;
        try
        {
            using var scope = Resolver.CreateLifetimeScope($"PresetId-{preset.Id}");
            scope.Resolve<IExecuteDataExchangePresetService>(dataExchangeSystemTypeId).RunAsync(preset.Id, CancellationToken.None).GetAwaiter().GetResult();
        }
        finally
        {
            messaging.MessageSourceSummarySet -= OnSummary;
        }

        Assert.NotNull(summary);
        var (_, _, messages) = messaging.GetSourceData<object, string>(summary!.SourceId);
        return (summary.SummaryInfo.Summary, summary.SummaryInfo.Data, messages.ToList());
    }

    public string NewFolder(string name)
    {
        var folder = Path.Combine(Folder, name);
        Directory.CreateDirectory(folder);
        return folder;
    }

    private sealed class MessageTexts<TCategory, TText> : IConvertMessageCategoryService<TCategory, TText>
    {
        public IEnumerable<TText> Get(IMessagingService<TCategory> containerContent) =>
            containerContent.Select(m => (TText)(object)$"{m.Key}: {m.Value.Message}").ToList();
    }

    private sealed class SummaryValue<TSummary, TOut> : IConvertSourceSummaryService<TSummary, TOut>
    {
        public TOut Convert(TSummary summary, object data) => (TOut)(object)summary!;
    }

    public void Dispose()
    {
        Resolver.Dispose();
        Directory.Delete(Folder, true);
    }
}
