namespace QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor.Contracts
{
    using System;

    /// <summary>
    /// Processes configuration properties requested from the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/>.
    /// </summary>
    public interface IPropertyValueProcessor
    {
        /// <summary>
        /// Processors are checked in order, and the first one that returns true handles the
        /// property.
        /// </summary>
        bool CanGetPropertyValueObject(Type configurationSectionPropertyType);
        object GetPropertyValueObject(Type configurationSectionPropertyType, string configurationProviderKey);
    }
}
