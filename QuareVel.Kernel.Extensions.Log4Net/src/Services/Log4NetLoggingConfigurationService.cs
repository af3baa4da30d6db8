/*
 * Wires log4net's root logger for the calling assembly's repository. It asks the provider service
 * for the configured appender objects, attaches each to the root, then sets the root level from a
 * trace switch and marks the hierarchy as configured. When the provider returns null, as it does
 * when no appender names are loaded, the method returns before touching the level or the
 * Configured flag.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Kernel.Extensions.Log4Net.Contracts;
using QuareVel.Kernel.Extensions.Log4Net.Contracts.Services;

namespace QuareVel.Kernel.Extensions.Log4Net.Services
{
    /// <summary>
    ///     Type representing the Log4Net logging configuration service.
    /// </summary>
    public class Log4NetLoggingConfigurationService : IConfigureLoggingService
    {
        /// <summary>
        ///     The appender configuration provider service.
        /// </summary>
        private readonly ILog4NetAppenderConfigurationProviderService _appenderConfigurationProviderService;

        /// <summary>
        ///     Constructor to inject required services.
        /// </summary>
        /// <param name="appenderConfigurationProviderService">The appender configuration provider service.</param>
        public Log4NetLoggingConfigurationService([NotNull] ILog4NetAppenderConfigurationProviderService appenderConfigurationProviderService)
        {
            // Validate.
            if (appenderConfigurationProviderService == null)
                throw new ArgumentNullException(nameof(appenderConfigurationProviderService));

            // Assign fields.
            this._appenderConfigurationProviderService = appenderConfigurationProviderService;
        }

        /// <inheritdoc />
        public void Configure()
        {
            // Prepare.
            TraceSource informationSource = new TraceSource("GlobalTracer", SourceLevels.Verbose);

            // Setup level conversion.
            Func<SourceLevels, Level> converter = (level) =>
                                                  {
                                                      // Maps a System.Diagnostics SourceLevels value to a
                                                      // log4net Level; any value not listed here falls
                                                      // back to Level.Debug.
                                                      switch (level)
                                                      {
                                                          case SourceLevels.All:
                                                              return Level.All;
                                                          case SourceLevels.Off:
                                                              return Level.Off;
                                                          case SourceLevels.Critical:
                                                              return Level.Critical;
                                                          case SourceLevels.Error:
                                                              return Level.Error;
                                                          case SourceLevels.Warning:
                                                              return Level.Warn;
                                                          case SourceLevels.Information:
                                                              return Level.Info;
                                                          // For the SourceLevels.Verbose given to the
                                                          // TraceSource constructor, this branch gives the
                                                          // root logger Level.Verbose.
                                                          case SourceLevels.Verbose:
                                                              return Level.Verbose;
                                                          case SourceLevels.ActivityTracing:
                                                              return Level.Trace;
                                                      }
                                                      return Level.Debug;
                                                  };
            
            // Configure appenders.
            Hierarchy hierarchy = (Hierarchy) LogManager.GetRepository(Assembly.GetCallingAssembly());
            // Appender names are read from settings on this call, and each one is resolved from
            // the container by name, so the appender instances are created or fetched here.
            var appenderConfigurations = this._appenderConfigurationProviderService.GetAppenderConfigurations();
            // An empty list, unlike null, continues past this check and still sets the level and
            // the Configured flag.
            if (appenderConfigurations == null)
                return;

            // Appenders are attached to the root, so loggers in this repository that keep default
            // additivity write to every one of them.
            foreach (ILog4NetAppenderConfiguration appenderConfiguration in appenderConfigurations)
                hierarchy.Root.AddAppender(appenderConfiguration.Appender);

            // Set root logger level, e.g. the most verbose setting that is supported.
            hierarchy.Root.Level = converter(informationSource.Switch.Level);
            // Configured is set last, after the appenders and the level are in place, to mark the
            // repository as set up programmatically.
            hierarchy.Configured = true;
        }
    }
}
