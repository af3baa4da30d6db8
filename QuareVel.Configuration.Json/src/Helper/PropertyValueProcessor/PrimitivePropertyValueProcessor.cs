using System;
using System.Globalization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;
using QuareVel.Configuration.Json.Helper.PropertyValueProcessor.Contracts;
using QuareVel.Configuration.Contracts.Model;

namespace QuareVel.Configuration.Json.Helper.PropertyValueProcessor
{
    /// <summary>
    /// A <see cref="IPropertyValueProcessor"/> implementation to process a primitive configuration final value.
    /// </summary>
    internal class PrimitivePropertyValueProcessor : IPropertyValueProcessor
    {
        /// <summary>
        /// The <see cref="JsonConfigurationProvider"/> used to load the configuration.
        /// </summary>
        private readonly JsonConfigurationProvider _jsonConfigurationProvider;
        /// <summary>
        /// A value indicating whether to ignore enum parsing case.
        /// </summary>
        private readonly bool _ignoreEnumParseCase;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="jsonConfigurationProvider">The <see cref="JsonConfigurationProvider"/> to use to manage json configuration file.</param>
        /// <param name="ignoreEnumParseCase">A value indicating whether to ignore enum parsing case.</param>
        public PrimitivePropertyValueProcessor(JsonConfigurationProvider jsonConfigurationProvider, bool ignoreEnumParseCase = true)
        {
            _jsonConfigurationProvider = jsonConfigurationProvider ?? throw new ArgumentNullException(nameof(jsonConfigurationProvider));
            // This defaults to true, so an enum value such as "warning" matches a member named
            // Warning.
            _ignoreEnumParseCase = ignoreEnumParseCase;
        }

        /// <summary>
        /// Indicates whether an implementation of the <see cref="IPropertyValueProcessor"/> interface can create a <see cref="object"/> for the provided configuration type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The <see cref="Type"/> of configuration section property to test.</param>
        /// <returns>True if current <see cref="IPropertyValueProcessor"/> implementation can create a <see cref="object"/> for the provided configuration type, otherwise false.</returns>
        public bool CanGetPropertyValueObject(Type configurationSectionPropertyType)
        {
            Type? nullableUnderlyingType = Nullable.GetUnderlyingType(configurationSectionPropertyType);
            // All value types are accepted, not only primitives, along with their nullable forms
            // and string. This covers enums, Guid, decimal and DateTime.
            return configurationSectionPropertyType.IsPrimitive || configurationSectionPropertyType.IsValueType || nullableUnderlyingType?.IsPrimitive == true || nullableUnderlyingType?.IsValueType == true || string.Compare(configurationSectionPropertyType.Name, "string", StringComparison.InvariantCultureIgnoreCase) == 0;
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
            // If there is no direct value at this key (the key is missing or has child keys), the
            // result is null.
            if (!_jsonConfigurationProvider.TryGet(configurationProviderKey, out string? configurationPropertyValue))
            {
                return null;
            }
            try
            {
                Type? underlyingTypeForNullableTypes = Nullable.GetUnderlyingType(configurationSectionPropertyType);
                Type propertyConversionType = underlyingTypeForNullableTypes ?? configurationSectionPropertyType;

                object? propertyFinalValue = null;
                // An empty string maps to null. On a non-nullable property, the setter turns that
                // into the type's default.
                if (!string.IsNullOrEmpty(configurationPropertyValue))
                {
                    if(configurationSectionPropertyType.IsEnum || underlyingTypeForNullableTypes != null && underlyingTypeForNullableTypes.IsEnum)
                    {
                        try
                        {
                            // An unknown enum name is ignored and gives null, so the property
                            // falls back to its default instead of failing the load.
                            propertyFinalValue = Enum.Parse(propertyConversionType, configurationPropertyValue, _ignoreEnumParseCase);
                        }
                        catch
                        {
                        }
                    }
                    else if(configurationSectionPropertyType == typeof(Guid) || underlyingTypeForNullableTypes == typeof(Guid))
                    {
                        try
                        {
                            // A malformed GUID is ignored the same way and gives null.
                            propertyFinalValue = new Guid(configurationPropertyValue);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // For nullable types, conversion goes to the underlying type. For example,
                        // int? from "42" gives a boxed 42.
                        propertyFinalValue = Convert.ChangeType(configurationPropertyValue, propertyConversionType, CultureInfo.InvariantCulture);
                    }
                }
                return propertyFinalValue;
            }
            catch (FormatException formatException)
            {
                // A format failure names the raw string and target type, and the error reaches the
                // logger in Load.
                throw new LoadFileConfigurationException($"Could not convert a property of the requested configuration type from the string value \"{configurationPropertyValue}\", read in configuration file, to type {configurationSectionPropertyType.FullName}.", formatException);
            }
            catch (Exception exception)
            {
                throw new LoadFileConfigurationException($"Failure setting a property of the requested configuration type.", exception);
            }
        }
    }
}
