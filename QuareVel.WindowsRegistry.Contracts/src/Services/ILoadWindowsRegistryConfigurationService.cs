namespace QuareVel.WindowsRegistry.Contracts.Services;

/// <summary>
/// Loads a settings object from the registry values named after its public properties.
/// </summary>
public interface ILoadWindowsRegistryConfigurationService<out T>
    where T : class, new()
{
    /// <summary>
    /// The path is relative to HKEY_LOCAL_MACHINE. A missing key or value leaves the property at
    /// its default.
    /// </summary>
    T LoadFromHKeyLocalMachine(string registryPath);
}
