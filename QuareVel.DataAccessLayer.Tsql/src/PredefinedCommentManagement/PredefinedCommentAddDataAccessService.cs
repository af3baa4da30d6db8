/*
 * Inserts a new predefined comment record into the database store, either synchronously or
 * asynchronously. Both public methods follow the same steps. They start the database store from
 * the factory with the shared data store configurations, stamp the comment's timestamps, build an
 * insert command through GetDbCommand and execute it. Any failure in those steps is logged and
 * rethrown unchanged.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentManagement
{
    internal class PredefinedCommentAddDataAccessService : IAddPredefinedCommentDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        public PredefinedCommentAddDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            // The log factory is only used here to create the logger and is not stored, so it gets
            // its own null check instead of the null-coalescing throw used for the stored
            // services.
            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// The passed comment is changed in place: its Created and Modified values stay set after
        /// the call, also when the insert then fails.
        /// </summary>
        public void AddComment(PredefinedComment comment)
        {
            if (comment == null)
            {
                throw new ArgumentNullException(nameof(comment));
            }

            // The store is started outside the try block, so a failure while starting it
            // propagates without being logged here.
            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // DateTime.MinValue is the default of an unset DateTime, so only an unset Created
                // is replaced by the current time; any other value, such as one set by the caller,
                // is kept.
                comment.Created = comment.Created != DateTime.MinValue ? comment.Created : this._dateTimeInformationService.Now;
                // Modified is always overwritten, and Now is read a second time here, so for a new
                // record it can differ slightly from Created.
                comment.Modified = this._dateTimeInformationService.Now;

                var insertCommand = GetDbCommand(databaseStoreService, comment);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(insertCommand);
            }
            catch (Exception exception)
            {
                this._logger.Error(exception, "Failure while storing new comment.");
                // A bare throw rethrows the original exception with its stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Same steps as AddComment; the cancellation token is passed only to the command
        /// execution.
        /// </summary>
        public async Task AddCommentAsync(PredefinedComment comment, CancellationToken cancellationToken)
        {
            if (comment == null)
            {
                throw new ArgumentNullException(nameof(comment));
            }

            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                comment.Created = comment.Created != DateTime.MinValue ? comment.Created : this._dateTimeInformationService.Now;
                comment.Modified = this._dateTimeInformationService.Now;

                var insertCommand = GetDbCommand(databaseStoreService, comment);
                // The affected row count is discarded, so the number of inserted rows is not
                // checked.
                _ = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertCommand, cancellationToken);
            }
            catch (Exception exception)
            {
                this._logger.Error(exception, "Failure while storing new comment async.");
                throw;
            }
        }

        /// <summary>
        /// Every mapped column of PredefinedComment goes into the insert, including Id and both
        /// timestamps, so the values set on the comment before this call are the ones stored.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, PredefinedComment comment)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }
            if (comment == null)
            {
                throw new ArgumentNullException(nameof(comment));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<PredefinedComment>();

            var insertCommand = dataManipulationService
                .UseAllColumns()
                .GetInsertCommand(databaseStoreService, comment);

            return insertCommand;
        }
    }
}
