using System;
using System.Globalization;
using System.Linq;
using Microsoft.Extensions.Configuration;
using QuareVel.Configuration.Json.Helper.PropertyValueProcessor.Contracts;
using QuareVel.Configuration.Contracts.Model;
using Microsoft.Extensions.Configuration.Json;

namespace QuareVel.Configuration.Json.Helper.PropertyValueProcessor
{
    /// <summary>
    /// A <see cref="IPropertyValueProcessor"/> implementation to process a primitive <see cref="Array"/> configuration final value.
    /// </summary>
    internal class ArrayPropertyValueProcessor : IPropertyValueProcessor
    {
        private readonly JsonConfigurationProvider _jsonConfigurationProvider;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="jsonConfigurationProvider">The <see cref="JsonConfigurationProvider"/> to use to manage json configuration file.</param>
        /// <exception cref="ArgumentNullException">A constructor argument is null.</exception>
        public ArrayPropertyValueProcessor(JsonConfigurationProvider jsonConfigurationProvider)
        {
            _jsonConfigurationProvider = jsonConfigurationProvider ?? throw new ArgumentNullException(nameof(jsonConfigurationProvider));
        }

        /// <summary>
        /// Indicates whether an implementation of the <see cref="IPropertyValueProcessor"/> interface can create a <see cref="object"/> for the provided configuration type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The <see cref="Type"/> of configuration section property to test.</param>
        /// <returns>True if current <see cref="IPropertyValueProcessor"/> implementation can create a <see cref="object"/> for the provided configuration type, otherwise false.</returns>
        public bool CanGetPropertyValueObject(Type configurationSectionPropertyType)
        {
            if(!configurationSectionPropertyType.IsArray)
            {
                return false;
            }

            // This accepts arrays of primitives or of strings. Enum, Guid and decimal elements are
            // not primitive and do not qualify.
            return (configurationSectionPropertyType.GetElementType()?.IsPrimitive ?? false) || configurationSectionPropertyType.GetElementType() == typeof(string);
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
            if (propertyElementType == null)
            {
                return null;
            }
            // The array length is the number of distinct child keys, so an empty JSON array yields
            // a zero-length array rather than null.
            string[] childKeys = _jsonConfigurationProvider.GetChildKeys([], configurationProviderKey).Distinct().ToArray();
            Array resultArray = Array.CreateInstance(propertyElementType, childKeys.Length);
            int index = 0;
            foreach (string childKey in childKeys)
            {
                // Each item is a leaf key such as "Ports:0". If an item has no direct value
                // (TryGet fails), the index does not advance, so later values shift down and the
                // trailing slots stay default.
                string configurationArrayItemKey = configurationProviderKey + ConfigurationPath.KeyDelimiter + childKey;
                if (_jsonConfigurationProvider.TryGet(configurationArrayItemKey, out string? configurationArrayItemValue))
                {
                    try
                    {
                        // Convert.ChangeType parses with the invariant culture. For example, "1.5"
                        // into double does not depend on the machine's decimal separator.
                        object? propertyFinalValue = Convert.ChangeType(configurationArrayItemValue, propertyElementType, CultureInfo.InvariantCulture);
                        resultArray.SetValue(propertyFinalValue, index++);
                    }
                    catch (FormatException formatException)
                    {
                        // A value that cannot be parsed fails the whole load, not just the one
                        // item.
                        throw new LoadFileConfigurationException($"Could not convert a property of the requested configuration type from the string value \"{configurationArrayItemValue}\", read in configuration file, to type {configurationSectionPropertyType.FullName}.", formatException);
                    }
                    catch (Exception exception)
                    {
                        throw new LoadFileConfigurationException($"Failure setting a property of the requested configuration type.", exception);
                    }
                }
            }
            return resultArray;
        }
    }
}
