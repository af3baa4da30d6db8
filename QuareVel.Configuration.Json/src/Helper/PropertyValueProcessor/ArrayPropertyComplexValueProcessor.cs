using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;
using QuareVel.Configuration.Json.Helper.PropertyValueProcessor.Contracts;
using System.Linq;

namespace QuareVel.Configuration.Json.Helper.PropertyValueProcessor
{
    /// <summary>
    /// A <see cref="IPropertyValueProcessor"/> implementation to process a complex <see cref="Array"/> configuration final value.
    /// </summary>
    internal class ArrayPropertyComplexValueProcessor : IPropertyValueProcessor
    {
        /// <summary>
        /// The <see cref="JsonConfigurationProvider"/> used to load the configuration.
        /// </summary>
        private readonly JsonConfigurationProvider _jsonConfigurationProvider;
        /// <summary>
        /// The <see cref="Delegate"/> used to load the configuration section from the configuration file.
        /// </summary>
        private readonly Func<Type, string, object> _loadSectionObjectFromConfigurationDelegate;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="jsonConfigurationProvider">The <see cref="JsonConfigurationProvider"/> to use to manage json configuration file.</param>
        /// <param name="loadSectionObjectFromConfigurationDelegate">The <see cref="Delegate"/> used to load the configuration section from the configuration file.</param>
        public ArrayPropertyComplexValueProcessor(JsonConfigurationProvider jsonConfigurationProvider, Func<Type, string, object> loadSectionObjectFromConfigurationDelegate)
        {
            _jsonConfigurationProvider = jsonConfigurationProvider ?? throw new ArgumentNullException(nameof(jsonConfigurationProvider));
            _loadSectionObjectFromConfigurationDelegate = loadSectionObjectFromConfigurationDelegate ?? throw new ArgumentNullException(nameof(loadSectionObjectFromConfigurationDelegate));
        }

        /// <summary>
        /// Indicates whether an implementation of the <see cref="IPropertyValueProcessor"/> interface can create a <see cref="object"/> for the provided configuration type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The <see cref="Type"/> of configuration section property to test.</param>
        /// <returns>True if current <see cref="IPropertyValueProcessor"/> implementation can create a <see cref="object"/> for the provided configuration type, otherwise false.</returns>
        public bool CanGetPropertyValueObject(Type configurationSectionPropertyType)
        {
            // This matches any array whose element type is not primitive, including string[]. For
            // that reason the primitive array processor has to be checked first.
            return configurationSectionPropertyType.IsArray && configurationSectionPropertyType.GetElementType()?.IsPrimitive == false;
        }

        /// <summary>
        /// Creates a <see cref="object"/> for the provided configuration type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The <see cref="Type"/> of configuration section property to create value from.</param>
        /// <param name="configurationProviderKey">The <see cref="JsonConfigurationProvider"/> key to test.</param>
        /// <returns>A <see cref="object"/> instance of the requested configuration type property if found in loaded configuration, or a default instance of the requested configuration type property.</returns>
        /// <exception cref="LoadFileConfigurationException">Failure setting a property of the requested configuration type.</exception>
        public object? GetPropertyValueObject(Type configurationSectionPropertyType, string configurationProviderKey)
        {
            Type? propertyElementType = configurationSectionPropertyType.GetElementType();
            if(propertyElementType == null)
            {
                return null;
            }
            // Each distinct child key is one array slot. For example, "Servers:0" and "Servers:1"
            // give a length of 2, in key order.
            string[] childKeys = _jsonConfigurationProvider.GetChildKeys([], configurationProviderKey).Distinct().ToArray();
            Array resultArray = Array.CreateInstance(propertyElementType, childKeys.Length);
            int index = 0;
            foreach (string childKey in childKeys)
            {
                // Elements are mapped as nested classes. If the element type is not a class, such
                // as an enum or struct, the slot is not filled and keeps its default.
                ClassPropertyValueProcessor classPropertyValueProcessor = new ClassPropertyValueProcessor(_loadSectionObjectFromConfigurationDelegate);
                Type? propertyType = configurationSectionPropertyType.GetElementType();
                if(propertyType != null && classPropertyValueProcessor.CanGetPropertyValueObject(propertyType))
                {
                    // Each element is read one level deeper, under its type name. For example, key
                    // "Servers", child "0" and element type Server give "Servers:0:Server".
                    string propertyConfigurationMemberName = $"{configurationProviderKey}{ConfigurationPath.KeyDelimiter}{childKey}{ConfigurationPath.KeyDelimiter}{propertyType.Name}";
                    object? propertyFinalValue = classPropertyValueProcessor.GetPropertyValueObject(propertyType, propertyConfigurationMemberName);
                    resultArray.SetValue(propertyFinalValue, index++);
                }
            }
            return resultArray;
        }
    }
}
