using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement.AccessPermissionAssociations
{
    /// <summary>
    ///   Data access service for adding <see cref="ProfileAccessPermissionAssociation"/>s.
    /// </summary>
    internal class ProfileAccessPermissionAssociationAddDataAccessService : IAddProfileAccessPermissionAssociationDataAccessService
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
        ///   Initializes a new instance of the <see cref="ProfileAccessPermissionAssociationAddDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The service for creating loggers.</param>
        /// <param name="dataStoreFactoryService">A service for providing support for data stores.</param>
        public ProfileAccessPermissionAssociationAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region IAddProfileAccessPermissionAssociationDataAccessService implementation

        /// <summary>
        ///   Add a new given <paramref name="association"/>.
        /// </summary>
        /// <param name="association">The <see cref="ProfileAccessPermissionAssociation"/> to add.</param>
        public void AddProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association)
        {
            if (association == null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand dbCommand = GetDbCommand(databaseStoreService, association);

                IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();

                // The affected row count is ignored; an insert that fails shows up only as an
                // exception from the execution service.
                dbCommandExecutionService.ExecuteNonQuery(dbCommand);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while storing new ProfileAccessPermissionAssociation.");
                throw;
            }
        }

        /// <summary>
        ///   Adds a new given <paramref name="association"/>.
        /// </summary>
        /// <param name="association">The <see cref="ProfileAccessPermissionAssociation"/> to add.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to observe while waiting for the task to complete.</param>
        public async Task AddProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken)
        {
            if (association == null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand dbCommand = GetDbCommand(databaseStoreService, association);

                IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();

                await dbCommandExecutionService.ExecuteNonQueryAsync(dbCommand, cancellationToken);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while storing new ProfileAccessPermissionAssociation async.");
                throw;
            }
        }
        #endregion

        #region Non-public methods

        /// <summary>
        ///   Gets the insert <see cref="ProfileAccessPermissionAssociation"/> <see cref="IDbCommand"/>.
        /// </summary>
        /// <param name="databaseStoreService">The <see cref="IProvideDatabaseDataStoreService"/> for accessing database data.</param>
        /// <param name="association">The Profile Access Permission Association to store.</param>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, ProfileAccessPermissionAssociation association)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (association == null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            IProvideDataManipulationCommandService<ProfileAccessPermissionAssociation> dmlService = databaseStoreService.GetDataManipulationService<ProfileAccessPermissionAssociation>();
            // All columns, including the key, are written, so the caller must fill in every value,
            // identifiers included, before adding.
            IDbCommand addProfileAccessPermissionAssociationCommand = dmlService.UseAllColumns()
                                                                                .GetInsertCommand(databaseStoreService, association);

            return addProfileAccessPermissionAssociationCommand;
        }

        #endregion
    }
}
