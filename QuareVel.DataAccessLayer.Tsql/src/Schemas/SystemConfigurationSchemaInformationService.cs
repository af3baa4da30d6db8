/*
 * Builds the table definition for SystemConfiguration once and stores it, keyed by entity type, in
 * the base class's table dictionary. Id is the primary key, Key is required with length 255,
 * ComponentId is optional, and Value gets length int.MaxValue. Initialize uses a check, then a
 * lock, then a second check, so concurrent first calls build the definition only once.
 */
using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.Schemas
{
    /// <summary>
    /// Provides database schema for system configuration.
    /// </summary>
    internal class SystemConfigurationSchemaInformationService : ProvideSchemaInformationServiceBase
    {
        private readonly ICreateDatabaseSchemaDefinitionService<SystemConfiguration> _systemConfigurationSchemaDefinitionService;

        /// <summary>
        /// Set to true only inside the lock and only after the table has been added.
        /// </summary>
        private bool _isInitialized;
        private readonly object _isInitializedLocker = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemConfigurationSchemaInformationService" /> class.
        /// </summary>
        /// <param name="systemConfigurationSchemaDefinitionService">The system configuration schema definition service.</param>
        /// <exception cref="System.ArgumentNullException">systemConfigurationSchemaDefinitionService</exception>
        public SystemConfigurationSchemaInformationService(ICreateDatabaseSchemaDefinitionService<SystemConfiguration> systemConfigurationSchemaDefinitionService)
        {
            _systemConfigurationSchemaDefinitionService = systemConfigurationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(systemConfigurationSchemaDefinitionService));
        }

        /// <summary>
        /// Initializes the needed database table definitions.
        /// </summary>
        protected override void Initialize()
        {
            // Fast path that avoids taking the lock once initialization has finished.
            if (_isInitialized) 
                return;

            lock (_isInitializedLocker)
            {
                // Another thread may have finished while this one waited for the lock. Without
                // this second check, the definition would be built again and Add would be called a
                // second time for the same type key.
                if (_isInitialized)
                    return;

                // Create the table configuration
                var systemConfigurationTable = _systemConfigurationSchemaDefinitionService
                    .CreateTableUsingPropertyNames("SystemConfiguration")
                    .SetPrimaryKey("PK_SystemConfiguration", sc => sc.Id)
                    
                    .MapColumnIsRequired(sc => sc.ComponentId, false)
                    .MapColumnIsRequired(sc => sc.Key, true)
                    
                    .MapColumnDataLength(sc => sc.Key, 255)
                    .MapColumnDataLength(sc => sc.Value, int.MaxValue)

                    .Get();

                // Only the finished definition returned by Get is added.
                DatabaseTablesDictionary.Value.Add(typeof(SystemConfiguration), systemConfigurationTable);

                // Mark as initialized
                _isInitialized = true;
            }
        }
    }
}
