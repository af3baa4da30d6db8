/*
 * Returns the Ids of active users whose profile carries a given access permission with a given
 * flag value. Load and LoadAsync each obtain a started database store and have GetDbCommand build
 * a hand-written T-SQL join between the User table and the profile access permission association
 * table. They then read the single Id column through a simple Guid entities provider. Table and
 * column names come from the two data manipulation services' schemas, and the command is tied to
 * the store's connection and transaction. Errors are logged with a method-specific message and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using System.Threading.Tasks;
using System.Threading;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    internal class LoadUserIdsByProfileAccessPermissionService : ILoadUserIdsByProfileAccessPermissionService
    {
        #region Private properties

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        #endregion

        #region Constructor

        public LoadUserIdsByProfileAccessPermissionService(
          ILogFactoryService logFactoryService,
          IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Public methods

        public IEnumerable<Guid> Load(Guid accessPermission, Boolean hasPermission)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var dbCommand = GetDbCommand(databaseStoreService, accessPermission, hasPermission);

                var entitiesProviderService = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
                var result = entitiesProviderService.Get(dbCommand);

                // No ToArray is applied here; the sequence from Get goes back to the caller as it
                // is.
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading users having a specific access permission.");
                throw;
            }
        }

        public async Task<IEnumerable<Guid>> LoadAsync(Guid accessPermission, Boolean hasPermission, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var dbCommand = GetDbCommand(databaseStoreService, accessPermission, hasPermission);

                var entitiesProviderService = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
                var result = await entitiesProviderService.GetAsync(dbCommand, cancellationToken);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading users having a specific access permission (async).");
                throw;
            }
        }

        #endregion

        #region Private methods

        private IDbCommand GetDbCommand(
            IProvideDatabaseDataStoreService databaseStoreService,
            Guid accessPermissionId,
            Boolean hasPermission)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            // Short aliases are reused in every column reference, so renaming one means changing
            // each fragment that uses it.
            var user = "U";
            var userAccessPermission = "UAP";

            var userDmlService = databaseStoreService.GetDataManipulationService<QuareVel.UserManagement.Model.User>();
            var profileAccessPermissionAssociationDmlService = databaseStoreService.GetDataManipulationService<ProfileAccessPermissionAssociation>();

            // The schemas map model property names such as "ProfileId" to real column names and
            // supply the table names, so the SQL follows the entity mappings.
            var profileAccessPermissionAssociationSchema = profileAccessPermissionAssociationDmlService.GetSchema();
            var userSchema = userDmlService.GetSchema();

            var stringBuilder = new StringBuilder();

            // Only the Id column is selected, matching the Guid element type requested from the
            // entities provider.
            stringBuilder.Append($"SELECT {user}.{userSchema.GetColumnName("Id")}");
            // Each fragment starts with a space so keywords and names don't run together when the
            // fragments are joined.
            stringBuilder.Append($" FROM [{userSchema.Name}] {user}");
            stringBuilder.Append($" INNER JOIN [{profileAccessPermissionAssociationSchema.Name}] {userAccessPermission}");
            stringBuilder.Append($"    ON {userAccessPermission}.{profileAccessPermissionAssociationSchema.GetColumnName("ProfileId")} = {user}.{userSchema.GetColumnName("ProfileId")}");
            // The Guid is written into the text in its default string form, hyphenated hex inside
            // single quotes, rather than as a parameter.
            stringBuilder.Append($"   AND {userAccessPermission}.{profileAccessPermissionAssociationSchema.GetColumnName("AccessPermissionId")} = '{accessPermissionId}'");
            // True becomes 1 and false becomes 0, so hasPermission false selects users whose
            // association has the flag cleared.
            stringBuilder.Append($"   AND {userAccessPermission}.{profileAccessPermissionAssociationSchema.GetColumnName("AccessPermissionFlag")} = {(hasPermission ? 1 : 0)}");
            // Inactive users are excluded whatever their permission.
            stringBuilder.Append($" WHERE {user}.{userSchema.GetColumnName("IsActive")} = 1");

            var sqlCommand = stringBuilder.ToString();
            // The command type is Text because the statement is raw SQL, not a procedure name.
            var result = databaseStoreService.GetDbCommandCreationService().Create(sqlCommand, CommandType.Text, null, null);
            // The connection and transaction come from the same store, so the query runs alongside
            // other work on that store.
            result.Connection = databaseStoreService.GetDbConnection();
            result.Transaction = databaseStoreService.GetDbTransaction();

            return result;
        }

        #endregion
    }
}
