namespace QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor
{
    using QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor.Contracts;
    using QuareVel.Kernel.Extensions.JsonConfiguration.Services;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Configuration.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Processes configuration properties requested from the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/> as arrays or multi-dimensional arrays.
    /// </summary>
    public class ArrayPropertyValueProcessor : IPropertyValueProcessor
    {
        private readonly JsonConfigurationProvider _jsonConfigurationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayPropertyValueProcessor"/> class.
        /// </summary>
        /// <param name="jsonConfigurationProvider">The configuration provider used to obtain the properties of <see cref="Array"/> type provided by this class.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="jsonConfigurationProvider"/> is a null reference (Nothing in Visual Basic).</exception>
        public ArrayPropertyValueProcessor(JsonConfigurationProvider jsonConfigurationProvider)
        {
            if (jsonConfigurationProvider == null)
                throw new ArgumentNullException(nameof(jsonConfigurationProvider));

            _jsonConfigurationProvider = jsonConfigurationProvider;
        }

        /// <summary>
        /// Determines if this class can return a property of the passed in <paramref name="configurationSectionPropertyType"/>.
        /// <para/>
        /// This method only returns a success if this class is intended to provide properties for the element type of arrays (i.e. Primitive or String types, specifically).
        /// </summary>
        /// <param name="configurationSectionPropertyType">The property type to test.</param>
        /// <returns><see langword="True"/> if this class can return a property of the passed in <paramref name="configurationSectionPropertyType"/>, otherwise <see langword="false"/>.</returns>
        public bool CanGetPropertyValueObject(Type configurationSectionPropertyType)
        {
            // Only one-dimensional arrays of primitives or string are accepted. Arrays of enums,
            // classes or nullable elements fall through to the next processor.
            return
                configurationSectionPropertyType.IsArray &&
                (
                    configurationSectionPropertyType.GetElementType()?.IsPrimitive == true ||
                    configurationSectionPropertyType.GetElementType() == typeof(string)
                );
        }

        /// <summary>
        /// Gets an array requested from the payload retrieved from the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/>.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The property type to be returned.</param>
        /// <param name="configurationProviderKey">An ordered and delimited key linking all parent elements to the requested element.</param>
        /// <returns>An array of the configuration element type requested of the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/>.</returns>
        /// <exception cref="LoadFileConfigurationException">When the configuration could not be loaded due to an exception/error.</exception>
        public object GetPropertyValueObject(Type configurationSectionPropertyType, string configurationProviderKey)
        {
            Type arrayElementType = configurationSectionPropertyType.GetElementType();

            if (arrayElementType == null)
                return null;

            // JSON array elements appear as child keys "0", "1", ... under the property key. The
            // array length is the number of distinct children.
            List<string> arrayIndices = _jsonConfigurationProvider.GetChildKeys(new string[0], configurationProviderKey).Distinct().ToList();
            Array propertyArray = Array.CreateInstance(arrayElementType, arrayIndices.Count);

            int i = 0;
            foreach (string arrayIndex in arrayIndices)
            {
                // E.g. "MailSettings:Hosts" plus index "0" gives "MailSettings:Hosts:0".
                string elementKey = configurationProviderKey + ConfigurationPath.KeyDelimiter + arrayIndex;

                // An element that has children but no value of its own is skipped. The counter
                // does not advance, so later values shift down and the trailing slots keep their
                // default value.
                if (!_jsonConfigurationProvider.TryGet(elementKey, out string stringValue)) 
                    continue;
                
                try
                {
                    // Convert.ChangeType uses the current culture, so decimal separators in number
                    // strings depend on the machine's locale.
                    var elementValue = Convert.ChangeType(stringValue, arrayElementType);

                    propertyArray.SetValue(elementValue, i++);
                }
                catch (FormatException formatException)
                {
                    // The message names the array type, not the element type, so it reads as, for
                    // example, System.Int32[].
                    throw new LoadFileConfigurationException($"Could not convert a property of the requested configuration type from the string value \"{stringValue}\", read in configuration file, to type {configurationSectionPropertyType.FullName}.", formatException);
                }
                catch (Exception e)
                {
                    throw new LoadFileConfigurationException("Failure setting a property of the requested configuration type.", e);
                }
            }

            return propertyArray;
        }
    }
}
