namespace QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor
{
    using QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor.Contracts;
    using QuareVel.Kernel.Extensions.JsonConfiguration.Services;
    using Microsoft.Extensions.Configuration.Json;
    using System;

    /// <summary>
    /// Processes configuration properties requested from the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/> as primitive types.<br/>
    /// Primitive types include simple Fundamental<see href="https://learn.microsoft.com/en-us/cpp/cpp/fundamental-types-cpp?view=msvc-170#advanced-sizes-and-limits-for-fundamental-types"/> and String types.
    /// </summary>
    public class PrimitivePropertyValueProcessor : IPropertyValueProcessor
    {
        /// <summary>
        /// Defaults to true, so "warning" and "Warning" both parse to the same enum member.
        /// </summary>
        private readonly Boolean _ignoreEnumParseCase;
        private readonly JsonConfigurationProvider _jsonConfigurationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitivePropertyValueProcessor"/> class.
        /// </summary>
        /// <param name="jsonConfigurationProvider">The configuration provider used to obtain the properties of Primitive type provided by this class.</param>
        /// <param name="ignoreEnumParseCase">True to ignore the case of the string value being parsed, false to have it be case-sensitive when <see cref="Enum.Parse(Type, string, bool)"/> is called.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="jsonConfigurationProvider"/> is a null reference (Nothing in Visual Basic).</exception>
        public PrimitivePropertyValueProcessor(JsonConfigurationProvider jsonConfigurationProvider, Boolean ignoreEnumParseCase = true)
        {
            if (jsonConfigurationProvider == null)
                throw new ArgumentNullException(nameof(jsonConfigurationProvider));

            _jsonConfigurationProvider = jsonConfigurationProvider;
            _ignoreEnumParseCase = ignoreEnumParseCase;
        }

        /// <summary>
        /// Determines if this class can return a property of the passed in <paramref name="configurationSectionPropertyType"/>.
        /// <para/>
        /// This method returns a success if the passed in property type is a primitive type such as an enum, number, or string type or is nullable.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The property type to test.</param>
        /// <returns><see langword="true"/> if this class can return a property of the passed in <paramref name="configurationSectionPropertyType"/>, otherwise <see langword="false"/>.</returns>
        public bool CanGetPropertyValueObject(Type configurationSectionPropertyType)
        {
            Type nullableUnderlyingType = Nullable.GetUnderlyingType(configurationSectionPropertyType);

            return
                configurationSectionPropertyType.IsEnum ||
                configurationSectionPropertyType.IsPrimitive ||
                nullableUnderlyingType?.IsEnum == true ||
                nullableUnderlyingType?.IsPrimitive == true ||
                string.Compare(configurationSectionPropertyType.Name, nameof(String), StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        /// <summary>
        /// Gets a property requested from the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/>.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The property type to be returned.</param>
        /// <param name="configurationProviderKey">An ordered and delimited key linking all parent elements to the requested element.</param>
        /// <returns>An instance of the configuration property requested of the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/>.</returns>
        /// <exception cref="LoadFileConfigurationException">When the configuration could not be loaded due to an exception/error.</exception>
        public object GetPropertyValueObject(Type configurationSectionPropertyType, string configurationProviderKey)
        {
            // A missing key yields null, which leaves a nullable property null and sets a
            // value-type property to its default.
            if (!_jsonConfigurationProvider.TryGet(configurationProviderKey, out string stringValue))
                return null;

            try
            {
                Type nullableUnderlyingType = Nullable.GetUnderlyingType(configurationSectionPropertyType);
                Type underlyingType = nullableUnderlyingType ?? configurationSectionPropertyType;
                object underlyingValue = null;

                // An empty or null JSON value is never converted. A string property stays null
                // rather than becoming an empty string.
                if (!string.IsNullOrEmpty(stringValue))
                {
                    if (configurationSectionPropertyType.IsEnum || nullableUnderlyingType?.IsEnum == true)
                    {
                        try
                        {
                            // Enum.Parse also accepts numeric strings and comma-separated flag
                            // names. A value that does not parse is swallowed and the property
                            // gets null or its default instead of an error.
                            underlyingValue = Enum.Parse(underlyingType, stringValue, this._ignoreEnumParseCase);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                    else
                    {
                        // Convert.ChangeType targets the underlying type for nullables, since it
                        // cannot convert directly to Nullable<T>. It uses the current culture.
                        underlyingValue = Convert.ChangeType(stringValue, underlyingType);
                    }
                }

                return underlyingValue;
            }
            catch (FormatException formatException)
            {
                throw new LoadFileConfigurationException($"Could not convert a property of the requested configuration type from the string value \"{stringValue}\", read in configuration file, to type {configurationSectionPropertyType.FullName}.", formatException);
            }
            catch (Exception exception)
            {
                // Overflow and invalid-cast failures land here. Unlike the format case, their
                // message omits the offending value.
                throw new LoadFileConfigurationException("Failure setting a property of the requested configuration type.", exception);
            }
        }
    }
}
