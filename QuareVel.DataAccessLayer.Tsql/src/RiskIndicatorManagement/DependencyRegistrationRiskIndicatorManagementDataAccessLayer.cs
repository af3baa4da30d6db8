/*
 * Registers the risk indicator data access services with the container, and implements the two
 * services that add and change the association between a patient and a risk indicator. Both
 * services fetch a started database data store for the patient-and-tests store, stamp the entity's
 * timestamps in place, build an insert or update command through the data manipulation service,
 * and run it synchronously or asynchronously. The change path uses Modified as an optimistic
 * concurrency token: the old value goes into the WHERE clause and the new value is written. An
 * update that touches zero rows is then classified as either a concurrency conflict or a missing
 * record.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.DataStore.Contracts.Model;

namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement
{
    /// <summary>
    /// Dependency registration for the PATH.DataAccessLayer.Tsql.
    /// </summary>
    internal static class DependencyRegistrationRiskIndicatorManagementDataAccessLayer
    {
        /// <summary>
        /// Registers the risk indicator management services.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        public static void RegisterRiskIndicatorManagementServices(ITypeRegistrationService typeRegistrationService)
        {
            // The argument is checked before any registration runs, so a null service leaves
            // nothing half registered.
            if (typeRegistrationService is null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // Each contract is mapped to one implementation with lifetime-scope registration,
            // grouped as risk indicator, patient association and verification services.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadRiskIndicatorListDataAccessService, RiskIndicatorListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddRiskIndicatorDataAccessService, RiskIndicatorAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteRiskIndicatorDataAccessService, RiskIndicatorDeleteDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeRiskIndicatorDataAccessService, RiskIndicatorChangeDataAccessService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadPatientRiskIndicatorListDataAccessService, PatientRiskIndicatorListDataAccessLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddPatientRiskIndicatorDataAccessService, PatientRiskIndicatorAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeletePatientRiskIndicatorDataAccessService, PatientRiskIndicatorDeleteDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangePatientRiskIndicatorDataAccessService, PatientRiskIndicatorChangeDataAccessService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyRiskIndicatorUsedByPatientDataAccessService, VerifyRiskIndicatorUsedByPatientDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyPatientRiskIndicatorExistenceService, VerifyPatientRiskIndicatorExistenceService>();
        }
    }

    #region PatientRiskIndicator association

    /// <summary>
    /// Inserts one PatientRiskIndicator row, keeping a caller-supplied Created value and always
    /// writing a fresh Modified value.
    /// </summary>
    internal class PatientRiskIndicatorAddDataAccessService : IAddPatientRiskIndicatorDataAccessService
    {
        /// <summary>
        /// Used only to record failures just before they are rethrown.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Supplies Now for both timestamps, so tests can substitute the clock for the system time.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientRiskIndicatorAddDataAccessService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="dateTimeInformationService">The date time information service.</param>
        /// <exception cref="System.ArgumentNullException">logFactoryService</exception>
        public PatientRiskIndicatorAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            // Only the logger created from this factory is kept, so the factory itself needs no
            // field.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Adds the specified patient risk indicator to the data store.
        /// </summary>
        /// <param name="patientRiskIndicator">The patient risk indicator.</param>
        public void AddPatientRiskIndicator(PatientRiskIndicator patientRiskIndicator)
        {
            if (patientRiskIndicator is null)
                throw new ArgumentNullException(nameof(patientRiskIndicator));

            // The data store is fetched outside the try block, so a failure to get or start it
            // propagates without being logged here.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            // The entity is changed in place before the insert, so the caller's object keeps the
            // new timestamps even when the insert fails. Created counts as unset only when it
            // equals DateTime.MinValue, the default of an unassigned DateTime. In that case it
            // becomes Now.
            try
            {
                // Set flags
                patientRiskIndicator.Created = patientRiskIndicator.Created != DateTime.MinValue ? patientRiskIndicator.Created : _dateTimeInformationService.Now;
                // Modified is always overwritten, even on insert, so the stored row starts with
                // the value that the change service later compares against. Now is read separately
                // for each field, so an unset Created and Modified may differ slightly.
                patientRiskIndicator.Modified = _dateTimeInformationService.Now;

                // The command is built after stamping so that the insert carries the new Created
                // and Modified values.
                var command = GetDbCommand(databaseStoreService, patientRiskIndicator);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            }
            catch (Exception exception)
            {
                // Every exception type is logged here, and the bare throw rethrows it with its
                // original stack trace.
                _logger.Error(exception, "Failure while storing new patientRiskIndicator.");

                throw;
            }
        }

        /// <summary>
        /// Adds the specified patient risk indicator to the data store asynchronously.
        /// </summary>
        /// <param name="patientRiskIndicator">The patient risk indicator.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="System.ArgumentNullException">patientRiskIndicator</exception>
        public async Task AddPatientRiskIndicatorAsync(PatientRiskIndicator patientRiskIndicator, CancellationToken cancellationToken)
        {
            if (patientRiskIndicator is null)
                throw new ArgumentNullException(nameof(patientRiskIndicator));

            // As in the synchronous path, this lookup runs before the try block and is not logged
            // on failure.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Set flags
                patientRiskIndicator.Created = patientRiskIndicator.Created != DateTime.MinValue ? patientRiskIndicator.Created : _dateTimeInformationService.Now;
                patientRiskIndicator.Modified = _dateTimeInformationService.Now;

                var command = GetDbCommand(databaseStoreService, patientRiskIndicator);
                // The cancellation token reaches only the command execution; the store lookup and
                // command building run synchronously.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while storing new patientRiskIndicator.");

                throw;
            }
        }

        /// <summary>
        /// UseAllColumns puts every mapped column of the entity into the INSERT, including both
        /// timestamps set by the callers.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, PatientRiskIndicator patientRiskIndicator)
        {
            if (databaseStoreService is null)
                throw new ArgumentNullException(nameof(databaseStoreService));
            if (patientRiskIndicator is null)
                throw new ArgumentNullException(nameof(patientRiskIndicator));

            var service = databaseStoreService.GetDataManipulationService<PatientRiskIndicator>();
            return service
                .UseAllColumns()
                .GetInsertCommand(databaseStoreService, patientRiskIndicator);
        }
    }

    /// <summary>
    /// Updates one existing association row, found by PatientId and RiskIndicatorId, and rejects
    /// the change when Modified no longer matches the value the caller loaded.
    /// </summary>
    internal class PatientRiskIndicatorChangeDataAccessService : IChangePatientRiskIndicatorDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Consulted only when an update affects zero rows, to tell a concurrent change apart from
        /// a record that no longer exists.
        /// </summary>
        private readonly IProvideUniqueEntityConcurrencyDetectionService<PatientRiskIndicator> _concurrencyCheckService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientRiskIndicatorChangeDataAccessService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="concurrencyCheckService">The concurrency check service.</param>
        /// <param name="dateTimeInformationService">The date time information service.</param>
        /// <exception cref="System.ArgumentNullException">logFactoryService</exception>
        public PatientRiskIndicatorChangeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideUniqueEntityConcurrencyDetectionService<PatientRiskIndicator> concurrencyCheckService, IProvideDateTimeInformation dateTimeInformationService)
        {
            // Only the logger created from this factory is kept.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Changes the specified patient risk indicator.
        /// </summary>
        /// <param name="patientRiskIndicator">The patient risk indicator.</param>
        /// <exception cref="System.ArgumentNullException">patientRiskIndicator</exception>
        public void ChangePatientRiskIndicator(PatientRiskIndicator patientRiskIndicator)
        {
            if (patientRiskIndicator is null)
                throw new ArgumentNullException(nameof(patientRiskIndicator));

            // Fetched outside the try block, so failures here propagate unlogged.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            // The old Modified value must be captured before it is overwritten. If the order were
            // swapped, the WHERE clause would compare against the new time and match no row. For
            // example, a row loaded with Modified T1 and changed at T2 becomes SET Modified = T2
            // WHERE Modified = T1. The caller's object keeps T2 even if the update then fails.
            try
            {
                // Store the date of the current record
                var concurrencyCheckDate = patientRiskIndicator.Modified;

                // Set flags
                patientRiskIndicator.Modified = _dateTimeInformationService.Now;

                // Get the command
                var command = GetUpdatePatientRiskIndicatorCommand(databaseStoreService, patientRiskIndicator, concurrencyCheckDate);

                // Execute the command
                var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);

                // Check the result
                ThrowExceptionIfUpdateFailed(patientRiskIndicator, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                // The filter compares exact runtime types, so DataStoreException and
                // DataStoreConcurrencyException bypass this block and are not logged again. Any
                // other exception, including subclasses of those two, is logged and rethrown.
                _logger.Error(exception, "Failure while storing patient risk indicator.");

                throw;
            }
        }

        /// <summary>
        /// Changes the specified patient risk indicator asynchronously.
        /// </summary>
        /// <param name="patientRiskIndicator">The patient risk indicator.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="System.ArgumentNullException">patientRiskIndicator</exception>
        /// <exception cref="System.ArgumentNullException">patientRiskIndicator</exception>
        public async Task ChangePatientRiskIndicatorAsync(PatientRiskIndicator patientRiskIndicator, CancellationToken cancellationToken)
        {
            if (patientRiskIndicator is null)
                throw new ArgumentNullException(nameof(patientRiskIndicator));

            // Same sequence as the synchronous change: capture the old Modified value, stamp the
            // new one, update and check the row count.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Store the date of the current record
                var concurrencyCheckDate = patientRiskIndicator.Modified;

                // Set flags
                patientRiskIndicator.Modified = _dateTimeInformationService.Now;

                // Get the command
                var command = GetUpdatePatientRiskIndicatorCommand(databaseStoreService, patientRiskIndicator, concurrencyCheckDate);

                // Execute the command
                var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);

                // Check the result
                ThrowExceptionIfUpdateFailed(patientRiskIndicator, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                // Same exact-type filter as the synchronous path; only the log message differs.
                _logger.Error(exception, "Failure while storing patient risk indicator (async).");

                throw;
            }
        }

        /// <summary>
        /// Every column except Created is written, so the original creation time survives updates.
        /// The row must match PatientId, RiskIndicatorId and the old Modified value, so a row
        /// changed by someone else since loading is not touched. Both callers pass a non-null
        /// DateTime into the nullable parameter.
        /// </summary>
        private static IDbCommand GetUpdatePatientRiskIndicatorCommand(IProvideDatabaseDataStoreService databaseStoreService, PatientRiskIndicator patientRiskIndicator, DateTime? concurrencyCheckDate)
        {
            if (databaseStoreService is null)
                throw new ArgumentNullException(nameof(databaseStoreService));
            if (patientRiskIndicator is null)
                throw new ArgumentNullException(nameof(patientRiskIndicator));

            var service = databaseStoreService.GetDataManipulationService<PatientRiskIndicator>();
            return service
                .UseAllColumns()
                .IgnoreColumn(u => u.Created)
                .WhereColumnValue(u => u.PatientId, patientRiskIndicator.PatientId)
                .WhereColumnValue(u => u.RiskIndicatorId, patientRiskIndicator.RiskIndicatorId)
                .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, patientRiskIndicator);
        }

        /// <summary>
        /// Throws the exception if update failed.
        /// </summary>
        /// <param name="patientRiskIndicator">The patient risk indicator.</param>
        /// <param name="affectedRecords">The affected records.</param>
        /// <param name="concurrencyCheckDate">The concurrency check date.</param>
        private void ThrowExceptionIfUpdateFailed(PatientRiskIndicator patientRiskIndicator, int affectedRecords, DateTime concurrencyCheckDate)
        {
            // A negative count is rejected as out of range; the caller's filter does not exclude
            // this type, so the caller logs it.
            if (affectedRecords < 0)
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            // Zero rows means either the Modified value no longer matches or the PatientId and
            // RiskIndicatorId pair is gone.
            if (affectedRecords == 0)
            {
                Exception exception;

                // The concurrency service is given the originally loaded Modified value and the
                // same store name as the update, and decides which of the two cases applies.
                if (_concurrencyCheckService.HasConcurrencyIssue(patientRiskIndicator, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests))
                    exception = new DataStoreConcurrencyException();
                else
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");

                // Logged here because the callers' exception filters skip both of these exception
                // types.
                _logger.Error(exception);

                throw exception;
            }

            // More than one record => throw an exception
            if (affectedRecords > 1)
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
        }
    }

    #endregion
}
