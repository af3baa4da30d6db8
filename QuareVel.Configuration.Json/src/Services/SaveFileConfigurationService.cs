/*
 * Writes one configuration object back into an existing JSON file: the whole file is read as a
 * JSON object, the top-level property named after the type name of T is replaced with a
 * serialization of the given object, and the file is rewritten indented. Other top-level sections
 * are kept. Any failure is logged and rethrown.
 */
using System;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using QuareVel.Configuration.Json.Model;

using QuareVel.Configuration.Contracts.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Configuration.Json.Services
{
    /// <inheritdoc />
    internal class SaveFileConfigurationService<T> : ISaveConfigurationService<T>
        where T : class, new()
    {
        /// <summary>
        /// The configuration file name.
        /// </summary>
        private readonly string _configurationFileName;
        /// <summary>
        /// the logger service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logFactoryService">The <see cref="ILogFactoryService"/> to use to get the logger service.</param>
        /// <param name="fileName">Configuration file path.</param>
        public SaveFileConfigurationService(ILogFactoryService logFactoryService, string? fileName = null)
        {
            ArgumentNullException.ThrowIfNull(logFactoryService, nameof(logFactoryService));
            _logger = logFactoryService.Create(Constants.ConfigurationLoggerName);
            // For a type named AppSettings and no file name, this gives "AppSettings.json",
            // resolved against the current directory.
            _configurationFileName = string.IsNullOrEmpty(fileName) ? typeof(T).Name + Constants.DefaultConfigurationFileExtension : fileName;
        }

        /// <summary>
        /// Saves the configuration section to the file.
        /// </summary>
        /// <param name="configuration">Object to save.</param>
        public void Save(T configuration)
        {
            try
            {
                JObject configurationObject;
                using (StreamReader file = File.OpenText(_configurationFileName))
                using (JsonTextReader reader = new JsonTextReader(file))
                {
                    // The cast throws if the file's root is not a JSON object; the catch below
                    // logs and rethrows that.
                    configurationObject = (JObject)JToken.ReadFrom(reader);
                }

                Type configurationSectionType = typeof(T);
                string configurationSectionObjectName = configurationSectionType.Name;
                // Removing first lets the following Add succeed, since JObject.Add throws when the
                // property name already exists; the section then ends up last in the file.
                configurationObject.Remove(configurationSectionObjectName);
                JToken configurationSectionObjecToken = JToken.FromObject(configuration);
                configurationObject.Add(configurationSectionObjectName, configurationSectionObjecToken);
                // The reader above is disposed before this writer opens and truncates the same
                // path.
                using (StreamWriter newFile = new StreamWriter(_configurationFileName))
                using (JsonTextWriter writer = new JsonTextWriter(newFile) { Formatting = Formatting.Indented })
                {
                    configurationObject.WriteTo(writer);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while saving configuration of type {typeof(T)}");
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
