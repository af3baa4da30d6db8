/*
 * Tests that log4net logging, set up from a JSON settings file through the Autofac container,
 * writes the expected lines to files in a fresh temp folder. Each test instance makes its own
 * folder in the constructor. Configure writes the settings file, runs the caller's logger
 * registration, adds the JSON configuration services and a file loader bound to that file, then
 * configures the logger and returns the factory. ReadShared reads log files that the appender may
 * still hold open. Dispose resets the log4net configuration before deleting the folder.
 */
using System.IO;
using log4net;
using log4net.Repository.Hierarchy;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json;
using QuareVel.Configuration.Json.Services;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Logger.Log4Net;
using QuareVel.Logger.Log4Net.Model.ConfigurationSettings;
using Xunit;

// log4net keeps one process-wide repository, so tests that configure it must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuareVel.LoggingAndConfiguration.Tests;

public sealed class LoggerTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, and the Guid in "N" form (32 hex digits, no
    /// hyphens) gives each one its own folder, so no test sees another's files.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "qv-log-" + Guid.NewGuid().ToString("N"));
    private readonly string _configurationFileName;
    private readonly string _logFileName;

    public LoggerTests()
    {
        Directory.CreateDirectory(_folder);
        _configurationFileName = Path.Combine(_folder, "AppConfig.json");
        // The name has no extension, and the Logs subfolder is not created here. The plain
        // appender adds ".txt", and the diagnostic one adds "_" plus the date first; the tests
        // find these files inside Logs after logging.
        _logFileName = Path.Combine(_folder, "Logs", "AppLogFile");
    }

    public void Dispose()
    {
        // Closes the file appenders so the folder can go.
        LogManager.ResetConfiguration(typeof(LoggerTests).Assembly);
        // Deletes recursively, so the settings file and the Logs subfolder go with the folder.
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// Registers and configures the logger the way AppBootstrap does, then returns the factory.
    /// </summary>
    private ILogFactoryService Configure(string settingsJson, Action<ITypeRegistrationService> registerLogger)
    {
        // Wraps the test's settings under the key the loader reads. For example, "{
        // \"LoggingLevel\": \"Error\" }" becomes { "Log4NetConfigurationSettings": {
        // "LoggingLevel": "Error" } }.
        File.WriteAllText(_configurationFileName, "{ \"Log4NetConfigurationSettings\": " + settingsJson + " }");
        // A new container for each call keeps one test's registrations out of the next.
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        // The caller picks the logger registration: plain, plain with a Guid, or diagnostic with
        // its own level.
        registerLogger(typeManagementService);
        DependencyRegistrationJsonConfiguration.RegisterServices(typeManagementService);
        // Binds the loader's constructor parameter named fileName to this test's settings file.
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<Log4NetConfigurationSettings>,
            LoadFileConfigurationService<Log4NetConfigurationSettings>>([TypeRegistrationParameter.Create("fileName", _configurationFileName)]);
        // Every registration has to be made before this call, which hands back the resolver.
        var resolver = typeManagementService.RegistrationComplete();
        // The logger is configured before the factory is used. Without AppenderNames, this leaves
        // the root unconfigured.
        resolver.Resolve<IConfigureLoggerService>().Configure();
        return resolver.Resolve<ILogFactoryService>();
    }

    private static string ReadShared(string fileName)
    {
        // FileShare.ReadWrite lets the read succeed while the appender still has the log file open
        // for writing.
        using var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        using var reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }

    [Fact]
    public void LinesAtOrAboveTheConfiguredLevelReachTheLogFile()
    {
        // The level Info admits Info and Warning but not Debug. A MaximumFileSize of a single
        // space still lets the rolling appender write.
        var logger = Configure(
            "{ \"AppenderNames\": [ \"RollingFileAppender\" ], \"LoggingLevel\": \"Info\", \"RollingFileAppenderConfigurationSettings\": { \"MaximumFileSize\": \" \" } }",
            tms => DependencyRegistrationLog4NetLogger.RegisterServices(tms, Guid.NewGuid(), _logFileName)).Create("Startup");

        // Formats with composite-format rules: "Started {0} of {1}" with 1 and 2 gives "Started 1
        // of 2".
        logger.Info("Started {0} of {1}", 1, 2);
        logger.Warning("Braces {0} stay as they are without arguments");
        logger.Debug("Hidden below the level");

        var text = ReadShared(_logFileName + ".txt");
        Assert.Contains("[Startup INFO] Started 1 of 2", text);
        Assert.Contains("[Startup WARN] Braces {0} stay as they are without arguments", text);
        Assert.DoesNotContain("Hidden", text);
        // Index 1 is out of range for a single argument, so formatting throws instead of logging.
        Assert.Throws<FormatException>(() => logger.Error("Needs {1}", 1));
    }

    [Fact]
    public void WithoutAppenderNamesTheRootStaysUnconfigured()
    {
        // Uses the registration overload that takes no Guid.
        var logger = Configure("{ \"LoggingLevel\": \"Error\" }",
            tms => DependencyRegistrationLog4NetLogger.RegisterServices(tms, _logFileName)).Create("Startup");

        logger.Error("Nowhere to go");

        // Checks the repository of the test assembly: the file appender was never attached to the
        // root.
        Assert.False(((Hierarchy)LogManager.GetRepository(typeof(LoggerTests).Assembly)).Configured);
        Assert.False(File.Exists(_logFileName + ".txt"));
    }

    [Fact]
    public void DiagnosticModeWritesADatedFileAtTheGivenLevel()
    {
        // The settings ask for Debug; diagnostic mode uses the level passed at registration.
        var logger = Configure("{ \"AppenderNames\": [ \"RollingFileAppender\" ], \"LoggingLevel\": \"Debug\" }",
            tms => DependencyRegistrationLog4NetLogger.RegisterDiagnosticServices(tms, Guid.NewGuid(), _logFileName, LoggingLevel.Warning)).Create("Diagnostic");

        logger.Warning("Device answered late");
        logger.Info("Hidden below the level");

        // Expects exactly one file in the Logs folder, the dated diagnostic one, and no undated
        // file.
        var fileName = Assert.Single(Directory.GetFiles(Path.GetDirectoryName(_logFileName)!));
        // The expected name is the base name, an underscore, today's date as yyyy-MM-dd, then
        // ".txt".
        Assert.Equal("AppLogFile_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", Path.GetFileName(fileName));
        var text = ReadShared(fileName);
        Assert.Contains("[Diagnostic WARN] Device answered late", text);
        Assert.DoesNotContain("Hidden", text);
    }
}
