/*
 * Answers whether a predefined comment is referenced by at least one audiology test, in a blocking
 * and an awaitable variant. Each call starts the patient-and-tests data store and runs Initialize.
 * Initialize caches the schemas of the comment association table and the audiology test
 * information table once per instance. The query is a parameterised SELECT COUNT(*) over the inner
 * join of those tables for the given comment ID, and any count other than zero means the comment
 * is in use. Failures are logged and rethrown.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;

namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentManagement
{
    internal class VerifyPredefinedCommentUsedByAudiologyTestDataAccessService : IVerifyPredefinedCommentUsedByAudiologyTestDataAccessService
    {
        #region Fields

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        private readonly ILogger _logger;

        /// <summary>
        /// Resolved for the patient-and-tests configuration, the same one the query methods start.
        /// Both table lookups therefore describe the database that is queried.
        /// </summary>
        private readonly IProvideSchemaInformationService _audiologyTestSchemaInformationService;

        private readonly object _initializationLocker = new();

        private readonly IProvideStringExtensionsService _stringService;

        /// <summary>
        /// Schema of the association table, set by Initialize and null until then. GetQueryCommand
        /// reads it for the table name and for three columns.
        /// </summary>
        private IDatabaseTable _predefinedCommentAssociationTable;

        private IDatabaseTable _audiologyTestInformationTable;

        private bool _isInitialized;

        #endregion

        #region Constructors and Destructors

        public VerifyPredefinedCommentUsedByAudiologyTestDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService
            , IProvideStringExtensionsService stringService)
        {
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

            _audiologyTestSchemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        public bool IsPredefinedCommentUsedByAnyAudiologyTest(Guid predefinedCommentId)
        {
            // Started outside the try block, so a failure to start the data store is not logged
            // here.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                Initialize();

                var loadCommand = GetQueryCommand(databaseStoreService, predefinedCommentId);

                var executeDbCommandService = databaseStoreService.GetDbCommandExecutionService();
                // A null scalar counts as zero. COUNT(*) returns an int in T-SQL, so the unboxing
                // cast matches. Example: two association rows for this comment that each join one
                // test row give 2, which maps to true.
                var result = (int)(executeDbCommandService.ExecuteScalar(loadCommand) ?? 0);

                return result != 0;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while querying number of predefined comments by audiology test.");
                throw;
            }
        }

        public async Task<bool> IsPredefinedCommentUsedByAnyAudiologyTestAsync(Guid predefinedCommentId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                Initialize();

                var loadCommand = GetQueryCommand(databaseStoreService, predefinedCommentId);

                var executeDbCommandService = databaseStoreService.GetDbCommandExecutionService();
                // The awaited scalar is handled the same way as in the blocking variant: null
                // becomes 0, and any non-zero count means in use.
                var result = (int)(await executeDbCommandService.ExecuteScalarAsync(loadCommand, cancellationToken) ?? 0);

                return result != 0;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while querying number of predefined comments by audiology test async.");
                throw;
            }
        }

        /// <summary>
        /// Builds the count query over association rows (PCA) whose ReferenceId equals a
        /// TestDetailId in the test information table (ATI) and whose PredefinedCommentId equals
        /// the parameter. Columns are looked up in the schema by these names, so the SQL uses the
        /// database column names. The join is inner, so an association whose ReferenceId matches no
        /// test row is not counted.
        /// </summary>
        private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid predefinedCommentId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            var parameterPrefix = "WHERE";

            // The parameter name is WHERE followed by the association table's comment-ID column
            // name. The WHERE clause below uses ParameterName as the created parameter reports it,
            // so the text and the parameter stay in step.
            var predefinedCommentIdParameter = databaseStoreService.GetDbCommandParameterService().Create(parameterPrefix
                                                                                                         + _predefinedCommentAssociationTable.Columns["PredefinedCommentId"].Name, predefinedCommentId, false,
                DatabaseColumnType.UniqueIdentifier);

            var pca = "PCA";
            var ati = "ATI";

            var sqlBuilder = new StringBuilder();
            sqlBuilder.Append("SELECT COUNT(*)");
            sqlBuilder.Append($" FROM [{_predefinedCommentAssociationTable.Name}] as {pca}");

            sqlBuilder.Append($" INNER JOIN [{_audiologyTestInformationTable.Name}] as {ati} ON");

            sqlBuilder.Append($" {pca}.{_predefinedCommentAssociationTable.Columns["ReferenceId"].Name}");
            sqlBuilder.Append(" =");
            sqlBuilder.Append($" {ati}.{_audiologyTestInformationTable.Columns["TestDetailId"].Name}");

            sqlBuilder.Append($" WHERE {pca}.{_predefinedCommentAssociationTable.Columns["PredefinedCommentId"].Name} = {predefinedCommentIdParameter.ParameterName}");

            var sqlCommandText = sqlBuilder.ToString();

            sqlCommandText = _stringService.TrimWhiteSpaces(sqlCommandText);

            var insertCommand = databaseStoreService
                .GetDbCommandCreationService()
                .Create(sqlCommandText, CommandType.Text, null, null, predefinedCommentIdParameter);

            // Binds the command to the data store's connection and current transaction, so it runs
            // in that data store's session.
            insertCommand.Connection = databaseStoreService.GetDbConnection();
            insertCommand.Transaction = databaseStoreService.GetDbTransaction();

            return insertCommand;
        }

        /// <summary>
        /// Double-checked lock, as in the other data access services. Both tables are assigned
        /// before the flag is set, so a thread that sees the flag finds both ready.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }

                _predefinedCommentAssociationTable = _audiologyTestSchemaInformationService[typeof(PredefinedCommentAssociation)];
                _audiologyTestInformationTable = _audiologyTestSchemaInformationService[typeof(AudiologyTestInformation)];

                _isInitialized = true;
            }
        }

        #endregion
    }
}
