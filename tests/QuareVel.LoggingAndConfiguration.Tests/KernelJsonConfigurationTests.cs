/*
 * Runs the older kernel's JSON file loader, registered through its default extensions with a
 * fileName parameter that points at a temporary file. The tests check section loading, key casing
 * and number errors, and Dispose deletes the file.
 */
using System.IO;
using QuareVel.Infrastructure.Configuration.Contracts.Services;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.IoC.Model;
using QuareVel.Infrastructure.IoC.Services;
using QuareVel.Kernel.Extensions.JsonConfiguration;
using QuareVel.Kernel.Extensions.JsonConfiguration.Services;
using QuareVel.Logger.Contracts.Model;
using Xunit;

namespace QuareVel.LoggingAndConfiguration.Tests;

/// <summary>
/// The older kernel's loader, registered the way the NoRa application does.
/// </summary>
public sealed class KernelJsonConfigurationTests : IDisposable
{
    /// <summary>
    /// The GUID in the name keeps test instances apart; the file is created on the first Load.
    /// </summary>
    private readonly string _configurationFileName = Path.Combine(Path.GetTempPath(), "qv-kcfg-" + Guid.NewGuid().ToString("N") + ".json");
    private readonly ITypeResolverService _resolver;

    public KernelJsonConfigurationTests()
    {
        var typeManagement = new AutofacTypeManagementService();
        JsonConfigurationDependencyRegistrationExtensions.JsonConfigutationRegisterDefaultExtensions(typeManagement);
        typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<DeviceSettings>, LoadFileConfigurationService<DeviceSettings>>(
            [TypeRegistrationParameter.Create("fileName", _configurationFileName)]);
        _resolver = typeManagement.RegistrationComplete();
    }

    public void Dispose() => File.Delete(_configurationFileName);

    private DeviceSettings Load(string sectionJson)
    {
        // Each call overwrites the file with one DeviceSettings section.
        File.WriteAllText(_configurationFileName, "{ \"DeviceSettings\": " + sectionJson + " }");
        return _resolver.Resolve<ILoadConfigurationService<DeviceSettings>>().Load();
    }

    [Fact]
    public void SectionIsLoadedFromTheNamedFile()
    {
        // Lowercase enum text maps onto the enum, and nested objects and string arrays are filled
        // in.
        var loaded = Load("{ \"Port\": 4711, \"Level\": \"info\", \"Hosts\": [ \"a\", \"b\" ], \"Primary\": { \"Port\": 8080 } }");

        Assert.Equal((4711, LoggingLevel.Info, 8080), (loaded.Port, loaded.Level, loaded.Primary.Port));
        Assert.Equal(["a", "b"], loaded.Hosts);
    }

    [Fact]
    public void CamelCasedKeysFillTheProperties()
    {
        // Keys are matched to properties without regard to case, so camelCase works for nested
        // sections too.
        var loaded = Load("{ \"port\": 4711, \"primary\": { \"port\": 8080 } }");

        Assert.Equal(4711, loaded.Port);
        Assert.Equal(8080, loaded.Primary?.Port);
    }

    [Fact]
    public void ANumberThatDoesNotParseFailsTheLoad()
    {
        var exception = Assert.Throws<LoadFileConfigurationException>(() => Load("{ \"Port\": \"abc\" }"));
        // This loader reports a failed number parse like the newer one: the load exception wraps a
        // FormatException.
        Assert.IsType<FormatException>(exception.InnerException);
    }
}
