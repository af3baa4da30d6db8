/*
 * Runs the JSON configuration services against a file in a temporary folder, where each type's
 * settings sit in a section named after the type. The container gets a log4net logger, the JSON
 * configuration registrations and a file loader bound to the file through a fileName parameter. It
 * also gets the internal file saver, found by its type name and given the same parameter. Tests
 * cover save-then-load round trips that keep other sections, how enums, GUIDs, arrays and numbers
 * are read, failure on a missing file, and a loader that hands out a fixed instance.
 */
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;
using QuareVel.Configuration.Contracts.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json;
using QuareVel.Configuration.Json.Services;
using QuareVel.Configuration.Services;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Log4Net;
using Xunit;

namespace QuareVel.LoggingAndConfiguration.Tests;

/// <summary>
/// Its type name, DeviceSettings, is the section key that the loader and saver look for in the
/// file; its members cover the value kinds the tests use.
/// </summary>
public class DeviceSettings
{
    public int Port { get; set; }
    public string Name { get; set; }
    public LoggingLevel Level { get; set; }
    public Guid? Id { get; set; }
    public double Gain { get; set; }
    public double[] Levels { get; set; }
    public string[] Hosts { get; set; }
    public DeviceServer Primary { get; set; }
    public DeviceServer[] Servers { get; set; }
}

public class DeviceServer
{
    public int Port { get; set; }
}

public sealed class ConfigurationTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "qv-cfg-" + Guid.NewGuid().ToString("N"));
    private readonly string _configurationFileName;
    private readonly ITypeResolverService _resolver;

    public ConfigurationTests()
    {
        Directory.CreateDirectory(_folder);
        _configurationFileName = Path.Combine(_folder, "AppConfig.json");
        // One parameter array serves both the loader and the saver, so they read and write the
        // same file.
        TypeRegistrationParameter[] fileNameParameters = [TypeRegistrationParameter.Create("fileName", _configurationFileName)];

        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        // The log file also lies in the temporary folder and goes away with it.
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Guid.NewGuid(), Path.Combine(_folder, "AppLogFile"));
        DependencyRegistrationJsonConfiguration.RegisterServices(typeManagementService);
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DeviceSettings>,
            LoadFileConfigurationService<DeviceSettings>>(fileNameParameters);
        // The file saver is internal and nothing in the program registers it; it is reached here the
        // same way, by type, with the same fileName parameter.
        typeManagementService.TryRegisterGenericTypeWithParametersAsLifetimeScope(typeof(ISaveConfigurationService<>),
            typeof(LoadFileConfigurationService<>).Assembly.GetType("QuareVel.Configuration.Json.Services.SaveFileConfigurationService`1", true),
            fileNameParameters);
        _resolver = typeManagementService.RegistrationComplete();
    }

    public void Dispose() => Directory.Delete(_folder, true);

    private DeviceSettings Load(string sectionJson)
    {
        // Replaces the whole file with a single DeviceSettings section before loading.
        File.WriteAllText(_configurationFileName, "{ \"DeviceSettings\": " + sectionJson + " }");
        return _resolver.Resolve<ILoadConfigurationService<DeviceSettings>>().Load();
    }

    [Fact]
    public void SavedSectionIsLoadedBackAndOtherSectionsStay()
    {
        // The Other section shows that saving rewrites only the DeviceSettings section.
        File.WriteAllText(_configurationFileName, "{ \"Other\": { \"Kept\": 1 }, \"DeviceSettings\": { \"Port\": 1 } }");
        var id = Guid.NewGuid();

        _resolver.Resolve<ISaveConfigurationService<DeviceSettings>>().Save(new DeviceSettings
        {
            Port = 4711, Name = "Dock", Level = LoggingLevel.Warning, Id = id, Hosts = ["a", "b"], Primary = new DeviceServer { Port = 8080 }
        });
        var loaded = _resolver.Resolve<ILoadConfigurationService<DeviceSettings>>().Load();

        Assert.Equal((4711, "Dock", LoggingLevel.Warning, id, 8080), (loaded.Port, loaded.Name, loaded.Level, loaded.Id!.Value, loaded.Primary.Port));
        Assert.Equal(["a", "b"], loaded.Hosts);
        // Reading the raw file shows that Other's value survived the save.
        Assert.Equal(1, (int)JObject.Parse(File.ReadAllText(_configurationFileName))["Other"]!["Kept"]!);
    }

    [Fact]
    public void LoadRulesForEnumsGuidsAndArraysOfSections()
    {
        // Each element of an array of sections sits under its type name.
        var loaded = Load("{ \"Level\": \"warning\", \"Servers\": [ { \"DeviceServer\": { \"Port\": 1 } }, { \"DeviceServer\": { \"Port\": 2 } } ] }");
        // Enum names are matched regardless of case, so "warning" reads as Warning.
        Assert.Equal(LoggingLevel.Warning, loaded.Level);
        Assert.Equal([1, 2], loaded.Servers.Select(server => server.Port));

        // An unknown enum name or a malformed GUID falls back to the default ...
        loaded = Load("{ \"Level\": \"Loud\", \"Id\": \"not-a-guid\", \"Port\": \"\" }");
        // An empty string for Port reads as 0, and the malformed GUID leaves Id null.
        Assert.Equal((LoggingLevel.Debug, (Guid?)null, 0), (loaded.Level, loaded.Id, loaded.Port));

        // ... but a number that does not parse fails the whole load.
        var exception = Assert.Throws<LoadFileConfigurationException>(() => Load("{ \"Port\": \"abc\" }"));
        // The parse error is kept as the inner exception of the load exception.
        Assert.IsType<FormatException>(exception.InnerException);
    }

    [Fact]
    public void NumbersAreReadTheSameUnderACommaDecimalCulture()
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        // de-DE uses a comma as its decimal separator, yet the values still read as 1.5 and 0.25,
        // so numbers are parsed independently of the thread culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var loaded = Load("{ \"Gain\": 1.5, \"Levels\": [ 0.25, 2.5 ] }");
            Assert.Equal(1.5, loaded.Gain);
            Assert.Equal([0.25, 2.5], loaded.Levels);
        }
        finally
        {
            // Restoring the culture in finally keeps the change from leaking into later tests on
            // this thread.
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MissingFileFailsBothLoadAndSave()
    {
        Assert.Throws<FileNotFoundException>(() => _resolver.Resolve<ILoadConfigurationService<DeviceSettings>>().Load());
        // Saving also needs the file to exist; it does not create one.
        Assert.Throws<FileNotFoundException>(() => _resolver.Resolve<ISaveConfigurationService<DeviceSettings>>().Save(new DeviceSettings()));
    }

    [Fact]
    public void FixedValuesAreHandedOutInsteadOfTheFile()
    {
        // As AppBootstrap does for diagnostic runs: the same service type, bound to one instance.
        var settings = new DeviceSettings { Port = 1 };
        // Uses a separate container with no file or logger, since the fixed-value loader reads
        // nothing.
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        typeManagementService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DeviceSettings>,
            LoadFixedValuesConfigurationService<DeviceSettings>>([TypeRegistrationParameter.Create("configuration", settings)]);
        var resolver = typeManagementService.RegistrationComplete();

        // Load returns the very instance passed as the configuration parameter.
        Assert.Same(settings, resolver.Resolve<ILoadConfigurationService<DeviceSettings>>().Load());
    }
}
