/*
 * Builds the application's dependency container on its own temp folder, connects the data stores
 * to fresh files there and, unless told not to, runs the database update. Every exchange test
 * starts from one such fixture. Create registers the parts in a fixed sequence, completes the
 * registration and connects; if anything after completion throws, it disposes the half-built
 * fixture. RunPreset stores a preset with serialized settings and runs its executor in a lifetime
 * scope named after the preset. It catches the hub's summary event and returns the summary, the
 * summary data and the message texts. Dispose releases the resolver and deletes the whole folder.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json.Services;
using QuareVel.Infrastructure.DatabaseUpdate;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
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
using PATH.DataExchange.XML;
using QuareVel.DataExchange.Oz7;
using QuareVel.DataExchange.Audble;
using QuareVel.DataExchange.BavariaSolronor;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using Xunit;
using QuareVel.Tests.Shared;

namespace QuareVel.DataExchange.Tests;

/// <summary>
/// The container as the application's bootstrap registers it for the main application (the parts
/// that build, in its order, with the business services), on one fresh VistaDB file per
/// data store in a temp folder; the connection information is kept in the internal storage, as
/// the database login window keeps it.
/// </summary>
public sealed class DataExchangeFixture : IDisposable
{
    /// <summary>
    /// The constructor is private, so fixtures come only from Create, which hands over a resolver
    /// whose registration is already complete.
    /// </summary>
    private DataExchangeFixture(string folder, ITypeResolverService resolver)
    {
        Folder = folder;
        Resolver = resolver;
    }

    public string Folder { get; }

    public ITypeResolverService Resolver { get; }

    /// <summary>
    /// Resolves from the root container, not from the per-run lifetime scope that RunPreset opens.
    /// </summary>
    public T Get<T>() => Resolver.Resolve<T>();

    /// <param name="initialize">Runs the database update on the new files, as the first start does.</param>
    public static DataExchangeFixture Create(bool initialize = true)
    {
        // A new GUID folder under the temp path keeps this fixture's databases and exports apart
        // from any other run; the "N" format gives 32 hex digits without hyphens.
        var folder = Path.Combine(Path.GetTempPath(), "QuareVel.DataExchange.Tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // A local function, so every registration below gets its own parameter array built from
        // this fixture's folder.
        TypeRegistrationParameter[] FileNameParameters() => ProgramContainer.FileNameParameters(folder);

        var typeManagementService = ProgramContainer.RegisterServices(folder, "QuareVel.DataExchange.Tests.log");
        QuareVel.HTML.AgilityPack.DependencyRegistrationHtmlAgilityPack.RegisterServices(typeManagementService);
        DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
        ProgramContainer.RegisterAnnaServices(typeManagementService);
        DependencyRegistrationDataExchangeServices.RegisterServices(typeManagementService);
        DependencyRegistrationDataExchangeDatabase.Register(typeManagementService);
        QuareVel.DataExchange.HiTrack.Csv.DependencyRegistrationDataExchangeHiTrackServices.Register(typeManagementService);
        // The HiTrack, S4H and SOLRONOR plug-in options are loaded by file configuration services
        // that receive the folder-based file name parameters, so their settings files are looked
        // up under the fixture folder.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<QuareVel.DataExchange.HiTrack.Csv.Model.HiTrackDataExchangeSettings>,
            LoadFileConfigurationService<QuareVel.DataExchange.HiTrack.Csv.Model.HiTrackDataExchangeSettings>>(FileNameParameters());
        PATH.DataExchange.PRISARIA.England.DependencyRegistrationDataExchangeEspServices.Register(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<PATH.DataExchange.PRISARIA.England.Model.Configuration.S4HDataExchangePluginOptions>,
            LoadFileConfigurationService<PATH.DataExchange.PRISARIA.England.Model.Configuration.S4HDataExchangePluginOptions>>(FileNameParameters());
        QuareVel.Device.Communication.DependencyRegistrationDeviceCommunication.RegisterServices(typeManagementService);
        QuareVel.JALROVEX.Services.DependencyRegistrationAsagServices.RegisterServices(typeManagementService);
        QuareVel.JALROVEX.Services.DependencyRegistrationAsagServices.RegisterAnnaServices(typeManagementService);
        QuareVel.Algo3i.DependencyRegistrationAlgo3IServices.Register(typeManagementService);
        DeviceDiscoveryRegistration.RegisterServices(typeManagementService, FileNameParameters());
        DependencyRegistrationDataExchangeXmlServices.Register(typeManagementService);
        DependencyRegistrationDataExchangeBavariaSolronorService.Register(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SolronorDataExchangePluginOptions>,
            LoadFileConfigurationService<SolronorDataExchangePluginOptions>>(FileNameParameters());
        // The bootstrap does not register the Audble and Oz7 exports yet; they are registered here as their parts provide.
        DependencyRegistrationAudbleImportService.Register(typeManagementService);
        DependencyRegistrationOz7ExportServices.Register(typeManagementService);
        // The message hub's converters (part of the application) stand here as plain text lists.
        typeManagementService.TryRegisterGenericTypeAsPerDependency(typeof(IConvertMessageCategoryService<,>), typeof(MessageTexts<,>));
        // SummaryValue hands the summary back unchanged, which lets tests compare it directly with
        // the summary enum values.
        typeManagementService.TryRegisterGenericTypeAsPerDependency(typeof(IConvertSourceSummaryService<,>), typeof(SummaryValue<,>));

        // The resolver returned here belongs to the fixture and is released in Dispose.
        var fixture = new DataExchangeFixture(folder, typeManagementService.RegistrationComplete());
        try
        {
            // Connect points the data stores at files in the fixture folder and must run before
            // anything touches the database.
            ProgramContainer.Connect(fixture.Resolver, folder);
            // When initialize is false the files stay as they were created, without the
            // first-start update; a false result from the update aborts creation.
            if (initialize && !fixture.Get<IProvideRunDatabaseUpdateService>().RunDatabaseUpdate())
            {
                throw new InvalidOperationException("The database update failed.");
            }
        }
        catch
        {
            // The caller never receives a fixture that failed to start, so without this the
            // container and the temp folder would be left behind.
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
        // Each call stores a new preset with a new id, so two runs with the same settings are two
        // separate presets.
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
        // Item1 is the save's success flag; a failed save stops the test before anything runs.
        Assert.True(Get<ISaveDataExchangeConfigurationPresetService>().AddDataExchangeConfigurationPreset(preset).Item1);

        var messaging = Get<IMessagingContainerManagerService>();
        MessagingContainerManagerEventArgs? summary = null;
        // The handler keeps the last summary event raised during the run; if several are raised,
        // the last one wins.
        void OnSummary(object? sender, MessagingContainerManagerEventArgs e) => summary = e;
        messaging.MessageSourceSummarySet += OnSummary;
        try
        {
            // The scope tag carries the preset id in the form the screen uses; leaving the using
            // block disposes everything resolved for this run.
            using var scope = Resolver.CreateLifetimeScope($"PresetId-{preset.Id}");
            // The executor is resolved keyed by the exchange system type id and awaited by
            // blocking, so RunPreset returns only after the run has finished.
            scope.Resolve<IExecuteDataExchangePresetService>(dataExchangeSystemTypeId).RunAsync(preset.Id, CancellationToken.None).GetAwaiter().GetResult();
        }
        finally
        {
            // Unsubscribing in finally keeps a failed run from leaving the handler attached to the
            // shared hub for the next call.
            messaging.MessageSourceSummarySet -= OnSummary;
        }

        // No summary event means the run never reported; the test fails here rather than with a
        // null reference below.
        Assert.NotNull(summary);
        // The messages are fetched by the summary's source id and turned into strings by
        // MessageTexts.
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
        /// <summary>
        /// Each message becomes "category: text", which is why the tests match messages with
        /// StartsWith(nameof(category)). The cast through object succeeds only when TText is
        /// string.
        /// </summary>
        public IEnumerable<TText> Get(IMessagingService<TCategory> containerContent) =>
            containerContent.Select(m => (TText)(object)$"{m.Key}: {m.Value.Message}").ToList();
    }

    private sealed class SummaryValue<TSummary, TOut> : IConvertSourceSummaryService<TSummary, TOut>
    {
        /// <summary>
        /// The summary data argument is ignored; RunPreset takes the data from the event instead.
        /// </summary>
        public TOut Convert(TSummary summary, object data) => (TOut)(object)summary!;
    }

    public void Dispose()
    {
        Resolver.Dispose();
        // The resolver is disposed first, so the database files it holds are released before the
        // recursive delete removes them together with all exports.
        Directory.Delete(Folder, true);
    }
}
