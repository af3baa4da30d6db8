using System;
using System.Linq;
using Microsoft.Win32;
using QuareVel.Logger.Contracts.Services;
using QuareVel.WindowsRegistry.Contracts.Services;
using QuareVel.WindowsRegistry.Internal.Contracts.Services;
using QuareVel.WindowsRegistry.Model;

namespace QuareVel.WindowsRegistry.Services;

/// <summary>
/// T needs a public parameterless constructor because a fresh instance is created on every load and
/// filled property by property.
/// </summary>
internal class
    LoadWindowRegistryConfigurationService<T> : ILoadWindowsRegistryConfigurationService<T>
    where T : class, new()
{
    private readonly ILogger _logger;
    private readonly IConvertRegistryValueService _registryValueConverterService;

    public LoadWindowRegistryConfigurationService(ILogFactoryService logFactoryService,
        IConvertRegistryValueService registryValueConverterService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _registryValueConverterService = registryValueConverterService ??
                                         throw new ArgumentNullException(nameof(registryValueConverterService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    ///     Loads a configuration object of type <see cref="T" /> from the registry of the local machine using the properties
    ///     of class <see cref="T" />.
    ///     For properties of type <see cref="bool" /> the registry entry type must be set to
    ///     <see cref="RegistryValueKind.String" />. In that case \"true\" is converted to 1 and \"false\" or any other text
    ///     e.g. as a result of an unset value is converted to 0.
    /// </summary>
    /// <param name="registryPath">
    ///     The path in the registry relative from where the properties will be read. A path such as
    ///     \"SOFTWARE\My Application\Configuration\\" must be specified.
    /// </param>
    public T LoadFromHKeyLocalMachine(string registryPath)
    {
        if (string.IsNullOrWhiteSpace(registryPath))
        {
            throw new ArgumentNullException(nameof(registryPath));
        }

        try
        {
            var instance = new T();

            var propertyInfos = typeof(T).GetProperties();
            // A type without public properties returns its default instance without touching the
            // registry.
            if (!propertyInfos.Any())
            {
                return instance;
            }

            // OpenSubKey opens the key read-only and returns null when the path is missing, in
            // which case every property keeps its default value.
            var registryKey = Registry.LocalMachine.OpenSubKey(registryPath);
            if (registryKey is null)
            {
                return instance;
            }

            foreach (var propertyInfo in propertyInfos)
            {
                try
                {
                    // Registry value names are matched to property names; a missing value yields
                    // null and leaves that property untouched.
                    var registryValue = registryKey.GetValue(propertyInfo.Name);
                    if (registryValue is null)
                    {
                        continue;
                    }

                    // The value kind is read separately because the converter only reshapes String
                    // values and passes every other kind through unchanged.
                    var value = _registryValueConverterService.Convert(registryKey.GetValueKind(propertyInfo.Name),
                        propertyInfo.PropertyType, registryValue);

                    // SetValue throws when the returned object does not fit the property type,
                    // which ends the whole load.
                    propertyInfo.SetValue(instance, value);
                }
                catch (Exception exception)
                {
                    // Logged here with the property name and rethrown, so the outer handler logs
                    // the same failure a second time with the type name.
                    _logger.Error(exception, $"Failure while reading registry key \"{propertyInfo.Name}\" from \"{registryPath}\".");

                    throw;
                }
            }

            return instance;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while reading registry entry of type \"{typeof(T)}\" \"{registryPath}\".");

            throw;
        }
    }
}
