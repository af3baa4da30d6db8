using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// This class is a Tsql data access service for the patient screening information record.
    /// </summary>
    internal class PatientScreeningInformationChangeDataAccessService :
        IChangePatientScreeningInformationDataAccessService
    {
        /// <summary>
        /// The internal logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The data store factory service.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The concurrency check service.
        /// </summary>
        private readonly IProvideUniqueEntityConcurrencyDetectionService<QuareVel.PatientManagement.Model.PatientScreeningInformation> _concurrencyCheckService;
        /// <summary>
        /// The date time information service.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientScreeningInformationChangeDataAccessService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="concurrencyCheckService">The concurrency check service.</param>
        /// <param name="dateTimeInformationService">The date time information service.</param>
        public PatientScreeningInformationChangeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideUniqueEntityConcurrencyDetectionService<QuareVel.PatientManagement.Model.PatientScreeningInformation> concurrencyCheckService, IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            this._dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Changes the patient screening information.
        /// </summary>
        /// <param name="patientScreeningInformation">The patient screening information.</param>
        /// <exception cref="System.ArgumentNullException">patientScreeningInformation</exception>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Multiple records have been updated instead of one record only!</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">affectedRecords</exception>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException"></exception>
        public void ChangePatientScreeningInformation(QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation)
        {
            if (patientScreeningInformation == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformation));
            }

            // Each call starts the patient-and-tests data store; all commands below run on that
            // store's connection and transaction.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                // Obtain modified date/time to check for concurrency problems later.
                var concurrencyCheckDate = patientScreeningInformation.Modified;

                // Always update the modified date/time.
                patientScreeningInformation.Modified = this._dateTimeInformationService.Now;

                // The new Modified value is written to the row, but the WHERE clause still matches
                // the value the caller loaded, so a row changed by someone else since then matches
                // nothing.
                var updateCommand = GetUpdatePatientScreeningInformationCommand(databaseStoreService, patientScreeningInformation, concurrencyCheckDate);
                // The result is the number of matched rows: 0 means missing or concurrently
                // changed, 1 is success, and more than 1 is reported as an error.
                var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);
                // The pre-update Modified value is passed so the concurrency service can tell a
                // stale row from a missing one when nothing was updated.
                this.ThrowExceptionIfUpdateFailed(patientScreeningInformation, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception)
            when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                // Logging happens here because the filter only lets through exceptions that do not
                // come from the affected-row check.
                this._logger.Error(exception, "Failure while storing patient screening information.");
                throw;
            }
        }

        /// <summary>
        /// Changes the patient screening information asynchronous.
        /// </summary>
        /// <param name="patientScreeningInformation">The patient screening information.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="System.ArgumentNullException">patientScreeningInformation</exception>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Multiple records have been updated instead of one record only!</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">affectedRecords</exception>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException"></exception>
        public async Task ChangePatientScreeningInformationAsync(QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation, CancellationToken cancellationToken)
        {
            if (patientScreeningInformation == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformation));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                // Obtain modified date/time to check for concurrency problems later.
                var concurrencyCheckDate = patientScreeningInformation.Modified;

                // Always update the modified date/time.
                patientScreeningInformation.Modified = this._dateTimeInformationService.Now;

                // The WHERE clause uses the Modified value captured before it was overwritten with
                // the current time. Using the new value would never match the stored row.
                var updateCommand = GetUpdatePatientScreeningInformationCommand(databaseStoreService, patientScreeningInformation, concurrencyCheckDate);
                var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);
                // The concurrency check is awaited with the same token, so cancellation can also
                // interrupt the classification of a zero-row update.
                await this.ThrowExceptionIfUpdateFailedAsync(patientScreeningInformation, affectedRecords, concurrencyCheckDate, cancellationToken);
            }
            catch (Exception exception)
            when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                this._logger.Error(exception, "Failure while storing patient screening information async.");
                throw;
            }
        }

        /// <summary>
        /// Updates the patient work list state.
        /// </summary>
        /// <param name="patientId">The patent unique identifier.</param>
        /// <param name="isPatientOnWorkingList">Indication if the patient is on the working list.</param>
        /// <param name="workListChangedByUserId">The user identifier which changed the work list state.</param>
        /// <param name="workListRemovalReason">The reason why the patient is removed from the work list.</param>
        /// <param name="workListModificationTimestamp">The modification date and time of the work list.</param>
        /// <param name="lastModificationDate">The last patient modification date.</param>
        /// <returns>The last modified date + time.</returns>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Multiple records have been updated instead of one record only!</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">affectedRecords</exception>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException"></exception>
        public DateTime UpdatePatientWorkListState(Guid patientId, bool isPatientOnWorkingList, Guid? workListChangedByUserId, int workListRemovalReason, DateTime workListModificationTimestamp, DateTime lastModificationDate)
        {
            // The patient's stored Modified value, passed as lastModificationDate, guards this
            // update. The work list timestamp is only written as data.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                // Obtain modified date/time to check for concurrency problems later.
                var workListModificationDate = workListModificationTimestamp;

                // Always update the modified date/time.
                var modified = this._dateTimeInformationService.Now;
                // Only the Id and the columns selected in GetUpdatePatientIsOnWorkListCommand
                // matter here. Other properties stay at their defaults and are never written.
                var patientScreeningInformation = new QuareVel.PatientManagement.Model.PatientScreeningInformation
                {
                    Id = patientId,
                    IsOnWorkingList = isPatientOnWorkingList,
                    WorkListChangeTimestamp  = workListModificationTimestamp,
                    WorkListChangeUserId = workListChangedByUserId,
                    WorkListRemovalReason = workListRemovalReason,
                    Modified = modified
                };

                // The update matches on Id plus lastModificationDate, so the call fails if the
                // patient row was modified after the caller read it.
                var updateCommand = GetUpdatePatientIsOnWorkListCommand(databaseStoreService, patientScreeningInformation, lastModificationDate);
                var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);
                // The zero-row check receives the work list timestamp, while the WHERE clause used
                // lastModificationDate. The async overload passes lastModificationDate instead.
                this.ThrowExceptionIfUpdateFailed(patientScreeningInformation, affectedRecords, workListModificationDate);

                // The new Modified value is returned so the caller can use it as
                // lastModificationDate on its next call.
                return patientScreeningInformation.Modified;
            }
            catch (Exception exception)
            when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                this._logger.Error(exception, $"Failure while updating patient is on worklist and complete information with patient ID: {patientId}, is patient on worklist {isPatientOnWorkingList} and last patient modified datetime {workListModificationTimestamp}.");
                throw;
            }
        }

        /// <summary>
        /// Updates the patient work list state asynchronous.
        /// </summary>
        /// <param name="patientId">The patent unique identifier.</param>
        /// <param name="isPatientOnWorkList">Indication if the patient is on the working list.</param>
        /// <param name="workListChangedByUserId">The user identifier which changed the work list state.</param>
        /// <param name="workListRemovalReason">The reason why the patient is removed from the work list.</param>
        /// <param name="workListModificationTimestamp">The modification date and time of the work list.</param>
        /// <param name="lastModificationDate">The last patient modification date.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Multiple records have been updated instead of one record only!</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">affectedRecords</exception>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException"></exception>
        public async Task<DateTime> UpdatePatientWorkListStateAsync(Guid patientId, bool isPatientOnWorkList, Guid? workListChangedByUserId, int workListRemovalReason, DateTime workListModificationTimestamp, DateTime lastModificationDate, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                // Always update the modified date/time.
                var modified = this._dateTimeInformationService.Now;
                // Only the columns chosen in GetUpdatePatientIsOnWorkListCommand are written from
                // this partial object.
                var patientScreeningInformation = new QuareVel.PatientManagement.Model.PatientScreeningInformation
                {
                    Id = patientId,
                    IsOnWorkingList = isPatientOnWorkList,
                    WorkListChangeTimestamp = workListModificationTimestamp,
                    WorkListChangeUserId = workListChangedByUserId,
                    WorkListRemovalReason = workListRemovalReason,
                    Modified = modified
                };

                var updateCommand = GetUpdatePatientIsOnWorkListCommand(databaseStoreService, patientScreeningInformation, lastModificationDate);
                var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);
                // Here the concurrency check uses lastModificationDate, the same value that
                // guarded the WHERE clause.
                await this.ThrowExceptionIfUpdateFailedAsync(patientScreeningInformation, affectedRecords, lastModificationDate, cancellationToken);

                // This value is the new stored Modified time, which the caller needs for the next
                // guarded update.
                return patientScreeningInformation.Modified;
            }
            catch (Exception exception)
            when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                this._logger.Error(exception, $"Failure while updating patient is on worklist and complete information with patient ID: {patientId}, is patient on worklist {isPatientOnWorkList} and last patient modified datetime {workListModificationTimestamp} (async).");
                throw;
            }
        }

        /// <summary>
        /// Gets the update patient screening information command.
        /// </summary>
        /// <param name="databaseStoreService">The database store service.</param>
        /// <param name="patientScreeningInformation">The patient screening information.</param>
        /// <param name="concurrencyCheckDate">The modified date + time of the patient's screening information which is used
        /// to detect concurrency problems.</param>
        /// <returns>The update command.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static IDbCommand GetUpdatePatientScreeningInformationCommand(IProvideDatabaseDataStoreService databaseStoreService, QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation, DateTime? concurrencyCheckDate)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (patientScreeningInformation == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformation));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<QuareVel.PatientManagement.Model.PatientScreeningInformation>();
            // All columns are written except the key and Created, so the creation timestamp is
            // never overwritten by an update.
            var updateCommand = dataManipulationService
                .UseAllColumns()
                .IgnoreColumn(psi => psi.Id)
                .IgnoreColumn(psi => psi.Created)
                .WhereColumnValue(psi => psi.Id, patientScreeningInformation.Id)
                .WhereColumnValue(psi => psi.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, patientScreeningInformation);
            return updateCommand;
        }

        /// <summary>
        /// Gets the update command for patient work list state command.
        /// </summary>
        /// <param name="databaseStoreService">The database store service.</param>
        /// <param name="patientScreeningInformation">The patient screening information.</param>
        /// <param name="concurrencyCheckDate">The modified date + time of the patient's screening information which is used
        /// to detect concurrency problems.</param>
        /// <returns>The update command.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        private IDbCommand GetUpdatePatientIsOnWorkListCommand(IProvideDatabaseDataStoreService databaseStoreService, QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation, DateTime? concurrencyCheckDate)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<QuareVel.PatientManagement.Model.PatientScreeningInformation>();
            // Only work-list columns and Modified are set, so other screening fields stay as they
            // are even if the caller's copy is stale.
            var updateCommand = dataManipulationService
                .UseColumn(psi => psi.IsOnWorkingList)
                .UseColumn(psi => psi.WorkListChangeTimestamp)
                .UseColumn(psi => psi.WorkListChangeUserId)
                .UseColumn(psi => psi.WorkListRemovalReason)
                .UseColumn(psi => psi.Modified)
                .WhereColumnValue(psi => psi.Id, patientScreeningInformation.Id)
                .WhereColumnValue(psi => psi.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, patientScreeningInformation);
            return updateCommand;
        }

        /// <summary>
        /// Throws the exception if the update failed.
        /// </summary>
        /// <param name="patientScreeningInformation">The patient screening information.</param>
        /// <param name="affectedRecords">The affected records count.</param>
        /// <param name="concurrencyCheckDate">The modified date + time of the address which is used
        /// to detect concurrency problems.</param>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Multiple records have been updated instead of one record only!</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">affectedRecords</exception>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException"></exception>
        private void ThrowExceptionIfUpdateFailed(QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation, int affectedRecords, DateTime concurrencyCheckDate)
        {
            // A negative count is rejected as an invalid argument instead of being treated as zero
            // rows.
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }
            // Zero rows means the Id or Modified value did not match. The concurrency service
            // decides which case applies, and both are logged before they are thrown.
            if (affectedRecords == 0)
            {
                // Check for concurrency exception
                Exception exception;
                // True means the row exists with a different Modified value. Otherwise the record
                // is taken as missing.
                if (this._concurrencyCheckService.HasConcurrencyIssue(patientScreeningInformation, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests))
                {
                    exception = new DataStoreConcurrencyException();
                }
                else
                {
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");
                }
                this._logger.Error(exception);
                throw exception;
            }
            // More than one row means the Id did not identify a single row. This case throws
            // without logging, and the callers' filter does not log it either.
            if (affectedRecords > 1)
            {
                // Trigger exception for multiple records update.
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }

        /// <summary>
        /// Throws the exception if the update failed.
        /// </summary>
        /// <param name="patientScreeningInformation">The patient screening information.</param>
        /// <param name="affectedRecords">The affected records count.</param>
        /// <param name="concurrencyCheckDate">The modified date + time of the address which is used
        /// to detect concurrency problems.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Multiple records have been updated instead of one record only!</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">affectedRecords</exception>
        /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException"></exception>
        private async Task ThrowExceptionIfUpdateFailedAsync(QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation, int affectedRecords, DateTime concurrencyCheckDate, CancellationToken cancellationToken)
        {
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }
            // This has the same rule as the synchronous version: the row is either concurrently
            // modified or missing, and the result is logged and thrown.
            if (affectedRecords == 0)
            {
                // Check for concurrency exception
                Exception exception;
                if (await this._concurrencyCheckService.HasConcurrencyIssueAsync(patientScreeningInformation, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests, cancellationToken))
                {
                    exception = new DataStoreConcurrencyException();
                }
                else
                {
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");
                }
                this._logger.Error(exception);
                throw exception;
            }
            // Any count above one is unexpected for a key-based update and is thrown unlogged.
            if (affectedRecords > 1)
            {
                // Trigger exception for multiple records update.
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }
    }
}
