/*
 * Deletes one predefined comment row by its ID through the T-SQL data store, in a blocking and an
 * awaitable variant. Both variants reject Guid.Empty and then get a started database data store
 * service. They build a DELETE command filtered on the Id column through GetDeleteCommentCommand
 * and run it as a non-query. Any affected-row count other than exactly one is raised as a
 * DataStoreException. Other failures are logged with the comment ID and rethrown unchanged.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentManagement
{
    internal class PredefinedCommentDeleteDataAccessService : IDeletePredefinedCommentDataAccessService
    {
        #region Fields

        private readonly ILogger _logger;

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Both dependencies are required. The log factory is used only here, to create the named
        /// logger, and is not kept.
        /// </summary>
        public PredefinedCommentDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        public void DeleteComment(Guid commentId)
        {
            // Guid.Empty is rejected before any data store is started, so no database work happens
            // for it.
            if (commentId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(commentId));
            }

            // The data store service is obtained outside the try block, so a failure to start it
            // is not logged by this method.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var deletePredefinedCommentCommand = GetDeleteCommentCommand(databaseStoreService, commentId);

                var executeDbCommandService = databaseStoreService.GetDbCommandExecutionService();

                var numberOfAffectedRows = executeDbCommandService.ExecuteNonQuery(deletePredefinedCommentCommand);

                // Zero rows means no comment with that ID existed, and more than one means the Id
                // filter matched several rows. Either case fails the call, even though a multi-row
                // delete has already run.
                if (numberOfAffectedRows != 1)
                {
                    throw new DataStoreException("Comment could not be deleted");
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
            {
                // The exception filter compares the exact type, so the DataStoreException thrown
                // above for a wrong row count skips logging. A type derived from
                // DataStoreException would still be logged. Every exception propagates unchanged.
                _logger.Error(ex, $"Failure while deleting comment with ID \"{commentId}\".");
                throw;
            }
        }

        public async Task DeleteCommentAsync(Guid commentId, CancellationToken cancellationToken)
        {
            if (commentId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(commentId));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var deletePredefinedCommentCommand = GetDeleteCommentCommand(databaseStoreService, commentId);

                var executeDbCommandService = databaseStoreService.GetDbCommandExecutionService();

                var numberOfAffectedRows = await executeDbCommandService.ExecuteNonQueryAsync(deletePredefinedCommentCommand, cancellationToken);

                // Unlike the blocking variant, the catch below has no filter. The
                // DataStoreException for a wrong row count is therefore logged too before it is
                // rethrown.
                if (numberOfAffectedRows != 1)
                {
                    throw new DataStoreException("Comment could not be deleted async");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while deleting comment with ID \"{commentId}\" async.");
                throw;
            }
        }

        /// <summary>
        /// Asks the data manipulation service for PredefinedComment for a DELETE whose Id column
        /// equals commentId, built against the given data store. It repeats the null and Guid.Empty
        /// checks that the public methods already make.
        /// </summary>
        private static IDbCommand GetDeleteCommentCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid commentId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (commentId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(commentId));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<PredefinedComment>();

            var deleteCommand = dataManipulationService.WhereColumnValue(x => x.Id, commentId).GetDeleteCommand(databaseStoreService);

            return deleteCommand;
        }

        #endregion
    }
}
