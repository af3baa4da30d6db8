/*
 * Tests log4net registered and configured through the container as the application starts it. The
 * test class itself serves as both application information services, giving system NoRa, release
 * Beta and the temp folder as the program data folder. ConfigureLogging writes the settings file,
 * registers the extensions, configures logging and points the static LogFactory at Log4NetLogger.
 * The tests shut the repository down before reading the log file, and Dispose resets it for the
 * next test.
 */
using System.IO;
using log4net;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Infrastructure.IoC.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Kernel.Extensions.JsonConfiguration;
using QuareVel.Kernel.Extensions.Log4Net;
using QuareVel.Kernel.Extensions.Log4Net.Logger;
using Xunit;

namespace QuareVel.Model.Tests;

/// <summary>
/// Log4Net logging registered and configured the way the NoRa application starts it.
/// </summary>
public sealed class Log4NetRegistrationTests : IDisposable, IApplicationSystemInformationService, IApplicationEnvironmentInformationService
{
    /// <summary>
    /// The folder is created in ConfigureLogging, not here.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "qv-log4net-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Together, these two values make up the log file name NoRa_Beta.txt.
    /// </summary>
    public ApplicationInformation Get() => new() { ApplicationSystem = ApplicationSystem.NoRa, SoftwareRelease = SoftwareRelease.Beta };

    /// <summary>
    /// Implemented explicitly because both interfaces declare a parameterless Get, and the two
    /// differ only in return type.
    /// </summary>
    ApplicationEnvironmentInformation IApplicationEnvironmentInformationService.Get() => new() { ProgramDataFolder = _folder };

    public void Dispose()
    {
        // Uses the repository of Log4NetLogger's assembly, the one the logging is configured on.
        LogManager.GetRepository(typeof(Log4NetLogger).Assembly).ResetConfiguration();
        Directory.Delete(_folder, true);
    }

    private void ConfigureLogging(string settingsJson)
    {
        Directory.CreateDirectory(_folder);
        var configurationFileName = Path.Combine(_folder, "NoRa.json");
        File.WriteAllText(configurationFileName, "{ \"Log4NetConfigurationSettings\": " + settingsJson + " }");

        var typeManagement = new AutofacTypeManagementService();
        // Passes the settings file name to the log4net extension registrations.
        Log4NetDependencyRegistrationExtensions.RegisterExtensions(typeManagement, configurationFileName);
        JsonConfigurationDependencyRegistrationExtensions.JsonConfigutationRegisterDefaultExtensions(typeManagement);
        // This instance answers both information services for the logger configuration.
        typeManagement.TryRegisterTypeWithInstance<IApplicationSystemInformationService>(this);
        typeManagement.TryRegisterTypeWithInstance<IApplicationEnvironmentInformationService>(this);
        typeManagement.RegistrationComplete().Resolve<IConfigureLoggingService>().Configure();
        // LogFactory.Instance is shared by every test, so each test sets the logger type again
        // after configuring.
        LogFactory.Instance.LogApplication = typeof(Log4NetLogger);
    }

    [Fact]
    public void MessagesGoToTheRollingFileNamedAfterTheApplicationAndRelease()
    {
        ConfigureLogging("{ \"AppenderNames\": [ \"RollingFileAppender\" ] }");

        LogFactory.Instance.Create("Startup").Info("started {0}", 42);
        // Shutdown closes the appenders, so the file is complete and free for File.ReadAllText.
        LogManager.GetRepository(typeof(Log4NetLogger).Assembly).Shutdown();

        var text = File.ReadAllText(Path.Combine(_folder, "NoRa_Beta.txt"));
        Assert.Contains("[Startup INFO] started 42", text);
    }

    [Fact]
    public void BracesInAMessageWithoutArgumentsAreLoggedAsTheyAre()
    {
        ConfigureLogging("{ \"AppenderNames\": [ \"RollingFileAppender\" ] }");

        var logger = LogFactory.Instance.Create("Startup");
        // With no arguments, JSON-like braces and a named placeholder are written as they stand,
        // not treated as format items.
        logger.Error("Answer {\"state\": 1}");
        logger.Info("Request {id}");
        LogManager.GetRepository(typeof(Log4NetLogger).Assembly).Shutdown();

        var text = File.ReadAllText(Path.Combine(_folder, "NoRa_Beta.txt"));
        Assert.Contains("[Startup ERROR] Answer {\"state\": 1}", text);
        Assert.Contains("[Startup INFO] Request {id}", text);
    }

    [Fact]
    public void WithoutAppenderNamesNoLogFileIsCreated()
    {
        ConfigureLogging("{ }");

        LogFactory.Instance.Create("Startup").Info("started");

        // Only the settings file remains, so logging without AppenderNames created no file.
        Assert.Equal(["NoRa.json"], Directory.GetFiles(_folder).Select(Path.GetFileName));
    }
}
