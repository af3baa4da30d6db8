using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement
{
    /// <summary>
    ///   Implementation of <see cref="IVerifyUserProfileExistenceDataAccessService"/> using SQL databases.
    /// </summary>
    internal class VerifyUserProfileExistenceDataAccessService : IVerifyUserProfileExistenceDataAccessService
    {
        #region Fields

        /// <summary>
        ///   The logging service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        ///   A service for providing support for data stores.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="VerifyUserProfileExistenceDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The service for creating loggers.</param>
        /// <param name="dataStoreFactoryService">A service for providing support for data stores.</param>
        public VerifyUserProfileExistenceDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region IVerifyUserProfileExistenceDataAccessService implementation

        /// <summary>
        ///   Gets the IDs of profiles available in the store.
        /// </summary>
        /// <returns>The <see cref="HashSet{T}"/> of IDs <see cref="Guid"/>.</returns>
        public HashSet<Guid> GetProfileIds()
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand loadUserProfileCommand = GetLoadProfileCommand(databaseStoreService);

                // Results are returned as a HashSet, so duplicate IDs collapse and membership
                // checks on the returned set are fast.
                IProvideHashSetService<Guid> entitiesProviderService = databaseStoreService.GetHashsetProviderService<Guid>();
                HashSet<Guid> profileIds = entitiesProviderService.Get(loadUserProfileCommand);

                return profileIds;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading user profiles.");
                throw;
            }
        }

        /// <summary>
        ///   Gets the IDs of profiles available in the store.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to observe while waiting for the task to complete.</param>
        /// <returns>The <see cref="HashSet{T}"/> of IDs <see cref="Guid"/>.</returns>
        public async Task<HashSet<Guid>> GetProfileIdsAsync(CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand loadUserProfileCommand = GetLoadProfileCommand(databaseStoreService);

                IProvideHashSetService<Guid> entitiesProviderService = databaseStoreService.GetHashsetProviderService<Guid>();
                HashSet<Guid> profileIds = await entitiesProviderService.GetAsync(loadUserProfileCommand, cancellationToken);

                return profileIds;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading user profiles.");
                throw;
            }
        }
        #endregion

        #region Non-public methods

        /// <summary>
        ///   Gets the load <see cref="UserProfile"/> <see cref="IDbCommand"/>.
        /// </summary>
        /// <param name="databaseStoreService">The <see cref="IProvideDatabaseDataStoreService"/> for accessing database data.</param>
        private IDbCommand GetLoadProfileCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            IProvideDataManipulationCommandService<UserProfile> dmlService = databaseStoreService.GetDataManipulationService<UserProfile>();
            // Only the Id column is selected, so no other profile data is read.
            IDbCommand loadUserProfileCommand = dmlService.UseColumn(up => up.Id).GetSelectCommand(databaseStoreService);

            return loadUserProfileCommand;
        }
        #endregion
    }
}
