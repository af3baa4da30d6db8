/*
 * Starts the WPF application by turning the command line into a run mode and then running an
 * ordered chain of async steps. Each step returns true to continue, false to fail, or null to stop
 * without an error. The main application and the recovery console run their chains behind a splash
 * screen. The init, dbUpdate and dbPack verbs run the same first five steps and then one tool
 * action, either silently with an exit code or under a small progress window. The steps pass state
 * to each other through private fields: Start sets file paths, RegisterDependencies builds the
 * container into _lifetimeScope, and later steps resolve their services from it. Bootstrap is the
 * entry call, and Exit disposes the scope and the container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using CommandLine;
using DevExpress.Xpf.Core;
using PATH.Database;
using PATH.DataExchange.Database;
using PATH.DataExchange.PRISARIA.England;
using PATH.DataExchange.PRISARIA.England.Model.Configuration;
using PATH.DataExchange.XML;
using QuareVel.AdoNetCore;
using QuareVel.AdoNetCore.SqlServer;
using QuareVel.AdoNetCore.VistaDb;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.ANNA.Application.MessageHub;
using QuareVel.ANNA.Application.Resources;
using QuareVel.ANNA.Application.SplashscreenExecution;
using QuareVel.ANNA.Application.ViewModels;
using QuareVel.ANNA.Application.Views;
using QuareVel.ANNA.DataLayer.Tsql;
using QuareVel.ANNA.Modules.AuditTrail;
using QuareVel.ANNA.Modules.AuditTrail.Services;
using QuareVel.ANNA.Modules.DataExchangePreset;
using QuareVel.ANNA.Modules.DeviceManagement;
using QuareVel.ANNA.Modules.DeviceSynchronization;
using QuareVel.ANNA.Modules.DeviceSynchronization.Model;
using QuareVel.ANNA.Modules.Login;
using QuareVel.ANNA.Modules.Patient;
using QuareVel.ANNA.Modules.PatientManagement;
using QuareVel.ANNA.Modules.PersonalSetting;
using QuareVel.ANNA.Modules.SiteAndFacility;
using QuareVel.ANNA.Modules.Statistic;
using QuareVel.ANNA.Modules.SystemConfiguration;
using QuareVel.ANNA.Modules.UserAndProfile;
using QuareVel.ANNA.Services;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.Services.Contracts.SystemMaintenance;
using QuareVel.ANNA.UserInterface;
using QuareVel.ANNA.UserInterface.Infrastructure.Contracts;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.ANNA.UserInterface.Views.Contracts;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX;
using QuareVel.JALROVEX.Communication;
using QuareVel.JALROVEX.DeviceServices;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.DockServices;
using QuareVel.JALROVEX.DockServices.Contracts.Model;
using QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Model.Extensions;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services;
using QuareVel.JALROVEX.UserInterface;
using QuareVel.Algo3i;
using QuareVel.Assembly;
using QuareVel.DataExchange.Audble;
using QuareVel.DataExchange.Oz7;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrail.DataAccessLayer;
using QuareVel.AuditTrailManagement;
using QuareVel.Calendar;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Cas;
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
using QuareVel.DatabaseSynchronizationManagement.Contracts.Services;
using QuareVel.DataExchange;
using QuareVel.DataExchange.BavariaSolronor;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataExchange.HiTrack.Csv;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataStore;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Device.Communication;
using QuareVel.Device.Communication.Serial;
using QuareVel.Device.Communication.Serial.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x;
using QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;
using QuareVel.Encryption.Aes.Rijndael;
using QuareVel.Encryption.Rsa;
using QuareVel.Expressions;
using QuareVel.Extensions;
using QuareVel.FileSystem.Windows;
using QuareVel.Hashing.Md5;
using QuareVel.HTML.AgilityPack;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Logger.Log4Net;
using QuareVel.Logger.Log4Net.Model.ConfigurationSettings;
using QuareVel.Reflection;
using QuareVel.Reports;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Services.ResourceManagers;
using QuareVel.ScreeningReports;
using QuareVel.Serialization.Bson;
using QuareVel.Serialization.Json;
using QuareVel.Serialization.Json.Common;
using QuareVel.Serialization.Xml;
using QuareVel.Settings;
using QuareVel.Settings.Contracts.Services;
using QuareVel.Statistics;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TestViewer.Abr.Screening.Wpf;
using QuareVel.TestViewer.Algo.Wpf;
using QuareVel.TestViewer.Assr.Screening.Wpf;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.Wpf;
using QuareVel.TestViewer.Dpoae.Screening.Wpf;
using QuareVel.TestViewer.Services;
using QuareVel.TestViewer.Teoae.Screening.Wpf;
using QuareVel.Timer;
using QuareVel.TrackingManagement;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Contracts.Application;
using QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;
using QuareVel.UserInterface.Contracts.Gui.Services.Theme;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Printing;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserInterface.SubReports.WithDevExpress;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.Wpf;
using QuareVel.UserInterface.Wpf.WithDevExpress;
using QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.Services;
using QuareVel.WindowsRegistry;

namespace QuareVel.ANNA.Application;

/// <summary>
/// Holds the whole startup state in instance fields that steps write and later steps read. Nothing
/// resets these fields, so one instance serves one start of the process.
/// </summary>
public class AppBootstrap
{
    /// <summary>
    /// Option and verb names given to the CommandLine attributes on the nested option classes. A
    /// short option character only has to be unique within its own verb, so 's' and 'f' are reused
    /// between verbs.
    /// </summary>
    private const char SilentDatabaseShortOption = 's';
    private const string SilentDatabaseLongOption = "silent";
    private const char ForceShortOption = 'f';
    private const string ForceLongOption = "force";
    /// <summary>
    /// Verb names that select the run mode. Each one is bound to exactly one nested options class
    /// through its Verb attribute.
    /// </summary>
    private const string GetInitializationCommandVerb = "init";
    private const string RunExplicitDatabaseLoginLongOption = "dblogin";
    private const string DataLinkingLongOption = "DataLinking";
    private const string SystemLanguageCodeLongOption = "SystemLanguage";
    private const string RunDbUpdateTooLongOption = "RunDbUpdateToo";
    private const string GetDatabaseUpdateCommandVerb = "dbUpdate";
    private const string GetDatabasePackCommandVerb = "dbPack";
    private const string GetRecoveryConsoleCommandVerb = "recover";
    private const string RunApplicationCommandVerb = "runApp";
    private const string RunJobIdsJobIdsOption = "JobIds";
    private const string RunDiagnosticApplicationCommandVerb = "diag";
    /// <summary>
    /// Options of the diag verb. They change the log level and force parts of device and
    /// docking-station synchronization in RegisterDependencies.
    /// </summary>
    private const char DiagnosticLogLevelShortOption = 'l';
    private const string DiagnosticLogLevel = "LogLevel";
    private const char DiagnosticDumpFlashDataShortOption = 'd';
    private const string DiagnosticDumpFlashDataOption = "DumpFlashData";
    private const char DiagnosticDockingStationUpdateShortOption = 'u';
    private const string DiagnosticDockingStationUpdateOption = "DockingStationUpdate";
    private const char DiagnosticFirmwareUpdateShortOption = 'f';
    private const string DiagnosticFirmwareUpdateOption = "FirmwareUpdate";
    private const char DiagnosticFirmwareAdditionalFileUpdateShortOption = 'a';
    private const string DiagnosticFirmwareAdditionalFileUpdateOption = "AdditionalFileUpdate";
    private const char DiagnosticFirmwareCheckAdditionalFileHashesShortOption = 'c';
    private const string DiagnosticFirmwareCheckAdditionalFileHashesOption = "CheckFirmwareFileHashes";

    /// <summary>
    /// The application whose ShutdownMode, Shutdown calls and DispatcherUnhandledException this
    /// class uses, and which some service registrations receive.
    /// </summary>
    private readonly App _app;
    /// <summary>
    /// Raw startup arguments. When they are null or empty, ParseApplicationStartup picks the normal
    /// application run.
    /// </summary>
    private readonly StartupEventArgs? _startupEventArgs;
    /// <summary>
    /// Maps a tool step's method name to the caption shown in the progress window. Only the three
    /// tool actions that Bootstrap passes to RunWithoutSplashscreen have entries.
    /// </summary>
    private readonly Dictionary<string, string?> _toolNameMapping;
    /// <summary>
    /// Step chain for the recover verb, run by RunWithSplashscreen.
    /// </summary>
    private readonly IEnumerable<ISplashScreenExecutionStepService> _recoverySplashScreenExecutionStepServices;
    /// <summary>
    /// Step chain for the main and diagnostic application runs, also run by RunWithSplashscreen.
    /// </summary>
    private readonly IEnumerable<ISplashScreenExecutionStepService> _applicationSplashScreenExecutionStepServices;
    /// <summary>
    /// Set by RegisterDependencies. Steps that run earlier see null here, and the null-conditional
    /// resolves in later steps quietly give null when the field is null.
    /// </summary>
    private ITypeResolverService? _lifetimeScope;
    /// <summary>
    /// Created in Setup. Every earlier use goes through the null-conditional operator and so logs
    /// nothing.
    /// </summary>
    private ILogger? _logger;
    /// <summary>
    /// Full path of AppConfig.json, set by Start. Every file-based configuration service and the
    /// print spool fallback use it.
    /// </summary>
    private string? _configurationFileName;
    private string? _logFileName;
    private AutofacTypeManagementService? _typeManagementService;
    /// <summary>
    /// Only the options object that belongs to the parsed verb is set. The others stay null, and
    /// code tests them for null to tell which run is active.
    /// </summary>
    private DbUpdateOptions? _dbUpdateOptions;
    private InitializeApplicationOptions? _applicationInitializationOptions;
    private RunApplicationOptions? _runApplicationOptions;
    /// <summary>
    /// A non-null value marks a diagnostic run. It changes the log file name, the logger
    /// registration and the synchronization settings.
    /// </summary>
    private RunDiagnosticApplicationOptions? _runDiagnosticApplicationOptions;
    /// <summary>
    /// Bootstrap sets branding, system and title before any step runs. Start, RegisterDependencies,
    /// InitialSetup and Setup all read them.
    /// </summary>
    private ApplicationBranding _applicationBranding;
    private ApplicationSystem _applicationSystem;
    /// <summary>
    /// Filled only by CheckDatabaseSynchronization and later read for the main window title.
    /// </summary>
    private ApplicationInformation? _applicationInformation;
    private string? _applicationTitle;
    /// <summary>
    /// Per-branding data folder under the common application data folder. It holds AppConfig.json
    /// and the Logs subfolder.
    /// </summary>
    private string? _commonApplicationFolder;
    /// <summary>
    /// Selects which registrations apply and whether PreInitializeDatabase does anything. Before
    /// Bootstrap assigns it, it holds the first enum member, MainApplication.
    /// </summary>
    private ApplicationRunMode _applicationRunMode;

    /// <summary>
    /// Short names accepted by the DataLinking option of init, used both in RegisterDependencies
    /// and in RunApplicationInitialization. The default string comparer is case-sensitive, so
    /// "hitrack" does not match "HiTrack". "Xml" and "Default" both map to the factory default
    /// settings.
    /// </summary>
    private readonly IReadOnlyDictionary<string, Guid> _dataLinkingNameDictionary = new Dictionary<string, Guid>
    {
        { "S4H", Signatures.ComponentTrackingSystemEsp },
        { "HiTrack", Signatures.TrackingSystemHiTrack },
        { "Oz", Signatures.TrackingSystemOz },
        { "Solronor", Signatures.DataExchangeBavariaSolronor },
        { "Australia", Signatures.TrackingSystemAustraliaQueensland },
        { "Audble", Signatures.DataExchangeZalrorioAudble },
        { "Xml", Signatures.FactoryDefaultSettings },
        { "Default", Signatures.FactoryDefaultSettings },
    };

    /// <summary>
    /// The step arrays are built in the constructor but only execute later, once Bootstrap has run.
    /// Their Lazy captions are read when each step executes, so StringResources resolve after the
    /// culture has been set.
    /// </summary>
    public AppBootstrap(App app, StartupEventArgs? startupEventArgs)
    {
        // Only stores the inputs. No service is resolved until a step runs.
        _app = app;
        _startupEventArgs = startupEventArgs;
        // Unlike the Lazy step captions, these strings are read right here, so they use the
        // culture that is current while the constructor runs. The keys come from nameof and must
        // match the Method.Name of the delegate passed to RunWithoutSplashscreen.
        _toolNameMapping = new Dictionary<string, string?>
        {
            [nameof(this.RunPackDatabase)] = StringResources
                .AppBootstrap_RunWithoutSplashscreen_RunTool_DatabaseCheck,
            [nameof(RunDatabaseUpdate)] = StringResources.AppBootstrap_RunWithoutSplashscreen_RunTool_DatabaseUpdate,
            [nameof(RunApplicationInitialization)] = StringResources
                .AppBootstrap_RunWithoutSplashscreen_RunTool_ApplicationInitialization,
        };

        // The recovery chain shares its first five steps with the main application chain. It
        // leaves out maintenance, licence-term and database checks so that the recovery console
        // can open even when the database is damaged.
        _recoverySplashScreenExecutionStepServices = new ISplashScreenExecutionStepService[]
        {
            new AppBootstrapExecutionStepService(Start, new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_Starting)),
            new AppBootstrapExecutionStepService(RegisterDependencies,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_RegisteringComponents)),
            new AppBootstrapExecutionStepService(InitialSetup,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_InitialSetUp)),
            new AppBootstrapExecutionStepService(PreInitializeDatabase,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_PreInitializeDatabase)),
            new AppBootstrapExecutionStepService(Setup, new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_SettingUp)),
            new AppBootstrapExecutionStepService(RunRecoveryConsole,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_StartingMainWindow)),
        };

        // The order of these steps matters. RegisterDependencies needs the file paths that Start
        // sets, InitialSetup needs the container, and Setup creates the logger that later steps
        // use. CheckDatabaseSynchronization fills _applicationInformation, which StartMainWindow
        // then reads.
        _applicationSplashScreenExecutionStepServices = new ISplashScreenExecutionStepService[]
        {
            new AppBootstrapExecutionStepService(Start, new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_Starting)),
            new AppBootstrapExecutionStepService(RegisterDependencies,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_RegisteringComponents)),
            new AppBootstrapExecutionStepService(InitialSetup,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_InitialSetUp)),
            new AppBootstrapExecutionStepService(PreInitializeDatabase,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_PreInitializeDatabase)),
            new AppBootstrapExecutionStepService(Setup, new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_SettingUp)),
            new AppBootstrapExecutionStepService(RunLowLevelMaintenance,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_RunLowLevelMaintenanceJobs)),
            new AppBootstrapExecutionStepService(CheckDiagnosticMode,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_CheckingDiagnosticMode)),
            new AppBootstrapExecutionStepService(CheckEvaluation, new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_CheckingApplicationTrial)),
            new AppBootstrapExecutionStepService(CheckDatabaseSynchronization,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_ValidatingDatabase)),
            new AppBootstrapExecutionStepService(CheckInstallationInformation,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_CheckingInstallationInformation)),
            new AppBootstrapExecutionStepService(UpdateInstallationInformation,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_UpdatingTrackingSystem)),
            new ModulePreloadExecutionStepService(new Lazy<ITypeResolverService>(() => _lifetimeScope!),
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_PreloadingModules)),
            new TestViewerPreloadExecutionStepService(new Lazy<ITypeResolverService>(() => _lifetimeScope!),
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_PreloadingTestViewers)),
            new AppBootstrapExecutionStepService(StartMainWindow,
                new Lazy<string>(() => StringResources.AppBootstrap_Splashscreen_StartingMainWindow)),
        };
    }

    /// <summary>
    /// First step of every chain. It stops quietly when another copy of the same executable is
    /// running, and it derives the configuration and log paths from the branding. Any other
    /// exception gives false, and nothing is logged because no logger exists yet.
    /// </summary>
    private Task<bool?> Start()
    {
        try
        {
            // NOTE It is required to register the code page provider, otherwise encoding will be limited to Latin 1.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // NOTE This is required to ensure proper number formatting when using the format "<Binding Path,StringFormat={0}%}"
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));

            // In the interactive tool and recovery runs, the first window shown becomes the main
            // window. Closing it therefore ends the process.
            _app.ShutdownMode = ShutdownMode.OnMainWindowClose;

            try
            {
                // Full path of this process's executable. The same path is used for the process
                // name lookup and for the per-process comparison below.
                string? fullApplicationPath = Process.GetCurrentProcess().MainModule?.FileName;

                // The process name comes from the executable's file name. Every process with that
                // name whose module path is this same executable is counted, so copies installed
                // in other folders do not block startup.
                Process[] otherProcesses = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(fullApplicationPath));

                // Paths are compared ordinally, so the comparison is exact and case-sensitive.
                // Example: two running processes whose modules have this same path give a count of
                // 2.
                var otherProcessesWithSameFullAppPath = otherProcesses.Count(p => string.CompareOrdinal(p.MainModule?.FileVersionInfo.FileName, fullApplicationPath) == 0);

                // The current process is part of the list as well, so two matches mean a second
                // instance is running.
                var isOtherProcessWithSameFullAppPath = otherProcessesWithSameFullAppPath > 1; // we count ourselves, so > 1

                if (isOtherProcessWithSameFullAppPath)
                {
                    ThemedMessageBox.Show(_applicationTitle, $"{_applicationTitle} is already active!", MessageBoxButton.OK);
                    // A null result stops the step chain without an error. The splash path then
                    // shuts down with exit code 0.
                    return Task.FromResult<bool?>(default);
                }
            }
            catch (Win32Exception exception) when (exception.NativeErrorCode == 5)
            {
                ThemedMessageBox.Show(_applicationTitle, $"{_applicationTitle} is already active!", MessageBoxButton.OK);
                return Task.FromResult<bool?>(default);
            }

            _commonApplicationFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Only the folder under the common application data folder depends on the branding.
            // Zalrorio and OneZalrorio share a folder. Bootstrap fixes the branding to QuareVel,
            // so a normal run uses Vendorco\QLink, with AppConfig.json and a Logs subfolder inside
            // it.
            switch (_applicationBranding)
            {
                case ApplicationBranding.Zalrorio:
                    _commonApplicationFolder =
                        Path.Combine(_commonApplicationFolder, "Zalrorio Medical\\ALGOLink");
                    break;

                case ApplicationBranding.Jaltatec:
                    _commonApplicationFolder =
                        Path.Combine(_commonApplicationFolder, "Jaltatec\\AccuLink");
                    break;

                case ApplicationBranding.QuareVel:
                    _commonApplicationFolder =
                        Path.Combine(_commonApplicationFolder, "Vendorco\\QLink");
                    break;

                case ApplicationBranding.OneZalrorio:
                    _commonApplicationFolder =
                        Path.Combine(_commonApplicationFolder, "Zalrorio Medical\\ALGOLink");
                    break;

                default:
                    _commonApplicationFolder =
                        Path.Combine(_commonApplicationFolder, "Vendorco\\ANNA");
                    break;
            }

            _configurationFileName = Path.Combine(_commonApplicationFolder, "AppConfig.json");
            var commonLogFileFolder = Path.Combine(_commonApplicationFolder, "Logs");
            // In diagnostic mode the log goes to a separate file, so normal logs are not mixed
            // with verbose output.
            _logFileName = Path.Combine(commonLogFileFolder,
                _runDiagnosticApplicationOptions == null ? "AppLogFile" : "DiagnosticLogFile");

            return Task.FromResult<bool?>(true);
        }
        catch (Exception)
        {
            return Task.FromResult<bool?>(false);
        }
    }

    /// <summary>
    /// Builds the Autofac container, registers every service group and per-run configuration, then
    /// seals it into _lifetimeScope. It has no try/catch of its own, so an exception here reaches
    /// whichever runner awaited this step. It always returns true when it completes.
    /// </summary>
    private Task<bool?> RegisterDependencies()
    {
        // Services that resolve the container itself need it registered as
        // ITypeRegistrationService.
        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        // The diagnostic registration also gets a logging level parsed from the LogLevel option,
        // and it writes to the DiagnosticLogFile name that Start chose.
        if (_runDiagnosticApplicationOptions == null)
        {
            DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService,
                Signatures.FactoryDefaultSettings, _logFileName);
        }
        else
        {
            DependencyRegistrationLog4NetLogger.RegisterDiagnosticServices(
                typeManagementService,
                Signatures.FactoryDefaultSettings, _logFileName, GetLoggingLevel(_runDiagnosticApplicationOptions?.LogLevel));
        }

        // Every file-based configuration service reads from the same AppConfig.json, so each
        // registration gets this one fileName parameter.
        TypeRegistrationParameter[] FileNameParameters() =>
            new[] { TypeRegistrationParameter.Create("fileName", _configurationFileName) };

        // Library-level service groups come first. Most of them get only the container, while
        // later groups get the data store and provider signatures they have to serve.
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
        DependencyRegistrationHtmlAgilityPack.RegisterServices(typeManagementService);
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
        // Log4Net settings are loaded from the same AppConfig.json as every other file-based
        // configuration.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<Log4NetConfigurationSettings>,
            LoadFileConfigurationService<Log4NetConfigurationSettings>>(FileNameParameters());

        // Device communication over serial and FTDI, each with its own settings section loaded
        // from AppConfig.json.
        DependencyRegistrationDeviceCommunication.RegisterServices(typeManagementService);
        DependencyRegistrationSerialCommunication.RegisterServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SerialCommunicationSettings>,
            LoadFileConfigurationService<SerialCommunicationSettings>>(FileNameParameters());
        DependencyRegistrationDeviceCommunicationWindowsFtdi22X.RegisterServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<FtdiConfigurationSettings>,
            LoadFileConfigurationService<FtdiConfigurationSettings>>(FileNameParameters());

        // Only the QLink, Jaltatec and Algo3 brandings register a USB restriction service. Other
        // brandings get no registration here.
        if (_applicationBranding == ApplicationBranding.QuareVel)
        {
            typeManagementService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, FtdiDefaultUsbRestrictionService>();
        }
        else if (_applicationBranding == ApplicationBranding.Jaltatec)
        {
            typeManagementService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, AccuScreenUsbRestrictionService>();
        }
        else if (_applicationBranding == ApplicationBranding.Zalrorio)
        {
            typeManagementService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, AlgoUsbRestrictionService>();
        }

        // The same three data stores are registered for both SQL Server and VistaDb. The provider
        // in use is chosen later by the ProviderId that the connection information service loads,
        // as PreInitializeDatabase does when it resolves the script generator by that ID.
        DependencyRegistrationPathDatabase.RegisterServices(typeManagementService);
        DataLayerAdoNetRegistrationFactory.RegisterServices(typeManagementService,
            new[] { Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail });
        SqlServerDbServiceRegistrations.RegisterServices(typeManagementService, Signatures.MicrosoftSqlServer,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        VistaDbServiceRegistrations.RegisterServices(typeManagementService, Signatures.VistaDb,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);

        DependencyRegistrationUserInterfaceCommon.RegisterServices(typeManagementService);
        DependencyRegistrationPathUserInterfaceKernel.RegisterUserInterfaceDependencies(typeManagementService);
        DependencyRegistrationPathUserInterfaceKernel.RegisterReportDependencies(typeManagementService);
        DependencyRegistrationUserInterfaceWindowsForms.RegisterFileDialogDependencies(typeManagementService);
        DependencyRegistrationUserInterfaceWpf.RegisterServices(typeManagementService);
        DependencyRegistrationUserInterfaceWpfDevExpress.RegisterServices(typeManagementService);
        DependencyRegistrationCodeVerificationSystem.RegisterServices(typeManagementService);
        // Besides the three data stores, the T-SQL data access layer is told about the
        // data-exchange signatures, so each exchange format gets its own data access registration.
        DependencyRegistrationDataAccessServiceTsql.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail,
            Signatures.DataExchangeAnnaXimple, Signatures.DataExchangeHiTrackCsv, Signatures.DataExchangeOz7,
            Signatures.DataExchangeZalrorioAudble, Signatures.DataExchangeExcel, Signatures.DataExchangeBavariaSolronor);
        DependencyRegistrationServices.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);

        // Singleton resource manager provider built from the two resource managers listed here.
        // Only these two are passed in at this point.
        typeManagementService.TryRegisterTypeWithParametersAsSingleton<IProvideResourceManagerService, ResourceManagerProviderService>(
            new[]
            {
                TypeRegistrationParameter.Create("resourceManagers",
                    new[] { ProfilePermissionResources.ResourceManager, AsagModelExtensionResources.ResourceManager })
            });
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<JobManagementConfiguration>,
            LoadFileConfigurationService<JobManagementConfiguration>>(FileNameParameters());

        // Data-exchange plug-ins. HiTrack, S4H and Solronor each have a settings section in
        // AppConfig.json.
        DependencyRegistrationDataExchangeServices.RegisterServices(typeManagementService);
        DependencyRegistrationDataExchangeDatabase.Register(typeManagementService);
        DependencyRegistrationDataExchangeHiTrackServices.Register(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<HiTrackDataExchangeSettings>,
            LoadFileConfigurationService<HiTrackDataExchangeSettings>>(FileNameParameters());
        DependencyRegistrationDataExchangeEspServices.Register(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<S4HDataExchangePluginOptions>,
            LoadFileConfigurationService<S4HDataExchangePluginOptions>>(FileNameParameters());
        DependencyRegistrationDataExchangeXmlServices.Register(typeManagementService);
        DependencyRegistrationDataExchangeBavariaSolronorService.Register(typeManagementService);
        DependencyRegistrationAudbleImportService.Register(typeManagementService);
        DependencyRegistrationOz7ExportServices.Register(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SolronorDataExchangePluginOptions>,
            LoadFileConfigurationService<SolronorDataExchangePluginOptions>>(FileNameParameters());

        // Device-side services, followed by four file-backed configuration sections for firmware
        // discovery, dock package discovery, command execution and Algo3I.
        DependencyRegistrationAlgo3IServices.Register(typeManagementService);
        DependencyRegistrationsAsagKernel.RegisterServices(typeManagementService);
        DependencyRegistrationsAsagCommunication.RegisterServices(typeManagementService);
        DependencyRegistrationAsagDeviceServices.RegisterServices(typeManagementService);
        DependencyRegistrationAsagServices.RegisterServices(typeManagementService);
        DependencyRegistrationAsagDockingStation.RegisterServices(typeManagementService);
        DependencyRegistrationAsagServices.RegisterAnnaServices(typeManagementService);
        DependencyRegistrationAsagUserInterface.RegisterServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<FirmwareDiscoveryConfiguration>,
            LoadFileConfigurationService<FirmwareDiscoveryConfiguration>>(FileNameParameters());
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DockPackageDiscoveryConfiguration>,
            LoadFileConfigurationService<DockPackageDiscoveryConfiguration>>(FileNameParameters());
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DeviceCommandExecutionConfiguration>,
            LoadFileConfigurationService<DeviceCommandExecutionConfiguration>>(FileNameParameters());
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<Algo3IConfigurationSetting>,
            LoadFileConfigurationService<Algo3IConfigurationSetting>>(FileNameParameters());

        AsagDeviceSynchronizationSettings? deviceSynchronizationSettings = null;
        // Each diag flag that forces device synchronization behaviour builds a fixed settings
        // object in memory. The file configuration for AsagDeviceSynchronizationSettings is then
        // skipped entirely, so none of its other file values apply in that run.
        if (_runDiagnosticApplicationOptions?.DumpFlashData == true ||
            _runDiagnosticApplicationOptions?.ForceFirmwareUpdate == true ||
            _runDiagnosticApplicationOptions?.CheckAdditionalFileHashesUpdate == true ||
            _runDiagnosticApplicationOptions?.ForceFirmwareAdditionalFilesUpdate == true)
        {
            deviceSynchronizationSettings = new AsagDeviceSynchronizationSettings();
            if (_runDiagnosticApplicationOptions?.DumpFlashData == true)
            {
                deviceSynchronizationSettings.DumpFullDeviceFlashData = true;
                deviceSynchronizationSettings.DumpConfigurationFlashData = true;
            }

            if (_runDiagnosticApplicationOptions?.ForceFirmwareUpdate == true)
            {
                // A forced firmware update also computes the hashes of the additional firmware
                // files, which matches what the CheckFirmwareFileHashes flag does on its own.
                deviceSynchronizationSettings.ForceUpdateFirmware = true;
                deviceSynchronizationSettings.ComputeFirmwareAdditionalFilesHash = true;
            }

            if (_runDiagnosticApplicationOptions?.CheckAdditionalFileHashesUpdate == true)
            {
                deviceSynchronizationSettings.ComputeFirmwareAdditionalFilesHash = true;
            }

            if (_runDiagnosticApplicationOptions?.ForceFirmwareAdditionalFilesUpdate == true)
            {
                deviceSynchronizationSettings.ForceUpdateFirmwareAdditionalFiles = true;
            }
        }

        // Example: "diag -d" builds settings in which only the two flash-dump flags are true and
        // all other properties keep their defaults. A plain "diag" with none of the four flags
        // leaves the settings null, so the file configuration is used.
        if (deviceSynchronizationSettings == null)
        {
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AsagDeviceSynchronizationSettings>,
                LoadFileConfigurationService<AsagDeviceSynchronizationSettings>>(FileNameParameters());
        }
        else
        {
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AsagDeviceSynchronizationSettings>,
                LoadFixedValuesConfigurationService<AsagDeviceSynchronizationSettings>>(
                new[] { TypeRegistrationParameter.Create("configuration", deviceSynchronizationSettings) });
        }

        // Without the docking-station flag, QDock settings come from the config file. With the
        // flag, all four force-update switches are turned on, and no other file values are read.
        if (_runDiagnosticApplicationOptions?.ForceDockingStationUpdate != true)
        {
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<QDockSynchronizationConfiguration>,
                LoadFileConfigurationService<QDockSynchronizationConfiguration>>(FileNameParameters());
        }
        else
        {
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<QDockSynchronizationConfiguration>,
                LoadFixedValuesConfigurationService<QDockSynchronizationConfiguration>>(
                new[]
                {
                    TypeRegistrationParameter.Create("configuration", new QDockSynchronizationConfiguration
                    {
                        ForceUpdateBridgeWare = true,
                        ForceUpdateDirectPrint = true,
                        ForceUpdatePackages = true,
                        ForceUpdateReportLogo = true,
                    })
                });
        }

        // Report and print-preview services. The print settings registered below receive an extra
        // callback that runs after the settings object is loaded.
        DependencyRegistrationPathReports.RegisterServices(typeManagementService);
        DependencyRegistrationScreeningReports.RegisterServices(typeManagementService);
        DependencyRegistrationScreeningReports.RegisterQLinkReports(typeManagementService);
        DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
        DependencyRegistrationReportsDevExpress.RegisterPrintPreviewDependencies(typeManagementService);
        DependencyRegistrationSubReports.RegisterSubReports(typeManagementService);
        // The callback parameter is a factory that takes the resolver and returns the action the
        // loader calls with the loaded PrintConfigurationSettings.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<PrintConfigurationSettings>,
            LoadFileConfigurationService<PrintConfigurationSettings>>(
            new[]
            {
                TypeRegistrationParameter.Create("fileName", _configurationFileName),
                TypeRegistrationParameter.Create<Action<PrintConfigurationSettings>>("configurationObjectLoadedLambda",
                    (ITypeResolverService _) => pcs =>
                    {
                        // A missing spool directory falls back to the folder that holds
                        // AppConfig.json.
                        if (pcs != null && string.IsNullOrEmpty(pcs.SpoolDirectory))
                        {
                            pcs.SpoolDirectory = Path.GetDirectoryName(_configurationFileName);
                        }
                    })
            });

        // Test viewer registrations for each screening method, in WPF and in shared Windows Forms
        // parts.
        DependencyRegistrationIxsaRiaServices.Register(typeManagementService);
        DependencyRegistrationTestViewerCommonWpf.Register(typeManagementService);
        DependencyRegistrationAbrScreeningTestViewerWpf.RegisterTestViewerWpf(typeManagementService);
        DependencyRegistrationAssrScreeningTestViewerWpf.RegisterTestViewerWpf(typeManagementService);
        DependencyRegistrationDpoaeScreeningTestViewerWpf.RegisterTestViewerWpf(typeManagementService);
        DependencyRegistrationTeoaeScreeningTestViewerWpf.RegisterTestViewerWpf(typeManagementService);
        DependencyRegistrationAlgoViewerWpf.RegisterTestViewerWpf(typeManagementService);
        DependencyRegistrationTestViewerCommonWindowsForms.RegisterTestViewerCommonDependencies(typeManagementService);

        // Application modules follow: user interface, data layer, audit trail, exchange, devices,
        // login, patient, settings, sites, statistics, configuration, users and message hub. The
        // statistics modules also get two file-backed configuration sections.
        AnnaUserInterfaceDependencyRegistrations.RegisterUserInterfaceDependencies(typeManagementService);
        DependencyRegistrationAnnaTsql.RegisterServices(typeManagementService);
        DependencyRegistrationAnnaServices.RegisterServices(typeManagementService);
        AnnaAuditTrailModuleDependencyRegistrations.RegisterPatientDependencies(typeManagementService);
        DependencyRegistrationAuditTrailModuleServices.Register(typeManagementService);
        AnnaDataExchangeModuleDependencyRegistrations.RegisterDataExchangeDependencies(typeManagementService);
        AnnaDeviceManagementModuleDependencyRegistrations.RegisterDeviceManagementDependencies(typeManagementService);
        DependencyRegistrationUiDeviceSynchronization.Register(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DeviceDetectionConfiguration>,
            LoadFileConfigurationService<DeviceDetectionConfiguration>>(FileNameParameters());
        AnnaLoginModuleDependencyRegistrations.RegisterLoginDependencies(typeManagementService);
        AnnaPatientModuleDependencyRegistrations.RegisterPatientDependencies(typeManagementService);
        AnnaPatientManagementModuleDependencyRegistrations.RegisterPatientManagementDependencies(typeManagementService);
        AnnaPersonalSettingModuleDependencyRegistrations.RegisterPersonalSettingDependencies(typeManagementService);
        AnnaSiteAndFacilityModuleDependencyRegistrations.RegisterSiteAndFacilityDependencies(typeManagementService);
        AnnaStatisticsModuleDependencyRegistrations.RegisterPatientDependencies(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<PatientStatisticConfiguration>,
            LoadFileConfigurationService<PatientStatisticConfiguration>>(FileNameParameters());
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<UserStatisticConfiguration>,
            LoadFileConfigurationService<UserStatisticConfiguration>>(FileNameParameters());
        AnnaSystemConfigurationModuleDependencyRegistrations.RegisterSystemConfigurationDependencies(typeManagementService);
        AnnaUserAndProfileModuleDependencyRegistrations.RegisterUserAndProfileDependencies(typeManagementService);
        DependencyRegistrationMessageHub.Register(typeManagementService);

        // Main shell views and view models. They are resolved later by StartMainWindow and by the
        // services below.
        typeManagementService.TryRegisterTypeAsLifetimeScope<IMainView, MainView>();
        typeManagementService.TryRegisterTypeAsLifetimeScope<IMainViewModel, MainViewModel>();
        // The about view is chosen by branding key, so only Algo3 and QLink have an IAboutView
        // registration.
        typeManagementService.TryRegisterTypeAsLifetimeScope<IAboutView, AboutView>(ApplicationBranding.Zalrorio);
        typeManagementService.TryRegisterTypeAsLifetimeScope<IAboutView, AboutViewQuareVel>(ApplicationBranding.QuareVel);
        typeManagementService.TryRegisterTypeAsLifetimeScope<IAboutViewModel, AboutViewModel>();
        typeManagementService.TryRegisterTypeAsLifetimeScope<IMessageHubView, MessageHubView>();
        typeManagementService.TryRegisterTypeAsLifetimeScope<IMessageHubViewModel, MessageHubViewModel>();
        typeManagementService.TryRegisterTypeAsLifetimeScope<IDbLoginView, DbLoginWindow>();
        // DbLoginWindow is registered under its own type as well, because TryAskDatabaseLogin
        // resolves the concrete window to call ShowDialog on it.
        typeManagementService.TryRegisterTypeAsLifetimeScope<DbLoginWindow, DbLoginWindow>();
        typeManagementService.TryRegisterTypeAsLifetimeScope<IDbLoginViewModel, DbLoginWindowViewModel>();
        // MainWindow is registered as a concrete type for StartMainWindow and for the activation
        // callback below.
        typeManagementService.TryRegisterTypeAsLifetimeScope<MainWindow, MainWindow>();
        // The three null arguments leave the other registration hooks unused. Only the last
        // argument, the activation callback, is supplied.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<IProvideSetMainWindowElementsService, SetMainWindowElementsProviderService>(
            null, null, null, args =>
            {
                // The main window is resolved only when this service is activated, not at
                // registration time.
                if (args?.Instance != null)
                {
                    args.Instance.MainWindow = typeManagementService.Resolve<MainWindow>();
                }
            });
        // A single helper type is registered under both the application helper interface and the
        // unhandled exception interface, and each registration is given the App instance.
        typeManagementService.TryRegisterTypeWithParametersAsSingleton<IProvideApplicationHelperService, ApplicationHelperProviderService>(
            new[] { TypeRegistrationParameter.Create("app", _app) });
        typeManagementService.TryRegisterTypeWithParametersAsSingleton<IProvideUnhandledExceptionHelperService, ApplicationHelperProviderService>(
            new[] { TypeRegistrationParameter.Create("app", _app) });
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<IProvideApplicationResourceDictionaryService, ApplicationResourceDictionaryProviderService>(
            new[] { TypeRegistrationParameter.Create("app", _app) });
        // Recovery console window and view model, which RunRecoveryConsole resolves.
        typeManagementService.TryRegisterTypeAsLifetimeScope<RecoveryConsoleViewModel, RecoveryConsoleViewModel>();
        typeManagementService.TryRegisterTypeAsLifetimeScope<RecoveryConsoleWindow, RecoveryConsoleWindow>();

        // During initialization, the tracking system configuration is taken from the DataLinking
        // option. The option can be a GUID or a name in _dataLinkingNameDictionary, and an empty
        // or unknown value falls back to the factory default. Example: "HiTrack" maps to
        // TrackingSystemHiTrack.
        if (_applicationRunMode == ApplicationRunMode.Initialize)
        {
            // Declared nullable but assigned on every branch before the registration reads it.
            Guid? trackingSystemConfigurationId;
            if (!string.IsNullOrWhiteSpace(_applicationInitializationOptions?.DataLinkingId))
            {
                // Guid.TryParse is tried first, so a GUID string always wins over a dictionary
                // name. Example: "HiTrack" is not a GUID and is then found in the dictionary,
                // while "hitrack" matches neither and falls back to FactoryDefaultSettings.
                if (Guid.TryParse(_applicationInitializationOptions.DataLinkingId, out var dataLinkingId))
                {
                    trackingSystemConfigurationId = dataLinkingId;
                }
                else if (_dataLinkingNameDictionary.TryGetValue(_applicationInitializationOptions.DataLinkingId, out var foundDataLinking))
                {
                    trackingSystemConfigurationId = foundDataLinking;
                }
                else
                {
                    trackingSystemConfigurationId = Signatures.FactoryDefaultSettings;
                }
            }
            else
            {
                trackingSystemConfigurationId = Signatures.FactoryDefaultSettings;
            }

            // The resolved GUID is handed to this loader, so tracking system capabilities come
            // from the selected configuration and not from AppConfig.json.
            typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem>, AuxLoadTrackingSystemConfigurationService>(
                new[] { TypeRegistrationParameter.Create("trackingSystemConfigurationId", trackingSystemConfigurationId) });
        }

        switch (_applicationRunMode)
        {
            case ApplicationRunMode.MainApplication:
            case ApplicationRunMode.Recovery:
                break;

            // Every run mode other than the main application and recovery turns audit trail
            // logging off.
            default:
                typeManagementService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<AuditTrailConfigurationSettings>,
                    LoadDisabledAuditTrailConfigurationSettingsService>();
                break;
        }

        // No registration is possible after this point. Anything that must reach the container has
        // to be registered above.
        _lifetimeScope = typeManagementService.RegistrationComplete();
        // Kept only so that Exit can dispose the container after the lifetime scope.
        _typeManagementService = typeManagementService;

        //Needed for deserializing 
        DevExpress.Utils.DeserializationSettings.RegisterTrustedClass(
            typeof(QuareVel.ScreeningReports.ReportDto.PatientAndTestReportData));

        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Runs the low-level maintenance jobs in the main application chain and may pack the database
    /// along the way. It gives true when no job failed, false on a failure or when the maintenance
    /// service is missing, and null in the case described at the return.
    /// </summary>
    private async Task<bool?> RunLowLevelMaintenance()
    {
        try
        {
            // A false result from maintenance fails the splash chain, and the application does not
            // start.
            if (_lifetimeScope?.IsResolvable<IRunMaintenanceJobsService>() != true)
            {
                // A missing maintenance service is treated as a startup failure, not skipped.
                return false;
            }

            var maintenanceService = _lifetimeScope?.Resolve<IRunMaintenanceJobsService>();
            if (maintenanceService == null)
            {
                return false;
            }

            // Left unassigned on purpose. Whichever of the maintenance result, the pack result or
            // the exception path writes last decides the return value.
            bool? isMaintenanceFailed;

                // Recover is async void, so the calls to it are not awaited. The pack can
                // therefore run alongside RunLowLevelMaintenanceAsync and can change
                // isMaintenanceFailed after that method has already set it. Any exception inside
                // Recover is not caught by the surrounding try.
                async void Recover(bool forceRun = false)
                {
                    // The pack only happens when the recovery information service is registered.
                    // Without that service, Recover does nothing, even when forceRun is set.
                    if (_lifetimeScope?.IsResolvable<IProvideDataStoreRecoveryInformationService>() == true)
                    {
                        var recoveryInformationService = _lifetimeScope?.Resolve<IProvideDataStoreRecoveryInformationService>();
                        if (recoveryInformationService?.IsRecoveryRecommended == true || forceRun)
                        {
                            isMaintenanceFailed = !await RunPackDatabase();

                            if (isMaintenanceFailed == true)
                            {
                                _logger?.Error("RunLowLevelMaintenance was executed but 'RunPackDatabase' failed.");
                            }
                            else
                            {
                                // The recommendation is cleared only after a pack that did not
                                // report failure, so a failed pack leaves it in place for the next
                                // start.
                                recoveryInformationService?.CleanRecommendation();
                            }
                        }
                    }
                }

                // A pack runs before maintenance only when the data store recommends recovery. A
                // successful pack clears that recommendation.
                Recover();

                try
                {
                // Runs every low-level maintenance job and returns a dictionary of per-job
                // execution information. Only the values are inspected.
                var jobExecutionInformation = await maintenanceService.RunLowLevelMaintenanceAsync(false, CancellationToken.None);

                // Results are flags, so one job marked Failure or CriticalFailure fails the whole
                // run. Example: results {Success, Failure} give true here, while {Success,
                // Success} give false.
                isMaintenanceFailed =
                    jobExecutionInformation.Values.Any(jei => (jei?.Result?.HasFlag(JobExecutionResult.Failure) == true) ||
                                                              jei?.Result?.HasFlag(JobExecutionResult.CriticalFailure) == true);

                if (isMaintenanceFailed == true)
                {
                    // One indented line per job, with signature, result, version and diagnostic
                    // data. Empty diagnostic data is written as "[Null/Empty]" so that the log
                    // line is never blank.
                    var allInfosAsString = jobExecutionInformation.Values.Select(jei =>
                        $"   Job Signature: {jei?.Id}\tResult: {jei?.Result}\tVersion: {jei?.Version}\tDiagnostic Data: {(string.IsNullOrWhiteSpace(jei?.DiagnosticData) ? "[Null/Empty]" : jei?.DiagnosticData)}");
                    var jobResult = string.Join(Environment.NewLine, allInfosAsString);

                    _logger?.Error(
                        $"RunLowLevelMaintenance was executed but there were jobs with failure or critical failure.{Environment.NewLine}Job Results:{Environment.NewLine}{jobResult}");
                }
                }
                catch (Exception ex)
                {
                    _logger?.Error(ex, "Failure while running low level maintenance jobs.");
                    // A thrown exception counts as a failed maintenance run, whatever the
                    // individual jobs had done before it.
                    isMaintenanceFailed = true;

                    try
                    {
                        // After maintenance throws, a pack is forced even when no recovery is
                        // recommended.
                        Recover(true);
                    }
                    catch (Exception exPackDatabase)
                    {
                        _logger?.Error(exPackDatabase,
                            "Failure while packing database after database low level maintenance.");
                    }
                }

            // null is returned only when neither maintenance nor Recover set the flag before this
            // line. Returning null stops the chain without reporting an error.
            return isMaintenanceFailed == null ? null : !isMaintenanceFailed.Value;
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "Failure while running low level maintenance.");

            return false;
        }
    }

    /// <summary>
    /// Passes branding, system and title to the application information service, configures the
    /// logger, and records the data folder. Any exception shows a startup error box and fails the
    /// step.
    /// </summary>
    private Task<bool?> InitialSetup()
    {
        try
        {
            // NOTE Setting up the application global information has to be done as first step since all other services (e.g. logger service) requires them.
            var setupApplicationSystemInformationService =
                _lifetimeScope?.Resolve<ISetupApplicationSystemInformationService>();
            if (setupApplicationSystemInformationService != null)
            {
                setupApplicationSystemInformationService.Setup(_applicationSystem, _applicationBranding,
                    _applicationTitle);
            }

            // The logger is configured here but not created. Setup creates the "AppStarter"
            // logger, so _logger stays null during this step.
            var configureLoggerService = _lifetimeScope?.Resolve<IConfigureLoggerService>();
            if (configureLoggerService != null)
            {
                configureLoggerService.Configure();
            }
            
            if (!string.IsNullOrWhiteSpace(_commonApplicationFolder))
            {
                var setupApplicationEnvironmentInformationService =
                    _lifetimeScope?.Resolve<ISetupApplicationEnvironmentInformationService>();
                if (setupApplicationEnvironmentInformationService != null)
                {
                    // Only the program data folder is known at this point. Installation folder and
                    // logged-in user are passed as null.
                    setupApplicationEnvironmentInformationService.Setup(programDataFolder: _commonApplicationFolder, installationFolder: null, loggedUser: null);
                }
            }
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "Failure while initially setting up application.");

            _ = ThemedMessageBox.Show(
                StringResources.Application_Dialog_Error,
                $"{StringResources.Application_StartUpError}{Environment.NewLine}{ex.Message}",
                MessageBoxButton.OK,
                MessageBoxImage.Error);

            return Task.FromResult<bool?>(false);
        }

        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Makes sure the two tables that later steps need exist before a tool run uses the database.
    /// It returns false when no data store service can be obtained or when the script fails.
    /// </summary>
    private async Task<bool?> PreInitializeDatabase()
    {
        // The main application skips this step. Tool and recovery runs create only the
        // SystemConfiguration and JobExecutionInformation tables, which are the minimum that later
        // steps need before a full update can run.
        if (_applicationRunMode == ApplicationRunMode.MainApplication)
        {
            return true;
        }

        // Collects the update scripts for both tables, so they can run as one command text.
        var bareMinimumscript = new StringBuilder();
        AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService? databaseStoreService;

        try
        {
            // Both tables belong to the configuration data store, so its connection information
            // supplies the provider.
            var dataStoreSignature = Signatures.DataStoreConfigurations;
            // Update scripts depend on the provider, so a data store with no provider ID stops the
            // step.
            var providerId = _lifetimeScope?.Resolve<IProvideDataStoreConnectionInformationService>()?.Load(dataStoreSignature)?.ProviderId 
                             ?? throw new InvalidOperationException($"No database provider ID for data store \"{dataStoreSignature}\".");

            // Script generators are registered per provider, so the provider ID from the
            // connection information picks the SQL Server or the VistaDb generator.
            var databaseUpdateScriptGenerationService = _lifetimeScope?
                .Resolve<AdoNetCore.Contracts.Services.DatabaseUpdate.IProvideDatabaseUpdateScriptGenerationService>(providerId);
            // Each table script is followed by a newline. A null script from a missing generator
            // adds only an empty line.
            bareMinimumscript.AppendLine(databaseUpdateScriptGenerationService?.GetTableUpdateScript(dataStoreSignature, "SystemConfiguration"));
            bareMinimumscript.AppendLine(databaseUpdateScriptGenerationService?.GetTableUpdateScript(dataStoreSignature, "JobExecutionInformation"));

            var dataStoreFactoryService = _lifetimeScope?.Resolve<IProvideDataStoreFactoryService>();
            // The data store factory returns the database-backed store for the same configuration
            // signature, which is the store that then runs the script.
            databaseStoreService = dataStoreFactoryService?.Get<AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(dataStoreSignature);

            if (databaseStoreService == null)
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "Failure while pre initializing database (part 1).");
            return false;
        }

        try
        {
            // Both table scripts run as one command inside one transaction, so a failure rolls
            // back both of them together.
            databaseStoreService?.StartTransaction(null);
            // The command is created from the combined script and then bound to the open
            // transaction before it runs.
            var dbCommandForBareMinimum = databaseStoreService?.GetDbCommandCreationService().Create(bareMinimumscript.ToString());
            databaseStoreService?.AssignTransactionOrConnection(dbCommandForBareMinimum);
            _ = await databaseStoreService!.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommandForBareMinimum!);

            databaseStoreService?.Commit();
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "Failure while pre initializing database (part 2).");
            // Rolling back in the error path leaves both tables as they were before the step, and
            // the step reports false.
            databaseStoreService?.Rollback();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Creates the logger, resets database-dependent application information, stores job IDs from
    /// runApp, applies the theme, hooks unhandled dispatcher exceptions, and sets the system
    /// language. Any exception shows a startup error box and returns false.
    /// </summary>
    private Task<bool?> Setup()
    {
        try
        {
            var loggerFactoryService = _lifetimeScope?.Resolve<ILogFactoryService>();
            // Up to this point _logger is null, so errors in the earlier steps are not logged.
            _logger = loggerFactoryService?.Create("AppStarter");

            // NOTE Setting up database dependant information can be done not before the database synchronization service has been resolved. Otherwise it would prevent proper database updates.
            var setupApplicationSystemInformationService =
                _lifetimeScope?.Resolve<ISetupApplicationSystemInformationService>();
            if (setupApplicationSystemInformationService != null)
            {
                // NOTE This resets tracking system and functional branding properties to the default values
                setupApplicationSystemInformationService.SetupDbDependant();
            }

            // Only runApp can carry JobIds. In every other run mode _runApplicationOptions is
            // null, and this block is skipped.
            if (!string.IsNullOrWhiteSpace(_runApplicationOptions?.JobIds))
            {
                var settingsStorage = _lifetimeScope?.Resolve<IProvideSettingsStorage>();

                // JobIds is a comma-separated list. Entries that are not valid GUIDs are dropped
                // silently, and a flag is stored for each valid one under the interim storage key
                // prefix. Example: "a, x, <guid>" keeps only the GUID.
                var guids = _runApplicationOptions.JobIds
                    .Split(',')
                    .Select(v => v.Trim())
                    .Where(v => Guid.TryParse(v, out var g))
                    .Select(v => new Guid(v))
                    .ToList();

                foreach (var guid in guids)
                {
                    // The key is the interim prefix followed by the GUID in its default lowercase,
                    // hyphenated form. A GUID listed twice is simply stored twice under the same
                    // key.
                    settingsStorage?.TryStore($"{JobManagementConstants.InterimStorageKeyPrefix}{guid}", true);
                }
            }

            var registerApplicationThemeService =
                _lifetimeScope?.Resolve<IRegisterApplicationThemeService<ApplicationBranding>>();

            // Both themes are registered under their branding, and the branding passed to Apply
            // selects one of them. Bootstrap fixes the branding to QuareVel, so the QuareVel2024
            // theme is applied.
            registerApplicationThemeService?.Register("ZalrorioColorful",
                "DevExpress.Xpf.Themes.ZalrorioColorful.v24.2",
                IconPackSignatures.ZalrorioIconPack, ApplicationBranding.Zalrorio);

            registerApplicationThemeService?.Register("QuareVel2024",
                "DevExpress.Xpf.Themes.QuareVel2024.v24.2",
                IconPackSignatures.QuareVelIconPack, ApplicationBranding.QuareVel);

            var applyApplicationTheme =
                _lifetimeScope?.Resolve<IApplyApplicationTheme<ApplicationBranding>>();
            applyApplicationTheme?.Apply(_applicationBranding);

            // NOTE Establish unhandled exception handling before resolving any possibly exception throwing type because all of them are required until application shut down.
            _app.DispatcherUnhandledException += (_, args) =>
            {
                _logger.Error(args.Exception, "Unhandled Exception");

                var provideUnhandledExceptionHelperService =
                    _lifetimeScope?.Resolve<IProvideUnhandledExceptionHelperService>();
                // When no helper service can be resolved, the exception stays unhandled and
                // follows the normal WPF dispatcher behaviour.
                args.Handled = provideUnhandledExceptionHelperService?.HandleUnhandledException(args.Exception) ??
                    false;
            };

            // The system language comes from the common system configuration. An empty or null
            // value keeps the culture the process started with.
            var commonSystemConfiguration = _lifetimeScope?.Resolve<ILoadConfigurationService<CommonSystemConfiguration>>().Load();
            var systemLanguage = commonSystemConfiguration?.SystemLanguage;
            // The culture is applied only to the current thread. An invalid language code throws
            // CultureNotFoundException, which this step catches as a setup failure.
            if (!string.IsNullOrEmpty(systemLanguage))
            {
                var cultureInfo = new CultureInfo(systemLanguage);
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "Failure while setting up application.");

            _ = ThemedMessageBox.Show(
                StringResources.Application_Dialog_Error,
                $"{StringResources.Application_StartUpError}{Environment.NewLine}{ex.Message}",
                MessageBoxButton.OK,
                MessageBoxImage.Error);

            return Task.FromResult<bool?>(false);
        }

        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Tool action of dbUpdate, also called from RunApplicationInitialization. It optionally asks
    /// for database credentials and then runs the data store maintenance jobs, giving true only
    /// when no job reports failure.
    /// </summary>
    private async Task<bool?> RunDatabaseUpdate()
    {
        var dbUpdateOptions = _dbUpdateOptions;

        try
        {
            // A cancelled or failed login stops the update before any job runs.
            if (dbUpdateOptions?.ShowDbLoginWindow == true)
            {
                var isLoginSuccessful = TryAskDatabaseLogin();
                if (!isLoginSuccessful)
                {
                    return false;
                }
            }

            // Same resolution guard as in RunLowLevelMaintenance. Without the service, the update
            // counts as failed.
            if (_lifetimeScope?.IsResolvable<IRunMaintenanceJobsService>() != true)
            {
                return false;
            }

            var maintenanceService = _lifetimeScope?.Resolve<IRunMaintenanceJobsService>();

            if (maintenanceService == null)
            {
                return false;
            }

            bool hasFailure;
            try
            {
                // Only jobs under the data store maintenance signature run. A job whose result has
                // the Failed or CriticalFailed flag marks the whole update as failed.
                var jobExecutionInformation = await maintenanceService.RunMaintenanceAsync(true, Signatures.DataStoreMaintenanceJob, CancellationToken.None);
                hasFailure = jobExecutionInformation.Values.Any(jei => (jei?.Result?.HasFlag(JobExecutionResult.Failure) == true) ||
                                                                       jei?.Result?.HasFlag(JobExecutionResult.CriticalFailure) == true);
            }
            catch (Exception ex)
            {
                // An exception during the job run is treated like a failed job, so the result is
                // false and not an error escaping the step.
                _logger?.Error(ex, "Failure while running database update job.");
                hasFailure = true;
            }

            return !hasFailure;
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "Failure while running database update.");
            return false;
        }
    }

    /// <summary>
    /// Tool action of dbPack, also used by Recover in RunLowLevelMaintenance. It gives false only
    /// when resolving or packing throws.
    /// </summary>
    private Task<bool?> RunPackDatabase()
    {
        try
        {
            var provideStandaloneApplicationDataStorePackService =
                _lifetimeScope?.Resolve<IProvideStandaloneApplicationDataStorePackService>();
            // TryPack does not report its result here, so the step counts as successful unless an
            // exception is thrown.
            provideStandaloneApplicationDataStorePackService?.TryPack();
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "Failure while packing data stores.");
            return Task.FromResult<bool?>(false);
        }


        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Last step of the recovery chain. It shows the recovery console without blocking and returns
    /// true, which ends the chain.
    /// </summary>
    private Task<bool?> RunRecoveryConsole()
    {
        try
        {
            var recoveryConsoleWindow = _lifetimeScope?.Resolve<RecoveryConsoleWindow>();
            var applicationSystemInformationService = _lifetimeScope?.Resolve<IApplicationSystemInformationService>();
            var applicationInformation = applicationSystemInformationService?.Get();
            // The window title comes from the application information. Without that information,
            // or without the window, the step fails instead of showing an untitled console.
            if (recoveryConsoleWindow == null || applicationInformation == null)
            {
                return Task.FromResult<bool?>(false);
            }

            recoveryConsoleWindow.Title = applicationInformation.ApplicationTitle;
            recoveryConsoleWindow.Show();
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "An unexpected error occurred and the application stopped working.");
            _ = ThemedMessageBox.Show(
                StringResources.Application_Dialog_Error,
                StringResources.Application_UnexpectedError,
                MessageBoxButton.OK);

            return Task.FromResult<bool?>(false);
        }

        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Shows the database login dialog modally and returns true only when the dialog result is
    /// true. A dialog closed without a result counts as false.
    /// </summary>
    private bool TryAskDatabaseLogin()
    {
        var exceptionOccurred = false;
        // Without the explicit shutdown mode, closing the login dialog could count as closing the
        // main window and end the application. After an exception the mode stays at explicit
        // shutdown.
        var originalShutdownMode = _app.ShutdownMode;

        try
        {
            _app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            var dbLoginWindow = _lifetimeScope?.Resolve<DbLoginWindow>();
            // ShowDialog returns a nullable bool. A null from the dialog, or an unresolved window,
            // becomes false.
            return dbLoginWindow?.ShowDialog() ?? false;
        }
        catch (Exception ex)
        {
            exceptionOccurred = true;

            _logger?.Error(ex, "An unexpected error occurred and the application stopped working.");
            _ = ThemedMessageBox.Show(
                StringResources.Application_Dialog_Error,
                StringResources.Application_UnexpectedError,
                MessageBoxButton.OK);

            return false;
        }
        finally
        {
            if (!exceptionOccurred)
            {
                _app.ShutdownMode = originalShutdownMode;
            }
        }
    }

    /// <summary>
    /// Tool action of init. It builds the initialization configuration from the options, then
    /// either initializes, asks before reinitializing, or runs a database update, depending on the
    /// current tracking system state. The return value reports failure only as described below.
    /// </summary>
    private async Task<bool?> RunApplicationInitialization()
    {
        var applicationInitializationOptions = _applicationInitializationOptions;
        try
        {
            if (applicationInitializationOptions?.ShowDbLoginWindow == true)
            {
                var isLoginSuccessful = TryAskDatabaseLogin();

                if (!isLoginSuccessful)
                {
                    return false;
                }
            }

            // Force maps directly onto ForceInitialization. Without options it stays false.
            var applicationInitializationConfiguration = new ApplicationInitializationConfiguration
            {
                ForceInitialization = applicationInitializationOptions?.Force ?? false
            };

            // A blank language code leaves the configuration's own default untouched instead of
            // writing an empty value.
            if (!string.IsNullOrWhiteSpace(applicationInitializationOptions?.SystemLanguageCode))
            {
                applicationInitializationConfiguration.SystemLanguageCode =
                    applicationInitializationOptions.SystemLanguageCode;
            }

            // The same GUID-then-name-then-default lookup as in RegisterDependencies. Example:
            // "--DataLinking Oz" gives the TrackingSystemOz signature, and "--DataLinking Foo"
            // gives FactoryDefaultSettings.
            if (!string.IsNullOrWhiteSpace(applicationInitializationOptions?.DataLinkingId) &&
                Guid.TryParse(applicationInitializationOptions.DataLinkingId, out var dataLinkingId))
            {
                applicationInitializationConfiguration.TrackingSystemId = dataLinkingId;
            }
            else if (!string.IsNullOrWhiteSpace(applicationInitializationOptions?.DataLinkingId) &&
                     _dataLinkingNameDictionary.TryGetValue(applicationInitializationOptions.DataLinkingId, out var foundDataLinking))
            {
                applicationInitializationConfiguration.TrackingSystemId = foundDataLinking;
            }
            else
            {
                applicationInitializationConfiguration.TrackingSystemId = Signatures.FactoryDefaultSettings;
            }

            // When the service is not registered, the try block below does nothing and the method
            // reports success.
            IInitializeApplicationService? initializeApplicationService = null;
            if (_lifetimeScope?.IsResolvable<IInitializeApplicationService>() == true)
            {
                initializeApplicationService = _lifetimeScope?.Resolve<IInitializeApplicationService>();
            }

            var isInitializationFailure = false;

            try
            {
                if (initializeApplicationService != null)
                {
                    // The state is computed from the requested configuration, so the same database
                    // can count as changed for one DataLinking value and unchanged for another.
                    var currentTrackingSystemState =
                        initializeApplicationService.GetCurrentTrackingSystemState(
                            applicationInitializationConfiguration);
                    // A forced reinitialization always asks the user for confirmation. In silent
                    // mode the result counts as a failure even when the user chooses Yes.
                    if (currentTrackingSystemState == CurrentTrackingSystemState.TrackingSystemChanged &&
                        applicationInitializationConfiguration.ForceInitialization)
                    {
                        if (_applicationInitializationOptions!.Silent)
                        {
                            // This leads to ExitCode > 0 which should stop CI/CD processes.
                            isInitializationFailure = true;
                        }

                        var decision = ThemedMessageBox.Show(
                            StringResources
                                .AppBootstrap_CurrentTrackingSystem_Reinitialization_Continue_MessageBox_Title,
                            StringResources
                                .AppBootstrap_CurrentTrackingSystem_Reinitialization_Continue_MessageBox_Message,
                            MessageBoxButton.YesNo);

                        // Choosing No skips the initialization. In a non-silent run this still
                        // returns true.
                        if (decision == MessageBoxResult.Yes)
                        {
                            await initializeApplicationService.InitializeAsync(applicationInitializationConfiguration, CancellationToken.None);
                        }
                    }
                    else if (currentTrackingSystemState == CurrentTrackingSystemState.TrackingSystemEmpty ||
                             applicationInitializationConfiguration.ForceInitialization)
                    {
                        await initializeApplicationService.InitializeAsync(applicationInitializationConfiguration, CancellationToken.None);
                    }
                    else if (applicationInitializationOptions?.RunDbUpdateToo == true)
                    {
                        _dbUpdateOptions = new DbUpdateOptions
                        {
                            ShowDbLoginWindow = applicationInitializationOptions.ShowDbLoginWindow,
                            Silent = applicationInitializationOptions.Silent
                        };
                        // The update result is ignored here, so a failed update still reports the
                        // initialization as successful.
                        _ = await RunDatabaseUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(ex, "Failure while initialzating application.");
                isInitializationFailure = true;
            }

            return !isInitializationFailure;
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "Failure while initializing application.");

            return false;
        }
    }

    /// <summary>
    /// Enforces the licence term in the main chain. An expired version fails the step, while
    /// non-release builds and versions close to expiry only show warnings and continue.
    /// </summary>
    private Task<bool?> CheckEvaluation()
    {
        var applicationSystemInformationService = _lifetimeScope?.Resolve<IApplicationSystemInformationService>();
        var applicationInformation = applicationSystemInformationService?.Get();
        var provideDateTimeInformation = _lifetimeScope?.Resolve<IProvideDateTimeInformation>();
        // When the information cannot be resolved, the licence check is skipped rather than
        // blocking startup.
        if (applicationInformation == null || provideDateTimeInformation == null)
        {
            return Task.FromResult<bool?>(true);
        }

        // The licence term is compared by calendar date. Example: with ExpirationDate = 10 May,
        // startup is refused from 11 May onward.
        if (applicationInformation.ExpirationDate != null &&
            provideDateTimeInformation.EndOfToday.Date > applicationInformation.ExpirationDate.Value.Date)
        {
            _ = ThemedMessageBox.Show(
                applicationInformation.ApplicationTitle,
                "This version has expired!",
                MessageBoxButton.OK,
                MessageBoxImage.Warning);

            return Task.FromResult<bool?>(false);
        }

        // This warning does not stop startup. A non-release build near its expiry date can show
        // this box and the expiry box one after the other.
        if (applicationInformation.SoftwareRelease != SoftwareRelease.Release)
        {
            _ = ThemedMessageBox.Show(
                applicationInformation.ApplicationTitle,
                "This version is evaluation only!",
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
        }


        // The warning starts ten days before expiry. Example: ExpirationDate = 20 May gives a
        // warning from 10 May onward.
        var timeSpanEvaluationCheckOffset = new TimeSpan(10, 0, 0, 0); // 10 days before expiration date.
        var evaluationCheckOffset = applicationInformation.ExpirationDate?.Date.Subtract(
            timeSpanEvaluationCheckOffset).Date;
        // The expiry warning shows on every day from the offset date up to and including the
        // expiration date itself. After that, the expiry check above refuses to start.
        if (evaluationCheckOffset != null &&
            provideDateTimeInformation.EndOfToday.Date >= evaluationCheckOffset)
        {
            _ = ThemedMessageBox.Show(
                applicationInformation.ApplicationTitle,
                $"This version expires on {applicationInformation.ExpirationDate!.Value.Date:d}!",
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
        }


        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Shows a warning when diag was used and always returns true. A missing application
    /// information object skips the warning but still continues.
    /// </summary>
    private Task<bool?> CheckDiagnosticMode()
    {
        if (_runDiagnosticApplicationOptions != null)
        {
            var applicationSystemInformationService = _lifetimeScope?.Resolve<IApplicationSystemInformationService>();
            var applicationInformation = applicationSystemInformationService?.Get();

            if (applicationInformation == null)
            {
                return Task.FromResult<bool?>(true);
            }

            _ = ThemedMessageBox.Show(
                applicationInformation.ApplicationTitle,
                "The application is running in diagnostic mode. Please note that this might cause performance issues.",
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
        }

        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Turns the diag LogLevel text into a LoggingLevel. Null, blank or unknown text keeps Info.
    /// Example: "Trace" gives Info, and "OFF" gives Off.
    /// </summary>
    private LoggingLevel GetLoggingLevel(string? logLevel)
    {
        // NOTE: Default log level is LoggingLevel.Info

        var loggingLevel = LoggingLevel.Info;

        if (!string.IsNullOrWhiteSpace(logLevel))
        {
            // Both "Debug" and "Verbose" map to Debug. The comparison ignores case, so "warning"
            // maps to Warning.
            if (string.Compare("Debug", logLevel, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Verbose", logLevel, StringComparison.OrdinalIgnoreCase) == 0)
            {
                loggingLevel = LoggingLevel.Debug;
            }
            else if (string.Compare(nameof(LoggingLevel.Warning), logLevel, StringComparison.OrdinalIgnoreCase) == 0)
            {
                loggingLevel = LoggingLevel.Warning;
            }
            else if (string.Compare(nameof(LoggingLevel.Error), logLevel, StringComparison.OrdinalIgnoreCase) == 0)
            {
                loggingLevel = LoggingLevel.Error;
            }
            else if (string.Compare(nameof(LoggingLevel.Info), logLevel, StringComparison.OrdinalIgnoreCase) == 0)
            {
                loggingLevel = LoggingLevel.Info;
            }
            else if (string.Compare(nameof(LoggingLevel.Off), logLevel, StringComparison.OrdinalIgnoreCase) == 0)
            {
                loggingLevel = LoggingLevel.Off;
            }
        }

        return loggingLevel;
    }

    /// <summary>
    /// Stores the application information for StartMainWindow and checks that the application
    /// databases are synchronized. It gives false with an error box when they are not.
    /// </summary>
    private async Task<bool?> CheckDatabaseSynchronization()
    {
        try
        {
            var applicationSystemInformationService = _lifetimeScope?.Resolve<IApplicationSystemInformationService>();
            _applicationInformation = applicationSystemInformationService?.Get();
            var verifyApplicationDatabaseSynchronizationService =
                _lifetimeScope?.Resolve<IVerifyApplicationDatabaseSynchronizationService>();
            if (_applicationInformation == null || verifyApplicationDatabaseSynchronizationService == null)
            {
                // A missing service or missing information fails the step without showing a
                // message box.
                return false;
            }

            var successful = await verifyApplicationDatabaseSynchronizationService
                .VerifyApplicationDatabasesSynchronizationAsync(CancellationToken.None);

            if (!successful)
            {
                // The user sees the synchronization message before the splash runner reports the
                // failed start with its own message.
                ThemedMessageBox.Show(_applicationInformation?.ApplicationTitle,
                    StringResources.Application_Invalid_Database_Synchronization, MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return false;
            }
        }
        catch (Exception ex)
        {
            // _logger is used without a null check here, which assumes Setup has already run in
            // this chain.
            _logger.Error(ex, "Unhandled database synchronization failure");
            _ = ThemedMessageBox.Show(StringResources.ApplicationFailure_DialogTitle,
                string.Format(StringResources.ApplicationFailure_GeneralError, Environment.NewLine),
                MessageBoxButton.OK);

            return false;
        }

        return true;
    }

    private Task<bool?> CheckInstallationInformation()
    {
        return Task.FromResult<bool?>(true);
    }

    private Task<bool?> UpdateInstallationInformation()
    {
        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Logs the application environment, then resolves, titles and shows the main window as the
    /// last step of the main chain.
    /// </summary>
    private Task<bool?> StartMainWindow()
    {
        var logApplicationEnvironmentService =
            _lifetimeScope?.Resolve<ILogApplicationEnvironmentService>();
        // This call sits outside the try, so an exception from it reaches the splash runner
        // instead of the error box below.
        logApplicationEnvironmentService?.LogApplicationEnvironment();

        try
        {
            var mainWindow = _lifetimeScope?.Resolve<MainWindow>();
            if (mainWindow == null)
            {
                return Task.FromResult<bool?>(false);
            }

            // _applicationInformation is set only by CheckDatabaseSynchronization, so this step
            // depends on that one having run earlier in the chain.
            mainWindow.Title = _applicationInformation.ApplicationTitle;
            mainWindow.Show();
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, "An unexpected error occurred and the application stopped working.");

            _ = ThemedMessageBox.Show(
                StringResources.Application_Dialog_Error,
                StringResources.Application_UnexpectedError,
                MessageBoxButton.OK);

            return Task.FromResult<bool?>(false);
        }

        return Task.FromResult<bool?>(true);
    }

    /// <summary>
    /// Maps the startup arguments to a parsing result and the options object that the chosen run
    /// mode needs. Bootstrap then copies that object into the matching field.
    /// </summary>
    private (ApplicationParsingResult runMode, object? additionalInformation) ParseApplicationStartup()
    {
        if (_startupEventArgs?.Args?.Any() == true)
        {
            // Automatic help, version output and the help writer are all turned off, so the parser
            // itself never prints or ends the process.
            var parser = new Parser(config =>
            {
                config.AutoHelp = false;
                config.AutoVersion = false;
                config.HelpWriter = null;
            });
            // Each verb maps to a run mode plus the options object the chosen run needs. The
            // silent dbPack and dbUpdate paths deliberately carry null because nothing downstream
            // reads their options. Note that a silent dbUpdate therefore leaves _dbUpdateOptions
            // null, so no login window is ever offered in that mode.
            return parser.ParseArguments<DbPackOptions, DbUpdateOptions, DbRecoveryConsoleOptions, RunApplicationOptions, RunDiagnosticApplicationOptions, InitializeApplicationOptions>(
                    _startupEventArgs.Args)
                .MapResult<DbPackOptions, DbUpdateOptions, DbRecoveryConsoleOptions, RunApplicationOptions, RunDiagnosticApplicationOptions, InitializeApplicationOptions, (ApplicationParsingResult, object?)>(
                    (DbPackOptions dbPack) =>
                    {
                        // The cast gives the conditional a common tuple type. The dbPack case
                        // never carries options, because RunPackDatabase takes none.
                        var dbPackCase = dbPack?.Silent == true
                            ? (ApplicationParsingResult.RunPackDatabaseSilent,
                                (InitializeApplicationOptions?)null)
                            : (ApplicationParsingResult.RunPackDatabase, null);

                        return (dbPackCase.Item1, dbPackCase.Item2);
                    },
                    (DbUpdateOptions dbUpdate) =>
                    {
                        // A non-silent dbUpdate keeps its options so that RunDatabaseUpdate can
                        // read the dblogin flag.
                        var dbUpdateCase = dbUpdate?.Silent == true
                            ? (ApplicationParsingResult.RunDatabaseUpdateSilent, null)
                            : (ApplicationParsingResult.RunDatabaseUpdate, dbUpdate);

                        return (dbUpdateCase.Item1, dbUpdateCase.Item2);
                    },
                    (DbRecoveryConsoleOptions _) =>
                        (ApplicationParsingResult.RunRecoveryConsole, null),
                    (RunApplicationOptions rao) =>
                        (ApplicationParsingResult.RunApplication, rao),
                    (RunDiagnosticApplicationOptions rdo) =>
                        (ApplicationParsingResult.RunApplicationDiagnosticMode, rdo),
                    (InitializeApplicationOptions iao) =>
                    {
                        // A silent run cannot show an interactive database login window, so the
                        // combination of Silent with dblogin is rejected as InitializeInvalid.
                        // Bootstrap then exits with code 1 before any step runs.
                        var initializeCase = iao is { Silent: true, ShowDbLoginWindow: true }
                            ? (ApplicationParsingResult.InitializeInvalid, iao)
                            : iao?.Silent == true
                                ? (ApplicationParsingResult.InitializeSilent, iao)
                                : (ApplicationParsingResult.Initialize, iao);

                        return (initializeCase.Item1, initializeCase.Item2);
                    },
                    err =>
                    {
                        // The message joins the raw arguments with spaces and the parser errors
                        // with commas. Null arguments or errors are replaced by empty arrays.
                        var fullErrorDescription =
                            $"Failure while parsing command line argument of application \"({string.Join(' ', _startupEventArgs?.Args ?? Array.Empty<string>())})\". => {string.Join(',', err ?? Array.Empty<Error>())}";

                        ThemedMessageBox.Show(StringResources.Application_Dialog_Error, fullErrorDescription,
                            MessageBoxButton.OK);
                        // Help and version output are turned off in the parser config, so every
                        // parse failure, including an unknown verb, reaches this branch. It shows
                        // the full argument line together with the parser errors.
                        return (ApplicationParsingResult.ShowErrorAndStopRunning, null);
                    });
        }

        // When no arguments are given, the normal main application starts. The runApp verb is also
        // marked as the default verb, so options passed without a verb are parsed as
        // RunApplicationOptions.
        return (ApplicationParsingResult.RunApplication, null);
    }

    /// <summary>
    /// Picks the splash screen look from the application system. Only AlgoLink gets the Zalrorio
    /// splash, and every other system gets the QuareVel one.
    /// </summary>
    private ApplicationSystemSplashScreen MapApplicationSystemSplashScreen(ApplicationSystem applicationSystem)
    {
        return applicationSystem switch
        {
            ApplicationSystem.AlgoLink => ApplicationSystemSplashScreen.Zalrorio,
            ApplicationSystem.QLink => ApplicationSystemSplashScreen.QuareVel,
            _ => ApplicationSystemSplashScreen.QuareVel
        };
    }

    /// <summary>
    /// Silent runs end the process with exit code 0 or 1 and show no window, so scripts can check
    /// the result. Interactive runs keep a tool window open that reports success or failure. In
    /// both cases a null step result stops the chain without counting as a failure.
    /// </summary>
    private async Task RunWithoutSplashscreen(Func<Task<bool?>> parsingAction, bool runSilent)
    {
        // The same five leading steps as both splash chains, with the tool action in place of the
        // maintenance, check and window steps.
        Func<Task<bool?>>[] actions = new Func<Task<bool?>>[]
        {
            this.Start,
            this.RegisterDependencies,
            this.InitialSetup,
            this.PreInitializeDatabase,
            this.Setup,
            parsingAction
        };

        if (runSilent)
        {
            foreach (var action in actions)
            {
                var actionResult = await action();

                // Example: when Start finds another instance, its null result breaks the loop
                // before RegisterDependencies, and the silent run ends with Shutdown(0).
                if (actionResult is null)
                {
                    break;
                }

                // After Shutdown(1) the loop breaks, and Shutdown(0) below still runs. The exit
                // code that the first Shutdown call sets is the one that takes effect, so a failed
                // silent run still exits with 1.
                if (false == actionResult)
                {
                    _app.Shutdown(1);
                    break;
                }
            }

            _app.Shutdown(0);
        }
        else
        {
            try
            {
                // This path runs before Setup has registered themes through the theme service, so
                // the tool window registers the QuareVel2024 theme directly.
                var qlinkTheme = new Theme("QuareVel2024") { AssemblyName = "DevExpress.Xpf.Themes.QuareVel2024.v24.2" };
                DevExpress.Xpf.Core.Theme.RegisterTheme(qlinkTheme);
                ApplicationThemeHelper.ApplicationThemeName = "QuareVel2024";

                // The tool window is shown before Start runs, so it is already on screen while the
                // steps run.
                var window = new RunToolWindow();
                var viewModel = new RunToolViewModel()
                {
                    Text = string.Format(StringResources.AppBootstrap_RunWithoutSplashscreen_RunTool_Running, this._toolNameMapping[parsingAction.Method.Name], Environment.NewLine),
                };
                window.DataContext = viewModel;
                window.Show();

                // Stays true when the loop ends normally or is stopped by a null result, so a
                // quiet stop is shown as finished.
                bool finishedSuccessfully = true;

                foreach (var action in actions)
                {
                    var actionResult = await action();

                    if (actionResult is null)
                    {
                        break;
                    }

                    if (false == actionResult)
                    {
                        finishedSuccessfully = false;
                        break;
                    }
                }

                // The window is not closed here. It stays open with the final text until the user
                // closes it.
                viewModel.Text = finishedSuccessfully ? StringResources.AppBootstrap_RunWithoutSplashscreen_RunTool_Finished : StringResources.AppBootstrap_RunWithoutSplashscreen_RunTool_Failed;
                viewModel.IsFinished = true;
                // Focus moves to the window's button once the run is over, so the user can dismiss
                // it straight away.
                viewModel.FocusRequester.RequestFocus(RunToolFocusRequest.FocusToken.Button);
            }
            catch (Exception exception)
            {
                // _logger is assigned only in Setup, so an exception thrown by an earlier step
                // reaches this line while _logger is still null and is then not logged.
                _logger?.Error(exception, "An unexpected error occurred and the application stopped working.");
                _ = ThemedMessageBox.Show(
                    StringResources.Application_Dialog_Error,
                    StringResources.Application_UnexpectedError,
                    MessageBoxButton.OK);

                _app.Shutdown(1);
            }

        }
    }

    /// <summary>
    /// Runs a step chain behind the splash screen for the current application system. A failed run
    /// shows a warning and ends with exit code 1.
    /// </summary>
    private async Task RunWithSplashscreen(IEnumerable<ISplashScreenExecutionStepService> splashscreenExecutionStepServices)
    {
        // The splash service runs every step in order and returns a nullable result, which this
        // method checks after the splash closes.
        var splashScreenManagerService = new SplashScreenManagerService();
        var splashScreenIndicatedSuccess =
            await splashScreenManagerService.ShowSplashScreen(
                splashscreenExecutionStepServices,
                MapApplicationSystemSplashScreen(_applicationSystem));

        // A null result means a step such as Start asked to stop quietly, for example when another
        // instance is already running. That case shuts down with exit code 0 and shows no message.
        if (splashScreenIndicatedSuccess == null)
        {
            this._app.Shutdown(0);
        }

        if (false == splashScreenIndicatedSuccess)
        {
            // The message is built from the application title and a newline inserted into the
            // resource text.
            var messageBoxText = string.Format(StringResources.AppBootstrap_RunWithSplashscreen_RunUnsuccessful_MessageBox_Text, this._applicationTitle, Environment.NewLine);
            ThemedMessageBox.Show(this._applicationTitle, messageBoxText, MessageBoxButton.OK, MessageBoxImage.Warning);
            this._app.Shutdown(1);
        }
    }

    public async Task Bootstrap()
    {
        // NOTE: These values are fixed because the applications QLINK for QLink
        //       which are not hosted by the Update Service are not launched via CommandLine
        //       arguments.
        _applicationBranding = ApplicationBranding.QuareVel;
        _applicationSystem = ApplicationSystem.QLink;
        _applicationTitle = "QLINK";

        // NOTE: CommandLine Parsing must be moved out of Start method because
        // after short RunWithSplashscreen method with InitializeApplicationOptions
        // Start method gets executed twice and causes errors (Check Windows Toast
        // notification).
        var(runMode, additionalInformation) = ParseApplicationStartup();

        // Each case sets the run mode and the matching options field before starting a runner,
        // because the steps read these fields as they run.
        switch (runMode)
        {
            // Both error results shut down with exit code 1 before any step runs. The parser
            // branch has already shown its message.
            case ApplicationParsingResult.InitializeInvalid:
                _app.Shutdown(1);
                break;
            case ApplicationParsingResult.ShowErrorAndStopRunning:
                _app.Shutdown(1);
                break;

            // Interactive and silent init differ only in the runner mode. Both keep the options
            // for the DataLinking, login and force handling.
            case ApplicationParsingResult.Initialize:
                _applicationRunMode = ApplicationRunMode.Initialize;
                _applicationInitializationOptions = additionalInformation as InitializeApplicationOptions;
                await RunWithoutSplashscreen(RunApplicationInitialization, runSilent: false);
                break;
            case ApplicationParsingResult.InitializeSilent:
                _applicationRunMode = ApplicationRunMode.Initialize;
                _applicationInitializationOptions = additionalInformation as InitializeApplicationOptions;
                await RunWithoutSplashscreen(RunApplicationInitialization, runSilent: true);
                break;

            // A silent dbUpdate gets null from the parser, so the cast leaves _dbUpdateOptions
            // null as well.
            case ApplicationParsingResult.RunDatabaseUpdate:
                _applicationRunMode = ApplicationRunMode.DatabaseUpdate;
                _dbUpdateOptions = additionalInformation as DbUpdateOptions;
                await RunWithoutSplashscreen(this.RunDatabaseUpdate, false);
                break;
            case ApplicationParsingResult.RunDatabaseUpdateSilent:
                _applicationRunMode = ApplicationRunMode.DatabaseUpdate;
                _dbUpdateOptions = additionalInformation as DbUpdateOptions;
                await RunWithoutSplashscreen(this.RunDatabaseUpdate, true);
                break;

            // dbPack needs no options, so only the run mode is set.
            case ApplicationParsingResult.RunPackDatabase:
                _applicationRunMode = ApplicationRunMode.PackDatabase;
                await RunWithoutSplashscreen(this.RunPackDatabase, false);
                break;
            case ApplicationParsingResult.RunPackDatabaseSilent:
                _applicationRunMode = ApplicationRunMode.PackDatabase;
                await RunWithoutSplashscreen(this.RunPackDatabase, true);
                break;

            // Recovery keeps the audit trail enabled and runs its own shorter splash chain.
            case ApplicationParsingResult.RunRecoveryConsole:
                _applicationRunMode = ApplicationRunMode.Recovery;
                await RunWithSplashscreen(_recoverySplashScreenExecutionStepServices);
                break;

            // A runApp verb or an empty argument list both arrive here. Only an explicit runApp
            // can carry JobIds.
            case ApplicationParsingResult.RunApplication:
                _applicationRunMode = ApplicationRunMode.MainApplication;
                _runApplicationOptions = additionalInformation as RunApplicationOptions;
                await RunWithSplashscreen(_applicationSplashScreenExecutionStepServices);
                break;

            case ApplicationParsingResult.RunApplicationDiagnosticMode:
                _applicationRunMode = ApplicationRunMode.MainApplication;
                // Diagnostic mode runs the full main application chain. Setting
                // _runDiagnosticApplicationOptions switches the log file name and logger level and
                // forces the device and docking-station synchronization settings.
                _runDiagnosticApplicationOptions = additionalInformation as RunDiagnosticApplicationOptions;
                await RunWithSplashscreen(_applicationSplashScreenExecutionStepServices);
                break;

            default:
                _applicationRunMode = ApplicationRunMode.MainApplication;
                await RunWithSplashscreen(_applicationSplashScreenExecutionStepServices);
                break;
        }
    }

    public void Exit()
    {
        // The lifetime scope is disposed before the container that created it.
        _lifetimeScope?.Dispose();
        _typeManagementService?.Dispose();
    }

    /// <summary>
    /// Options of init. Only Silent and Force have short forms, and the remaining options are long
    /// names only.
    /// </summary>
    [Verb(GetInitializationCommandVerb)]
    private class InitializeApplicationOptions
    {
        [Option(RunExplicitDatabaseLoginLongOption, Required = false)]
        public bool ShowDbLoginWindow { get; set; }

        /// <summary>
        /// Either a GUID or one of the short names in _dataLinkingNameDictionary. Anything else
        /// falls back to the factory default.
        /// </summary>
        [Option(DataLinkingLongOption, Required = false)]
        public string? DataLinkingId { get; set; }

        /// <summary>
        /// Passed to the initialization configuration only when it is not blank.
        /// </summary>
        [Option(SystemLanguageCodeLongOption, Required = false)]
        public string? SystemLanguageCode { get; set; }

        [Option(SilentDatabaseShortOption, SilentDatabaseLongOption, Required = false)]
        public bool Silent { get; set; }

        [Option(ForceShortOption, ForceLongOption, Required = false)]
        public bool Force { get; set; }

        /// <summary>
        /// This defaults to true, so init updates an already initialized database unless the option
        /// is passed as false.
        /// </summary>
        [Option(RunDbUpdateTooLongOption, Required = false)]
        public bool RunDbUpdateToo { get; set; } = true;
    }

    /// <summary>
    /// Options of dbUpdate. Silent selects the parsing result, and the login flag is read only in
    /// the non-silent run.
    /// </summary>
    [Verb(GetDatabaseUpdateCommandVerb)]
    private class DbUpdateOptions
    {
        [Option(RunExplicitDatabaseLoginLongOption, Required = false)]
        public bool ShowDbLoginWindow { get; set; }

        [Option(SilentDatabaseShortOption, SilentDatabaseLongOption, Required = false)]
        public bool Silent { get; set; }
    }

    /// <summary>
    /// Options of dbPack. Only Silent is read, and it selects between the two pack results.
    /// </summary>
    [Verb(GetDatabasePackCommandVerb)]
    private class DbPackOptions
    {
        [Option(SilentDatabaseShortOption, SilentDatabaseLongOption, Required = false)]
        public bool Silent { get; set; }
    }

    /// <summary>
    /// recover has no options. The verb alone selects the recovery chain.
    /// </summary>
    [Verb(GetRecoveryConsoleCommandVerb)]
    private class DbRecoveryConsoleOptions
    {
    }

    /// <summary>
    /// runApp is the default verb, which is how the JobIds option can be used without naming a
    /// verb.
    /// </summary>
    [Verb(RunApplicationCommandVerb, true)]
    private class RunApplicationOptions
    {
        [Option(RunJobIdsJobIdsOption, Required = false)]
        public string? JobIds { get; set; }
    }

    /// <summary>
    /// Options of diag. A non-null instance of this class is what marks a diagnostic run throughout
    /// this class.
    /// </summary>
    [Verb(RunDiagnosticApplicationCommandVerb)]
    private class RunDiagnosticApplicationOptions
    {
        /// <summary>
        /// Free text that GetLoggingLevel matches ignoring case, with Info as the fallback.
        /// </summary>
        [Option(DiagnosticLogLevelShortOption, DiagnosticLogLevel, Required = false)]
        public string? LogLevel { get; set; }

        [Option(DiagnosticDumpFlashDataShortOption, DiagnosticDumpFlashDataOption, Required = false)]
        public bool DumpFlashData { get; set; }

        [Option(DiagnosticDockingStationUpdateShortOption, DiagnosticDockingStationUpdateOption, Required = false)]
        public bool ForceDockingStationUpdate { get; set; }

        /// <summary>
        /// Short option 'f' is also used by init's force option. There is no clash because options
        /// are parsed per verb.
        /// </summary>
        [Option(DiagnosticFirmwareUpdateShortOption, DiagnosticFirmwareUpdateOption, Required = false)]
        public bool ForceFirmwareUpdate { get; set; }

        [Option(DiagnosticFirmwareAdditionalFileUpdateShortOption, DiagnosticFirmwareAdditionalFileUpdateOption, Required = false)]
        public bool ForceFirmwareAdditionalFilesUpdate { get; set; }

        [Option(DiagnosticFirmwareCheckAdditionalFileHashesShortOption, DiagnosticFirmwareCheckAdditionalFileHashesOption, Required = false)]
        public bool CheckAdditionalFileHashesUpdate { get; set; }
    }

    /// <summary>
    /// Outcome of argument parsing. Bootstrap turns each value into a run mode and a runner.
    /// </summary>
    private enum ApplicationParsingResult
    {
        RunDatabaseUpdate,
        RunDatabaseUpdateSilent,
        Initialize,
        InitializeSilent,
        InitializeInvalid,
        RunPackDatabase,
        RunPackDatabaseSilent,
        RunRecoveryConsole,
        RunApplication,
        RunApplicationDiagnosticMode,
        ShowErrorAndStopRunning,
    }

    /// <summary>
    /// What the current run does. Initialize adds the tracking system loader, any mode other than
    /// MainApplication and Recovery disables the audit trail, and MainApplication skips
    /// PreInitializeDatabase.
    /// </summary>
    private enum ApplicationRunMode
    {
        MainApplication,
        Initialize,
        DatabaseUpdate,
        Recovery,
        PackDatabase,
    }
}
