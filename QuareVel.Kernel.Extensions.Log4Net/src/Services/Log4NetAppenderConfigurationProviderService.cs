using System;
using System.Collections.Generic;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Configuration.Contracts.Services;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Kernel.Extensions.Log4Net.ConfigurationSettings;
using QuareVel.Kernel.Extensions.Log4Net.Contracts;
using QuareVel.Kernel.Extensions.Log4Net.Contracts.Services;

namespace QuareVel.Kernel.Extensions.Log4Net.Services
{
    /// <summary>
    ///     Type representing the class <see cref="Log4NetAppenderConfigurationProviderService"/>.
    /// </summary>
    public class Log4NetAppenderConfigurationProviderService : ILog4NetAppenderConfigurationProviderService
    {
        /// <summary>
        ///     The required services.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        ///     The <see cref="Log4NetConfigurationSettings"/> load service.
        /// </summary>
        private readonly ILoadConfigurationService<Log4NetConfigurationSettings> _loadConfigurationService;

        /// <summary>
        ///     Constructor to inject required services.
        /// </summary>
        /// <param name="typeResolverService">The <see cref="ITypeResolverService"/> to resolve <see cref="ILog4NetAppenderConfiguration"/>.</param>
        /// <param name="loadConfigurationService">The <see cref="Log4NetConfigurationSettings"/> load service.</param>
        public Log4NetAppenderConfigurationProviderService([NotNull] ITypeResolverService typeResolverService, [NotNull] ILoadConfigurationService<Log4NetConfigurationSettings> loadConfigurationService)
        {
            // Validate.
            if (typeResolverService == null)
                throw new ArgumentNullException(nameof(typeResolverService));
            // Both services are needed at call time, so a null is rejected here rather than
            // failing later during GetAppenderConfigurations.
            if (loadConfigurationService == null)
                throw new ArgumentNullException(nameof(loadConfigurationService));

            // Assign fields.
            _typeResolverService = typeResolverService;
            _loadConfigurationService = loadConfigurationService;
        }

        /// <inheritdoc />
        public IEnumerable<ILog4NetAppenderConfiguration> GetAppenderConfigurations()
        {
            // Create a list of appender configurations.
            IList<ILog4NetAppenderConfiguration> appenderConfigurations = new List<ILog4NetAppenderConfiguration>();

            // Load the configuration.
            string[] appenders = this._loadConfigurationService.Load()?.AppenderNames;
            // A missing settings file or missing AppenderNames returns null rather than an empty
            // list; callers must treat null as "configure nothing". An empty array yields an empty
            // list.
            if (appenders == null)
                return null;

            // Each configured name is used as the registration key, so it must match a keyed
            // registration such as the console or rolling file appender names in Constants.
            // Duplicate names resolve and add the same appender configuration more than once.
            foreach (string appenderName in appenders)
                // Create the appender configuration.
                appenderConfigurations.Add(this._typeResolverService.Resolve<ILog4NetAppenderConfiguration>(appenderName));

            // Return the appender configurations.
            return appenderConfigurations;
        }
    }
}
