/*
 * Updates an existing predefined comment with an optimistic concurrency check on its Modified
 * timestamp. Each public method keeps the comment's current Modified value as the expected one and
 * stamps a new Modified. It then runs an update filtered by Id and that expected value.
 * ThrowExceptionIfUpdateFailed checks the affected row count and, when no row matched, asks the
 * concurrency detection service whether the record was changed or is missing. Failures other than
 * the two data store exception types are logged and rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;

using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;

using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentManagement
{
    internal class PredefinedCommentChangeDataAccessService : IChangePredefinedCommentDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        /// <summary>
        /// Consulted only when an update matched zero rows, to tell a conflicting change from a
        /// missing record.
        /// </summary>
        private readonly IProvideUniqueEntityConcurrencyDetectionService<PredefinedComment> _concurrencyCheckService;

        public PredefinedCommentChangeDataAccessService(
              ILogFactoryService logFactoryService
            , IProvideDataStoreFactoryService dataStoreFactoryService
            , IProvideDateTimeInformation dateTimeInformationService
            , IProvideUniqueEntityConcurrencyDetectionService<PredefinedComment> concurrencyCheckService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            this._concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));

            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Precondition: comment.Modified must still hold the value last read from the store,
        /// because that value is the concurrency filter; the comment's Modified stays changed after
        /// the call.
        /// </summary>
        public void ChangeComment(PredefinedComment comment)
        {
            if (comment == null)
            {
                throw new ArgumentNullException(nameof(comment));
            }

            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // The old value must be captured before it is overwritten: it filters the WHERE
                // clause, while the new value is written. Example: a comment loaded with Modified
                // 10:00 and saved at 10:05 writes 10:05 where Id matches and Modified equals
                // 10:00. If another writer already stored 10:03, zero rows match.
                var concurrencyCheckDate = comment.Modified;
                comment.Modified = this._dateTimeInformationService.Now;

                var updateCommand = GetUpdateCommentCommand(databaseStoreService, comment, concurrencyCheckDate);
                var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);
                // Runs after execution so that a count of zero, or of more than one row, becomes
                // an exception inside the try block.
                this.ThrowExceptionIfUpdateFailed(comment, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                this._logger.Error(exception, "Failure while storing comment.");
                throw;
            }
        }

        /// <summary>
        /// Same steps as ChangeComment; the token goes only to the command execution, and the row
        /// count check, including its concurrency lookup, runs synchronously.
        /// </summary>
        public async Task ChangeCommentAsync(PredefinedComment comment, CancellationToken cancellationToken)
        {
            if (comment == null)
            {
                throw new ArgumentNullException(nameof(comment));
            }

            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var concurrencyCheckDate = comment.Modified;
                comment.Modified = this._dateTimeInformationService.Now;

                var updateCommand = GetUpdateCommentCommand(databaseStoreService, comment, concurrencyCheckDate);
                var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);
                this.ThrowExceptionIfUpdateFailed(comment, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                this._logger.Error(exception, "Failure while storing comment async.");
                throw;
            }
        }

        /// <summary>
        /// Id and Created are left out of the SET list, so an update never changes them. The WHERE
        /// clause requires both the comment's Id and the expected Modified value, so exactly one
        /// row matches only when nobody else has changed the record since it was read.
        /// </summary>
        private static IDbCommand GetUpdateCommentCommand(IProvideDatabaseDataStoreService databaseStoreService, PredefinedComment comment, DateTime? concurrencyCheckDate)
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

            var updateCommand = dataManipulationService
                .UseAllColumns()
                .IgnoreColumn(unit => unit.Id)
                .IgnoreColumn(unit => unit.Created)
                .WhereColumnValue(unit => unit.Id, comment.Id)
                .WhereColumnValue(unit => unit.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, comment);

            return updateCommand;
        }

        /// <summary>
        /// Maps the affected row count to an outcome. A negative count raises
        /// ArgumentOutOfRangeException. Zero raises either a concurrency exception or a not-found
        /// exception. One returns normally. More than one raises DataStoreException.
        /// </summary>
        private void ThrowExceptionIfUpdateFailed(PredefinedComment comment, int affectedRecords, DateTime concurrencyCheckDate)
        {
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }

            if (affectedRecords == 0)
            {
                Exception exception;
                // The service receives the old Modified value and the shared configurations; a
                // true result means the record exists but was changed by someone else.
                if (this._concurrencyCheckService.HasConcurrencyIssue(comment, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
                {
                    exception = new DataStoreConcurrencyException();
                }
                else
                {
                    // Otherwise the record with this Id is treated as missing.
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");
                }

                this._logger.Error(exception);
                throw exception;
            }

            if (affectedRecords > 1)
            {
                // This exception is not logged here, and its exact type also bypasses logging in
                // the callers' catch filter.
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }
    }
}
