using System;
using System.IO;
using System.Linq;
using System.Reflection;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;

using QuareVel.Configuration.Json.Helper.PropertyValueProcessor;
using QuareVel.Configuration.Json.Model;

using QuareVel.Configuration.Contracts.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Json.Helper.PropertyValueProcessor.Contracts;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Configuration.Json.Services
{
    /// <summary>
    /// Configuration load from file.
    /// </summary>
    /// <typeparam name="T">The <see cref="Type"/> of the configuration object to load.</typeparam>
    public sealed class LoadFileConfigurationService<T> : ILoadConfigurationService<T>
        where T : class, new()
    {
        /// <summary>
        /// The <see cref="IPropertyValueProcessor"/>s to process configuration final values.
        /// </summary>
        private readonly IPropertyValueProcessor[] _propertyValueProcessorProcessors;
        /// <summary>
        /// The <see cref="JsonConfigurationProvider"/> used to load the configuration.
        /// </summary>
        private readonly JsonConfigurationProvider _jsonConfigurationProvider;
        /// <summary>
        /// The configuration file name.
        /// </summary>
        private readonly string _configurationFileName;
        /// <summary>
        /// A <see cref="Action{T}"/> lambda delegate invoked when the configuration is loaded.
        /// </summary>
        private readonly Action<T>? _configurationObjectLoadedLambda;
        /// <summary>
        /// the logger service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logFactoryService">The <see cref="ILogFactoryService"/> to use to get the logger service.</param>
        /// <param name="jsonConfigurationProvider">Json configuration provider instance to use.</param>
        /// <param name="fileName">Configuration file path.</param>
        /// <param name="configurationObjectLoadedLambda">A <see cref="Action{T}"/> lambda delegate to be invoked when the configuration is loaded.</param>
        public LoadFileConfigurationService(ILogFactoryService logFactoryService, JsonConfigurationProvider jsonConfigurationProvider, string? fileName = null, Action<T>? configurationObjectLoadedLambda = null)
        {
            ArgumentNullException.ThrowIfNull(logFactoryService, nameof(logFactoryService));
            _jsonConfigurationProvider = jsonConfigurationProvider ?? throw new ArgumentNullException(nameof(jsonConfigurationProvider));
            _logger =  logFactoryService.Create(Constants.ConfigurationLoggerName);
            // The processors for nested classes and complex arrays call back into this method, so
            // a nested object is mapped by the same rules as the root section.
            Func<Type, string, object> loadSectionObjectFromConfigurationDelegate = new Func<Type, string, object>(LoadSectionObjectFromConfiguration);
            // Order matters because the first processor whose CanGetPropertyValueObject accepts
            // the type wins. String is a class and arrays are classes, so the primitive and array
            // processors must come before the class processor. The primitive array processor must
            // also come before the complex one, because string[] matches both.
            _propertyValueProcessorProcessors =
            [
                new PrimitivePropertyValueProcessor(jsonConfigurationProvider),
                new ArrayPropertyValueProcessor(jsonConfigurationProvider),
                new ArrayPropertyComplexValueProcessor(jsonConfigurationProvider, loadSectionObjectFromConfigurationDelegate),
                new ClassPropertyValueProcessor(loadSectionObjectFromConfigurationDelegate),
            ];
            // With no file name, the type name plus the default extension is used. For example, a
            // settings type named AppSettings reads "AppSettings.json", resolved against the
            // current working directory.
            _configurationFileName = string.IsNullOrEmpty(fileName) ? typeof(T).Name + Constants.DefaultConfigurationFileExtension : fileName;
            _configurationObjectLoadedLambda = configurationObjectLoadedLambda;
        }

        /// <summary>
        /// Loads configuration.
        /// </summary>
        /// <returns>A <see cref="T"/> representing the requested configuration, using default values if some configuration values are not present in loaded configuration source.</returns>
        /// <exception cref="LoadFileConfigurationException">Failure loading configuration.</exception>
        public T Load()
        {
            T? configurationSection;
            try
            {
                // The file is read into the provider before any section is mapped. A missing or
                // unreadable file throws here, and the error is logged and rethrown.
                using (FileStream fs = File.OpenRead(_configurationFileName))
                {
                    _jsonConfigurationProvider.Load(fs);
                }
                Type type = typeof(T);
                // The root section key is the type's short name. For example, an AppSettings type
                // is read from the top-level "AppSettings" object.
                string path = type.Name;
                object? configurationObject = LoadSectionObjectFromConfiguration(type, path);
                configurationSection = configurationObject as T;
                // The callback runs before the fallback to a new T below, so it gets the object as
                // mapped here.
                _configurationObjectLoadedLambda?.Invoke(configurationSection);
            }
            catch(Exception exception)
            {
                _logger.Error(exception, $"Failure while loading configuration of type {typeof(T)}");
                throw;
            }
            // If the mapped object is not a T, a fresh default instance is returned instead.
            return configurationSection ?? new T();
        }

        /// <summary>
        /// Load a configuration section object from the provided <see cref="JsonConfigurationProvider"/> instance.
        /// </summary>
        /// <param name="configurationSectionType">The <see cref="Type"/> of the configuration section to get.</param>
        /// <param name="parentPath">The configuration section parent path to get the section object from.</param>
        /// <returns>The <see cref="object"/> instance mapping the requested <see cref="Type"/>.</returns>
        private object LoadSectionObjectFromConfiguration(Type configurationSectionType, string parentPath)
        {
            if (configurationSectionType == null) throw new ArgumentNullException(nameof(configurationSectionType));
            // The type needs a public parameterless constructor. Nested section types and complex
            // array element types must meet the same rule.
            object configurationSectionObject = Activator.CreateInstance(configurationSectionType) ?? throw new LoadFileConfigurationException($"An instance of the configuration type could not be created because it does not have a public parameterless constructor.");
            // GetChildKeys returns one segment per key under the prefix, so a child with several
            // leaves repeats. Distinct keeps one entry per property.
            string[] childKeys = _jsonConfigurationProvider.GetChildKeys([], parentPath).Distinct().ToArray();
            foreach (string childKey in childKeys)
            {
                if(childKey == null)
                {
                    continue;
                }
                // Matching goes by public instance property name, ignoring case as the provider
                // does. JSON keys with no matching property are skipped quietly.
                PropertyInfo? configurationSectionProperty = configurationSectionType.GetProperty(childKey, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                Type? propertyType = configurationSectionProperty?.PropertyType;
                if(propertyType == null)
                {
                    continue;
                }
                // Keys are joined with ":". For example, parent "AppSettings" and child "Port"
                // give "AppSettings:Port".
                string configurationProviderKey = parentPath + ConfigurationPath.KeyDelimiter + childKey;
                foreach(IPropertyValueProcessor propertyValueProcessorProcessor in _propertyValueProcessorProcessors)
                {
                    if (propertyValueProcessorProcessor == null || !propertyValueProcessorProcessor.CanGetPropertyValueObject(propertyType))
                    {
                        continue;
                    }
                    object? propertyFinalValue = propertyValueProcessorProcessor.GetPropertyValueObject(propertyType, configurationProviderKey);
                    // A null from a processor is still assigned. For a value type property,
                    // reflection stores the type's default, and this replaces any value set by the
                    // constructor.
                    configurationSectionProperty?.SetValue(configurationSectionObject, propertyFinalValue);
                    break;
                }
            }
            return configurationSectionObject;
        }
    }
}
