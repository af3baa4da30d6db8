namespace QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor
{
    using QuareVel.Kernel.Extensions.JsonConfiguration.PropertyValueProcessor.Contracts;
    using System;

    /// <summary>
    /// Processes configuration properties requested from the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/> as classes.
    /// </summary>
    public class ClassPropertyValueProcessor : IPropertyValueProcessor
    {
        private readonly Func<Type, string, Object> _loadSectionObjectFromConfigurationDelegate;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassPropertyValueProcessor"/> class.
        /// </summary>
        /// <param name="loadSectionObjectFromConfigurationDelegate">A delegate that will be invoked to return an instance of the requested configuration property class.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="loadSectionObjectFromConfigurationDelegate"/> is a null reference (Nothing in Visual Basic).</exception>
        public ClassPropertyValueProcessor(Func<Type, string, Object> loadSectionObjectFromConfigurationDelegate)
        {
            // A null delegate is rejected here so that a missing loader fails at construction
            // rather than during the first nested load.
            if (loadSectionObjectFromConfigurationDelegate == null)
                throw new ArgumentNullException(nameof(loadSectionObjectFromConfigurationDelegate));

            _loadSectionObjectFromConfigurationDelegate = loadSectionObjectFromConfigurationDelegate;
        }

        /// <summary>
        /// Determines if this class can return a property of the passed in <paramref name="configurationSectionPropertyType"/>.
        /// <para/>
        /// This method only returns a success if this class is intended to provide properties of the Class type.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The property type to test.</param>
        /// <returns><see langword="True"/> if this class can return a property of the passed in <paramref name="configurationSectionPropertyType"/>, otherwise <see langword="false"/>.</returns>
        public bool CanGetPropertyValueObject(Type configurationSectionPropertyType)
        {
            // Any reference type is accepted, including strings and arrays. This is why this
            // processor must come after the others in the chain.
            return configurationSectionPropertyType.IsClass;
        }

        /// <summary>
        /// Uses <see cref="_loadSectionObjectFromConfigurationDelegate"/> to return an instance of the requested configuration property class.
        /// </summary>
        /// <param name="configurationSectionPropertyType">The property type to be returned.</param>
        /// <param name="configurationProviderKey">An ordered and delimited key linking all parent elements to the requested element.</param>
        /// <returns>An instance of the <paramref name="configurationSectionPropertyType"/> typed retrieved from the payload of the underlying <see cref="Microsoft.Extensions.Configuration.Json.JsonConfigurationProvider"/>.</returns>
        /// <exception cref="LoadFileConfigurationException">When the configuration could not be loaded due to an exception/error.</exception>
        public object GetPropertyValueObject(Type configurationSectionPropertyType, string configurationProviderKey)
        {
            // Recurses with the property's full key as the new parent path, so nested objects use
            // paths such as "Root:Child:Leaf". A class that appears in its own properties keeps
            // recursing as long as the JSON nests that deep.
            return _loadSectionObjectFromConfigurationDelegate.Invoke(configurationSectionPropertyType, configurationProviderKey);
        }
    }
}
