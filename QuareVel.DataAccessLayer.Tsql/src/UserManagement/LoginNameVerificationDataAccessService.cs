/*
 * Counts how many stored users already carry a given login name, optionally leaving one user's own
 * row out of the count. Both public methods obtain a started database data store and let
 * GetDbCommand build a parameterized SELECT COUNT(*) against the table that the schema information
 * service maps to User. They then read the single integer result and return it, or 0 when no row
 * comes back. Failures inside the try are logged under the shared logger name and rethrown
 * unchanged, so callers still receive the original exception.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.UserManagement.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Extensions.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    // ######################################################################
    /// <summary>
    /// This <see langword="class"/> check on login name usage.
    /// </summary>
    // ######################################################################
    internal class LoginNameVerificationDataAccessService
        : IVerifyDuplicateLoginNameDataAccessService
    {
        /// <summary>
        /// Created once from the log factory with the assembly-wide logger name and used only in
        /// the catch blocks of the two public methods.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Resolved in the constructor and never replaced; GetDbCommand takes the table name and
        /// the column mapped to LoginName for User from it.
        /// </summary>
        private readonly IProvideSchemaInformationService _schemaInformationService;
        /// <summary>
        /// Supplies TrimWhiteSpaces, which is applied to the assembled SQL text before the command
        /// object is created.
        /// </summary>
        private readonly IProvideStringExtensionsService _stringService;

        // ######################################################################
        /// <summary>
        /// This is the constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// typeResolverService
        /// or
        /// logFactoryService
        /// or
        /// dataStoreFactoryService
        /// or
        /// stringService
        /// </exception>
        // ######################################################################
        public LoginNameVerificationDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ITypeResolverService typeResolverService,
            IProvideStringExtensionsService stringService)
        {
            // The type resolver is checked but not stored, because it is needed only once to
            // resolve the schema information service below.
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));

            // Uses the same DataStoreConfigurations key that both public methods pass to the data
            // store factory, so the schema lookup and the query execution are keyed alike.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        // ######################################################################
        /// <summary>
        /// This method gets the number of users with a special login name without check on user identifier.
        /// </summary>
        /// <param name="loginName">
        /// The expected login name.
        /// </param>
        /// <returns>
        /// The number of users with a special login name.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="loginName"></paramref> is <see langword="null"/>, empty or a white space.</exception>
        // ######################################################################
        public int GetNumberOfLoginNameInUse(string loginName, Guid? userIdOwner = null)
        {
            // The store is obtained outside the try, so a failure while starting it propagates
            // without being logged by this method.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // The argument checks live in GetDbCommand, which runs inside the try; a null or
                // blank login name is therefore logged as a failure before its
                // ArgumentNullException is rethrown.
                var dbCommand = GetDbCommand(databaseStoreService, loginName, userIdOwner);

                // The query yields one COUNT(*) value, which the simple entities provider returns
                // as a sequence of int that is materialized here.
                var resultKeys = databaseStoreService
                    .GetSimpleEntitiesProviderService<int>()
                    .Get(dbCommand)
                    .ToArray();

                // Takes the first value and falls back to 0 for an empty result. Example: a name
                // used by two users with no owner given yields [2], so 2 is returned.
                int selectionResult = resultKeys.Any()
                    ? resultKeys.ElementAt(0)
                    : 0;

                return selectionResult;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while checking for duplicate login name.");
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        // ######################################################################
        /// <summary>
        /// This method gets the number of users with a special login name without check on user identifier asynchronously.
        /// </summary>
        /// <param name="loginName">The expected login name.</param>
        /// <param name="cancellationToken">The cancellation token for async operation.</param>
        /// <returns>
        /// The number of users with a special login name.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="loginName"></paramref> is <see langword="null"/>, empty or a white space.</exception>
        // ######################################################################
        public async Task<int> GetNumberOfLoginNameInUseAsync(string loginName, Guid? userIdOwner, CancellationToken cancellationToken)
        {
            // Same flow as the synchronous method; only the query execution is awaited and
            // receives the cancellation token.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var dbCommand = GetDbCommand(databaseStoreService, loginName, userIdOwner);

                var resultKeys = (await databaseStoreService
                    .GetSimpleEntitiesProviderService<int>()
                    .GetAsync(dbCommand, cancellationToken))
                    .ToArray();

                int selectionResult = resultKeys.Any()
                    ? resultKeys.ElementAt(0)
                    : 0;

                return selectionResult;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while checking for duplicate login name async.");
                throw;
            }
        }

        /// <summary>
        /// Builds the counting command for both public methods. A login name that is null, empty or
        /// only whitespace raises ArgumentNullException before any parameter is created.
        /// </summary>
        private IDbCommand GetDbCommand(
            IProvideDatabaseDataStoreService databaseStoreService,
            string loginName,
            Guid? userIdOwner)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (string.IsNullOrWhiteSpace(loginName))
            {
                throw new ArgumentNullException(nameof(loginName));
            }

            // Table metadata for User: Name gives the table to query and GetColumnName translates
            // the LoginName property into its stored column name.
            var databaseTable = _schemaInformationService[typeof(User)];

            List<IDbDataParameter> parameterCollection = new List<IDbDataParameter>();

            // The login name always travels as a Unicode string parameter and is never spliced
            // into the SQL text.
            IDbDataParameter parameterLoginName = databaseStoreService
                .GetDbCommandParameterService()
                .Create("@WhereLoginName", loginName,
                    false, PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.StringUnicode, null, ParameterDirection.Input);
            parameterCollection.Add(parameterLoginName);

            // The id parameter is created even without an owner, but it is added to the collection
            // and referenced in the text only when userIdOwner has a value, so both of those
            // checks must stay in step.
            IDbDataParameter parameterWhereId = databaseStoreService
                .GetDbCommandParameterService()
                .Create("@WhereId", userIdOwner,
                    true, PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.Guid, null, ParameterDirection.Input);

            if (userIdOwner.HasValue)
            {
                parameterCollection.Add(parameterWhereId);
            }

            StringBuilder sqlCommandText = new StringBuilder();
            // The alias U is shared by every WHERE condition appended below.
            sqlCommandText.Append($"SELECT COUNT(*) FROM [{databaseTable.Name}] AS U");
            sqlCommandText.Append($" WHERE U.{databaseTable.GetColumnName("LoginName")} = {parameterLoginName.ParameterName}");

            // With an owner, that user's own row is left out. Example: rows A and B both use the
            // name; passing A as owner counts 1, passing no owner counts 2. The id column is
            // written literally as Id, not through the schema mapping.
            if (userIdOwner.HasValue)
            {
                sqlCommandText.Append($" AND U.Id <> {parameterWhereId.ParameterName}");
            }

            string sqlCommandPlain = _stringService.TrimWhiteSpaces(sqlCommandText.ToString());

            // The parameter array holds one entry without an owner and two with one, matching the
            // placeholders in the command text.
            var dbCommand = databaseStoreService
                .GetDbCommandCreationService()
                .Create(sqlCommandPlain, CommandType.Text,
                    null, null, parameterCollection.ToArray());

            // Binds the new command to the data store obtained by the caller before it is handed
            // back for execution.
            databaseStoreService.AssignTransactionOrConnection(dbCommand);

            return dbCommand;
        }
    }
}
