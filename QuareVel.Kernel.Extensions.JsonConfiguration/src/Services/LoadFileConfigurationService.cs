namespace QuareVel.Kernel.Extensions.JsonConfiguration.Services
{
    using QuareVel.Infrastructure.Configuration.Contracts.Services;
    using QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor;
    using QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor.Contracts;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Configuration.Json;
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Provides a service to <see cref="Load"/> a configuration section from a designated file.
    /// <para/>
    /// Thereafter the configuration section is applied as a singleton and can be accessed via an <see cref="IRetrieveConfigurationService{T}"/>.
    /// <para/>
    /// Data within the target file must conform to the JSON standard.
    /// </summary>
    /// <typeparam name="T">The type of configuration section to load.</typeparam>
    public class LoadFileConfigurationService<T> : ILoadConfigurationService<T>
        where T : class, new()
    {
        private const string DefaultConfigurationFileExtension = ".json";
        private readonly IPropertyValueProcessor[] _propertyValueProcessorProcessors;
        private readonly JsonConfigurationProvider _jsonConfigurationProvider;
        private readonly string _configurationFileName;
        private readonly Action<T> _configurationObjectLoadedLambda;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadFileConfigurationService{T}"/> class.
        /// </summary>
        /// <param name="jsonConfigurationProvider">The configuration provider used to load the configuration as type <typeparamref name="T"/>. <paramref name="jsonConfigurationProvider"/> cannot be a null reference (Nothing in Visual Basic).</param>
        /// <param name="fileName">The name of the file containing the configuration section if it is not the default of <typeparamref name="T"/>'s <see cref="Type.Name"/> followed by the <see cref="DefaultConfigurationFileExtension"/>.</param>
        /// <param name="configurationObjectLoadedLambda">A lambda to be executed just after a configuration object is successfully loaded and before it is returned.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="jsonConfigurationProvider"/> is a null reference (Nothing in Visual Basic).</exception>
        public LoadFileConfigurationService(JsonConfigurationProvider jsonConfigurationProvider, string fileName = null, Action<T> configurationObjectLoadedLambda = null)
        {
            if (jsonConfigurationProvider == null)
                throw new ArgumentNullException(nameof(jsonConfigurationProvider));

            // The loader is handed to the class processor as a delegate, so nested sections are
            // filled by recursion through this same service and the same provider.
            Func<Type, string, object> loadSectionObjectFromConfigurationDelegate = LoadSectionObjectFromConfiguration;

            // Order matters because the first processor that accepts a type wins. The class
            // processor must stay last: string and arrays are classes too, and would otherwise be
            // loaded as nested sections.
            this._propertyValueProcessorProcessors = new IPropertyValueProcessor[]
            {
                new PrimitivePropertyValueProcessor(jsonConfigurationProvider),
                new ArrayPropertyValueProcessor(jsonConfigurationProvider),
                new ClassPropertyValueProcessor(loadSectionObjectFromConfigurationDelegate)
            };

            _jsonConfigurationProvider = jsonConfigurationProvider;
            // A null or empty file name falls back to the type name, e.g. a type named
            // MailSettings reads MailSettings.json. The path is relative to the current directory.
            _configurationFileName = string.IsNullOrEmpty(fileName) ? typeof(T).Name + DefaultConfigurationFileExtension : fileName;
            _configurationObjectLoadedLambda = configurationObjectLoadedLambda;
        }

        /// <summary>
        /// Loads an instance of the configuration object from the file system.
        /// </summary>
        /// <returns>An instance of the configuration object.</returns>
        /// <exception cref="LoadFileConfigurationException">When the configuration could not be loaded due to an exception/error.</exception>
        public T Load()
        {
            // The stream is closed as soon as the provider has read it; later lookups use only the
            // provider's in-memory data.
            using (FileStream fileStream = File.OpenRead(_configurationFileName))
            {
                _jsonConfigurationProvider.Load(fileStream);
            }

            Type returnObjectType = typeof(T);
            // The root section must be keyed by the type's simple name, e.g. {"MailSettings":
            // {...}}; any other top-level key is ignored.
            string basePath = returnObjectType.Name;
            var returnObject = LoadSectionObjectFromConfiguration(returnObjectType, basePath) as T;
        
            // The callback receives the object after every property is set, so it can validate or
            // adjust the finished result before the caller sees it.
            if (_configurationObjectLoadedLambda != null)
            {
                _configurationObjectLoadedLambda.Invoke(returnObject);
            }
        
            return returnObject;
        }

        /// <summary>
        /// Uses reflection to create an instance of type <paramref name="configurationSectionType"/> then traverses all nodes at <paramref name="parentPath"/> and
        /// populates its properties from the underlying configuration provider.
        /// </summary>
        /// <param name="configurationSectionType">The type of configuration object to load.</param>
        /// <param name="parentPath">An ordered and delimited key linking all parent elements to the requested element.</param>
        /// <returns>An instance of <paramref name="configurationSectionType"/>.</returns>
        /// <exception cref="LoadFileConfigurationException">When the configuration could not be loaded due to an exception/error.</exception>
        private object LoadSectionObjectFromConfiguration(Type configurationSectionType, string parentPath)
        {
            if (configurationSectionType == null)
                throw new ArgumentNullException(nameof(configurationSectionType));

            // Throws for types without a public parameterless constructor and for abstract types,
            // so the null check that follows is reached only in unusual cases such as nullable
            // value types.
            object returnConfigurationSectionObject = Activator.CreateInstance(configurationSectionType);

            if (returnConfigurationSectionObject == null)
                throw new LoadFileConfigurationException("An instance of the configuration type could not be created because it does not have a public parameterless constructor.");

            // Child keys from the provider can repeat when nodes have children, so Distinct keeps
            // each property from being loaded twice. Key matching follows the provider's case
            // rules.
            foreach (string propertyNodeName in _jsonConfigurationProvider.GetChildKeys(new string[0], parentPath).Distinct())
            {
                PropertyInfo property = configurationSectionType.GetProperty(propertyNodeName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                Type configurationSectionPropertyType = property?.PropertyType;

                // JSON nodes with no matching public instance property are skipped silently rather
                // than treated as errors.
                if (configurationSectionPropertyType == null)
                    continue;

                // ConfigurationPath.KeyDelimiter is ":", so the property Port under MailSettings
                // is read from "MailSettings:Port".
                string configurationProviderKey = parentPath + ConfigurationPath.KeyDelimiter + propertyNodeName;

                foreach (IPropertyValueProcessor propertyValueProcessor in this._propertyValueProcessorProcessors)
                {
                    if (!propertyValueProcessor.CanGetPropertyValueObject(configurationSectionPropertyType))
                        continue;

                    object propertyObject = propertyValueProcessor.GetPropertyValueObject(configurationSectionPropertyType, configurationProviderKey);

                    // Whatever the processor returns is assigned, including null for a value type,
                    // which SetValue turns into the type's default.
                    property.SetValue(returnConfigurationSectionObject, propertyObject);

                    break;
                }
            }

            return returnConfigurationSectionObject;
        }
    }
}
