/*
 * Supplies the filter settings used when database commands are written to the audit trail. The
 * factory class resolves an IProvideAuditTrailDbCommandExecutionParametersService from the type
 * resolver on the first Create call and returns that same instance on later calls. A lock with
 * flags checked before and inside it keeps concurrent first calls from resolving it twice. The
 * settings-dependent provider builds parameters that exclude Read operations and entity names
 * prefixed "#" or "@". To these it adds the tables named by the skip services of each configured
 * skipped component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.Infrastructure.DatabaseAuditTrail
{
    internal class AuditTrailDbCommandExecutionParametersFactoryProviderService : IProvideAuditTrailDbCommandExecutionParametersFactoryService
    {
        #region fields

        /// <summary>
        /// Used to resolve the parameters provider lazily on first use instead of receiving it
        /// through the constructor.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;
        private readonly ILoadConfigurationService<TrackingSystemConfiguration>
            _loadTrackingSystemConfigurationService;

        /// <summary>
        /// Null until the first Create call; after that it is assigned once under the lock and then
        /// reused.
        /// </summary>
        private IProvideAuditTrailDbCommandExecutionParametersService _auditTrailDbCommandExecutionParametersProviderService;
        private bool _isInitialized;
        private bool _isInitializing;

        /// <summary>
        /// A private lock object, so only Initialize calls on this instance contend for it.
        /// </summary>
        private readonly object _initializationLocker = new object();

        #endregion

        #region constructors and destructors

        public AuditTrailDbCommandExecutionParametersFactoryProviderService(
            ITypeResolverService typeResolverService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
        }

        #endregion

        #region IProvideAuditTrailDbCommandExecutionParametersFactoryService implementations

        /// <inheritdoc cref="IProvideAuditTrailDbCommandExecutionParametersFactoryService.Create"/>
        public IProvideAuditTrailDbCommandExecutionParametersService Create()
        {
            // Fast path: once initialization is done, Create returns the cached provider without
            // taking the lock.
            if (!_isInitialized)
            {
                Initialize();
            }

            return _auditTrailDbCommandExecutionParametersProviderService;
        }

        #endregion

        #region methods

        private void Initialize()
        {
            // ReSharper disable once InvertIf
            if (!_isInitializing && !_isInitialized)
            {
                // The flags are tested again inside the lock because another thread may have
                // finished initialization between the outer check and acquiring the lock. Without
                // this second check the provider would be resolved twice.
                lock (_initializationLocker)
                {
                    if (!_isInitializing && !_isInitialized)
                    {
                        _isInitializing = true;

                        _isInitializing = false;

                        _auditTrailDbCommandExecutionParametersProviderService = _typeResolverService.Resolve<IProvideAuditTrailDbCommandExecutionParametersService>();

                        // Set last, after Resolve has returned. If Resolve throws, the flag stays
                        // false and the next Create call tries again.
                        _isInitialized = true;
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// <see cref="IProvideAuditTrailDbCommandExecutionParametersService"/>
    /// </summary>
    internal class ConfigurationSettingDependentAuditTrailDbCommandExecutionParametersProviderService : IProvideAuditTrailDbCommandExecutionParametersService
    {
        #region fields

        private readonly ILogger _logger;
        private readonly ITypeResolverService _typeResolverService;

        #endregion

        #region constructors and destructors

        public ConfigurationSettingDependentAuditTrailDbCommandExecutionParametersProviderService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region IProvideAuditTrailDbCommandExecutionParametersService implementations

        /// <summary>
        /// <see cref="AuditTrailConfigurationSettings"/>
        /// </summary>
        public AuditTrailDbCommandExecutionParameters Get(AuditTrailConfigurationSettings auditTrailConfigurationSettings)
        {
            try
            {
                // Starts empty, so null settings, or settings without skipped components, produce
                // an empty entity exclusion list rather than null.
                var auditTrailEntitiesToExclude = new List<string>();

                if (auditTrailConfigurationSettings != null)
                {
                    // The ?? false turns a null SkippedAuditTrailComponents into false, so both
                    // null and empty lists skip the loop.
                    if ((auditTrailConfigurationSettings.SkippedAuditTrailComponents?.Any() ?? false) == true)
                    {
                        foreach (var skippedAuditTrailComponentId in auditTrailConfigurationSettings.SkippedAuditTrailComponents)
                        {
                            // Each component ID is used as a resolution key for an array of skip
                            // services. IDs that cannot be resolved are passed over silently.
                            if (_typeResolverService.IsResolvable<IProvideAuditTrailSkipService[]>(skippedAuditTrailComponentId))
                            {
                                var auditTrailSkipServices = _typeResolverService.Resolve<IProvideAuditTrailSkipService[]>(skippedAuditTrailComponentId);
                                // Null entries are dropped, and the table names from all remaining
                                // services are flattened into one list. For example, two services
                                // returning one name and two names give three names. Duplicates
                                // are kept, so a table named by two components is added twice.
                                var skippedTables = auditTrailSkipServices?.Where(s => s != null)
                                    .SelectMany(s => s.GetSkippedTables())
                                    .ToList();
                                if (skippedTables != null && skippedTables.Any())
                                {
                                    auditTrailEntitiesToExclude.AddRange(skippedTables);
                                }
                            }
                        }
                    }
                }

                // These fixed values do not depend on the settings: Read is the only excluded
                // operation, "#" and "@" are the excluded entity-name prefixes, and no
                // parameter-name prefix is excluded.
                var parametersToExclude = new AuditTrailDbCommandExecutionParameters
                {
                    AuditTrailOperationNamesToExclude = new[]
                        { AuditTrailOperation.Read },
                    AudiTrailEntitiesToExclude = auditTrailEntitiesToExclude,
                    AuditTrailEntityNamePrefixesToExclude = new[] { "#", "@" },
                    AuditTrailParameterNamePrefixesToExclude = Array.Empty<string>(),
                };

                return parametersToExclude;
            }
            catch (Exception exception)
            {
                // The failure is logged and then rethrown with its original stack, so callers
                // still receive the exception.
                _logger.Error(exception, "Failure while providing AudiTrail configuration data");
                throw;
            }
        }

        #endregion
    }
}
