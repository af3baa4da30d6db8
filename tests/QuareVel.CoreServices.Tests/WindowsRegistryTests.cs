/*
 * Checks that a settings class is filled from string values under a per-test HKEY_LOCAL_MACHINE
 * key. Each property is read from the value with its name, properties without a value keep the
 * class defaults, and an unparsable value fails the whole load. Dispose deletes the key tree after
 * each test.
 */
using Microsoft.Win32;
using QuareVel.WindowsRegistry;
using QuareVel.WindowsRegistry.Contracts.Services;
using Xunit;

namespace QuareVel.CoreServices.Tests;

public class WindowsRegistryTests : IDisposable
{
    /// <summary>
    /// A new Guid for each test instance keeps the keys of different tests and runs apart.
    /// </summary>
    private readonly string _registryPath = $"Software\\QuareVel.CoreServices.Tests {Guid.NewGuid()}";

    public class ConnectionSettings
    {
        public Guid ProviderId { get; set; }
        /// <summary>
        /// Initial values that differ from the type defaults show whether the load left a property
        /// untouched.
        /// </summary>
        public string ConnectionString { get; set; } = "unset";
        public bool IsProtected { get; set; }
        public bool UseEncryption { get; set; }
        public int Port { get; set; } = 7;
    }

    [Fact]
    public void SettingsAreLoadedFromLocalMachineValues()
    {
        var providerId = Guid.NewGuid();
        using (var key = Registry.LocalMachine.CreateSubKey(_registryPath))
        {
            key.SetValue(nameof(ConnectionSettings.ProviderId), providerId.ToString(), RegistryValueKind.String);
            key.SetValue(nameof(ConnectionSettings.ConnectionString), "Data Source=db", RegistryValueKind.String);
            key.SetValue(nameof(ConnectionSettings.IsProtected), "TRUE", RegistryValueKind.String);
            // Both the string "TRUE" and the string "5" load as true.
            key.SetValue(nameof(ConnectionSettings.UseEncryption), "5", RegistryValueKind.String);
        }

        var settings = Load(_registryPath);

        Assert.Equal(providerId, settings.ProviderId);
        Assert.Equal("Data Source=db", settings.ConnectionString);
        Assert.True(settings.IsProtected);
        Assert.True(settings.UseEncryption);
        // Port has no registry value, so it keeps its initializer 7.
        Assert.Equal(7, settings.Port);
    }

    [Fact]
    public void MissingKeyGivesDefaultsAndBadValueFailsTheLoad()
    {
        // A key that does not exist gives a default-constructed instance instead of failing.
        Assert.Equal("unset", Load(_registryPath + "\\Missing").ConnectionString);

        using (var key = Registry.LocalMachine.CreateSubKey(_registryPath))
        {
            key.SetValue(nameof(ConnectionSettings.ProviderId), "not a guid", RegistryValueKind.String);
        }

        // A value that cannot be parsed as a Guid makes the load throw ArgumentException or a type
        // derived from it.
        Assert.ThrowsAny<ArgumentException>(() => Load(_registryPath));
    }

    public void Dispose()
    {
        // The false argument means no exception is thrown when the test never created the key.
        Registry.LocalMachine.DeleteSubKeyTree(_registryPath, false);
    }

    /// <summary>
    /// Each load builds and disposes its own container.
    /// </summary>
    private static ConnectionSettings Load(string registryPath)
    {
        using var resolver = Container.Build(DependencyRegistrationWindowsRegistry.RegisterServices);

        return resolver.Resolve<ILoadWindowsRegistryConfigurationService<ConnectionSettings>>()
            .LoadFromHKeyLocalMachine(registryPath);
    }
}
