using System;
using QuareVel.Configuration.Json.Helper.PropertyValueProcessor.Contracts;

namespace QuareVel.Configuration.Json.Helper.PropertyValueProcessor
{
    /// <summary>
    /// A <see cref="IPropertyValueProcessor"/> implementation to process a class configuration final value.
    /// </summary>
    internal class ClassPropertyValueProcessor : IPropertyValueProcessor
    {
        /// <summary>
        /// The <see cref="Delegate"/> used to load the configuration section from the configuration file.
        /// </summary>
        private readonly Func<Type, string, object> _loadSectionObjectFromConfigurationDelegate;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="loadSectionObjectFromConfigurationDelegate">The <see cref="Delegate"/> used to load the configuration section from the configuration file.</param>
        /// <exception cref="ArgumentNullException">A constructor argument is null.</exception>
        public ClassPropertyValueProcessor(Func<Type, string, object> loadSectionObjectFromConfigurationDelegate)
        {
            _loadSectionObjectFromConfigurationDelegate = loadSectionObjectFromConfigurationDelegate ?? throw new ArgumentNullException(nameof(loadSectionObjectFromConfigurationDelegate));
        }

        /// <summary>
        /// Indicates whether an implementation of the <see cref="IPropertyValueProcessor"/> interface can create a <see cref="object"/> for the provided configuration type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The <see cref="Type"/> of configuration section property to test.</param>
        /// <returns>True if current <see cref="IPropertyValueProcessor"/> implementation can create a <see cref="object"/> for the provided configuration type, otherwise false.</returns>
        public bool CanGetPropertyValueObject(Type configurationSectionPropertyType)
        {
            // Any class passes, including strings and arrays. This processor is listed last so
            // those types are claimed earlier.
            return configurationSectionPropertyType.IsClass;
        }

        /// <summary>
        /// Creates a <see cref="object"/> for the provided configuration type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The <see cref="Type"/> of configuration section property to create value from.</param>
        /// <param name="configurationProviderKey">The <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/> key to test.</param>
        /// <returns>A <see cref="object"/> instance of the requested configuration type property if found in loaded configuration, or a default instance of the requested configuration type property.</returns>
        /// <exception cref="LoadFileConfigurationException">Failure setting a property of the requested configuration type.</exception>
        public object? GetPropertyValueObject(Type configurationSectionPropertyType, string configurationProviderKey)
        {
            // This recurses into the owning service's section loader with the full key as the new
            // parent path. For example, "AppSettings:Database" maps the nested Database object.
            object? propertyFinalValue = _loadSectionObjectFromConfigurationDelegate.Invoke(configurationSectionPropertyType, configurationProviderKey);
            return propertyFinalValue;
        }
    }
}
