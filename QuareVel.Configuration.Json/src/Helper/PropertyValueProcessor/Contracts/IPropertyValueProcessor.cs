using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;

namespace QuareVel.Configuration.Json.Helper.PropertyValueProcessor.Contracts
{
    /// <summary>
    /// Definition for a utility class to process configuration final value instance to properly bind it to configuration section class instance.
    /// </summary>
    internal interface IPropertyValueProcessor
    {
        /// <summary>
        /// Indicates whether an implementation of the <see cref="IPropertyValueProcessor"/> interface can create a <see cref="object"/> for the provided configuration type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The <see cref="Type"/> of configuration section property to test.</param>
        /// <returns>True if current <see cref="IPropertyValueProcessor"/> implementation can create a <see cref="object"/> for the provided configuration type, otherwise false.</returns>
        bool CanGetPropertyValueObject(Type configurationSectionPropertyType);

        /// <summary>
        /// Creates a <see cref="object"/> for the provided configuration type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The <see cref="Type"/> of configuration section property to create value from.</param>
        /// <param name="configurationProviderKey">The <see cref="JsonConfigurationProvider"/> key to test.</param>
        /// <returns>A <see cref="object"/> instance of the requested configuration type property if found in loaded configuration, or a default instance of the requested configuration type property.</returns>
        /// <exception cref="LoadFileConfigurationException">Failure setting a property of the requested configuration type.</exception>
        object? GetPropertyValueObject(Type configurationSectionPropertyType, string configurationProviderKey);
    }
}
