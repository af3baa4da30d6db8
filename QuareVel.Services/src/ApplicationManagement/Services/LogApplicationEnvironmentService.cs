/*
 * Writes a report of the running application to a logger named "Application": product identity,
 * install folders, the provider and masked connection string of three data stores, and the
 * configured tracking system. The constructor resolves each source service only when the type
 * resolver has it registered. A missing service leaves its field null, and
 * LogApplicationEnvironment then skips that section. Any failure while gathering or writing the
 * report is logged as an error and rethrown.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TrackingManagement.Contracts;
using QuareVel.TrackingManagement.Model;
using System;
using System.Data.Common;

namespace QuareVel.ApplicationManagement.Services
{
    internal class LogApplicationEnvironmentService : ILogApplicationEnvironmentService
    {
        private readonly ILogger _logger;

        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        private readonly IApplicationEnvironmentInformationService _applicationEnvironmentInformationService;

        private readonly IProvideDataStoreConnectionInformationService _dataStoreConnectionInformationService;

        /// <summary>
        /// Kept so LogApplicationEnvironment can reload the tracking configuration at log time;
        /// null when no loader is registered.
        /// </summary>
        private readonly ILoadConfigurationService<TrackingSystemConfiguration> _trackingSystemLoadService;

        /// <summary>
        /// Chosen in the constructor by the tracking system ID read at that moment; null when the
        /// loader is missing, the configuration or its ID is null, or no provider is registered
        /// under that ID.
        /// </summary>
        private readonly IProvideCommonTrackingSystemInformationService _trackingSystemNameProviderService;

        public LogApplicationEnvironmentService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            if (typeResolverService == null)
                throw new ArgumentNullException(nameof(typeResolverService));

            // Each optional service uses the same check-then-resolve pattern, so an unregistered
            // service leaves its field null instead of failing construction.
            if (typeResolverService.IsResolvable<IApplicationSystemInformationService>())
            {
                _applicationSystemInformationService = typeResolverService.Resolve<IApplicationSystemInformationService>();
            }

            if (typeResolverService.IsResolvable<IApplicationEnvironmentInformationService>())
            {
                _applicationEnvironmentInformationService = typeResolverService.Resolve<IApplicationEnvironmentInformationService>();
            }

            if (typeResolverService.IsResolvable<IProvideDataStoreConnectionInformationService>())
            {
                _dataStoreConnectionInformationService = typeResolverService.Resolve<IProvideDataStoreConnectionInformationService>();
            }

            if (typeResolverService.IsResolvable<ILoadConfigurationService<TrackingSystemConfiguration>>())
            {
                _trackingSystemLoadService = typeResolverService.Resolve<ILoadConfigurationService<TrackingSystemConfiguration>>();

                // The configuration is loaded during construction only to pick the keyed name
                // provider; an exception from Load propagates out of the constructor.
                var trackingSystemConfiguration = _trackingSystemLoadService.Load();

                var trackingSystemSignature = trackingSystemConfiguration?.TrackingSystemConfigurationId;
                // A null configuration or null ID skips resolution; otherwise the ID is the
                // resolver key, so only a provider registered for that exact ID is picked.
                if (trackingSystemSignature.HasValue && typeResolverService.IsResolvable<IProvideCommonTrackingSystemInformationService>(trackingSystemSignature.Value))
                {
                    _trackingSystemNameProviderService = typeResolverService.Resolve<IProvideCommonTrackingSystemInformationService>(trackingSystemSignature.Value);
                }
            }

            _logger = logFactoryService.Create("Application");
        }

        /// <summary>
        /// Sections are logged in a fixed order: identity, folders, the three data stores, then the
        /// tracking system. A section whose service or returned data is null is left out without
        /// any log entry.
        /// </summary>
        public void LogApplicationEnvironment()
        {
            try
            {
                var applicationInformation = _applicationSystemInformationService?.Get();
                var applicationEnvironmentInformation = _applicationEnvironmentInformationService?.Get();

                if (applicationInformation != null)
                {
                    _logger.Info($"        Application: {applicationInformation.ApplicationTitle}");
                    _logger.Info($"             System: {applicationInformation.ApplicationSystem}");
                    _logger.Info($"           Branding: {applicationInformation.ApplicationBranding}");
                    _logger.Info($"            Version: {applicationInformation.Version}");
                    _logger.Info($"            Release: {applicationInformation.SoftwareRelease}");
                }

                if (applicationEnvironmentInformation != null)
                {
                    _logger.Info($"     Program Folder: {applicationEnvironmentInformation.InstallationFolder}");
                    _logger.Info($"Program Data Folder: {applicationEnvironmentInformation.ProgramDataFolder}");
                }

                // One connection information service is asked once per data store signature; if it
                // is unregistered, all three values are null and every data store section is
                // skipped.
                var patientDataStoreConnectionInformation = _dataStoreConnectionInformationService?.Load(Signatures.DataStorePatientAndTests);
                var configurationDataStoreConnectionInformation = _dataStoreConnectionInformationService?.Load(Signatures.DataStoreConfigurations);
                var auditTrailDataStoreConnectionInformation = _dataStoreConnectionInformationService?.Load(Signatures.DataStoreAuditTrail);

                if (patientDataStoreConnectionInformation != null)
                {
                    _logger.Info($"            Patient Data Store Provider ID: {patientDataStoreConnectionInformation.ProviderId}");
                    _logger.Info($"      Patient Data Store Connection String: {MaskConnectionString(patientDataStoreConnectionInformation.ConnectionString)}");
                }

                if (configurationDataStoreConnectionInformation != null)
                {
                    _logger.Info($"      Configuration Data Store Provider ID: {configurationDataStoreConnectionInformation.ProviderId}");
                    _logger.Info($"Configuration Data Store Connection String: {MaskConnectionString(configurationDataStoreConnectionInformation.ConnectionString)}");
                }

                if (auditTrailDataStoreConnectionInformation != null)
                {
                    _logger.Info($"         AuditTrail Data Store Provider ID: {auditTrailDataStoreConnectionInformation.ProviderId}");
                    _logger.Info($"   AuditTrail Data Store Connection String: {MaskConnectionString(auditTrailDataStoreConnectionInformation.ConnectionString)}");
                }

                // Tracking details depend on configuration data store information being present.
                // The configuration is loaded again here, so the logged ID comes from this load
                // while the name provider stays the one picked at construction.
                if (configurationDataStoreConnectionInformation != null)
                {
                    var trackingSystemConfiguration = _trackingSystemLoadService?.Load();
                    if (trackingSystemConfiguration != null)
                    {
                        _logger.Info($"  Tracking System ID: {trackingSystemConfiguration.TrackingSystemConfigurationId}");
                        if (_trackingSystemNameProviderService != null)
                        {
                            _logger.Info($"Tracking System Name: {_trackingSystemNameProviderService.GetName()}");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace for callers after
                // the error has been logged.
                _logger.Error(exception, "Failure while logging application environment.");
                throw;
            }
        }

        /// <summary>
        /// A null or empty input comes back unchanged. Otherwise the string is parsed into
        /// key/value pairs and the Password and Pwd values are replaced; for example
        /// "Server=db;Password=secret" comes back with Password=*****.
        /// </summary>
        private static string MaskConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;

            try
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                // DbConnectionStringBuilder compares keys without regard to case, so password or
                // PWD also match.
                foreach (var key in new[] { "Password", "Pwd" })
                {
                    if (builder.ContainsKey(key))
                        builder[key] = "*****";
                }

                // The result is rebuilt from the parsed pairs, so its formatting can differ from
                // the input even when nothing was masked.
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                // Setting ConnectionString throws ArgumentException for text that does not parse
                // as key/value pairs; a fixed placeholder is returned so that text never reaches
                // the log.
                return "<unreadable connection string>";
            }
        }
    }
}
