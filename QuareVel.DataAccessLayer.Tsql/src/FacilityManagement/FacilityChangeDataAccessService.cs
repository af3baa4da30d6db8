/*
 * Updates an existing facility row using the Modified timestamp as an optimistic concurrency
 * token. Each call remembers the Modified value the caller loaded, stamps a new one, and runs an
 * UPDATE whose WHERE clause matches both Id and the remembered timestamp.
 * ThrowExceptionIfUpdateFailed then checks the affected row count. When no row matched, the
 * injected concurrency detection service decides whether the row was changed by someone else or
 * does not exist. Unexpected failures are logged and rethrown, while the two data store exception
 * types pass through the catch block without another log entry.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement
{
    internal class FacilityChangeDataAccessService : IChangeFacilityDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideUniqueEntityConcurrencyDetectionService<Facility> _concurrencyCheckService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Every dependency is mandatory; a null argument throws before any field is set.
        /// </summary>
        public FacilityChangeDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideUniqueEntityConcurrencyDetectionService<Facility> concurrencyCheckService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void ChangeFacility(Facility facility)
        {
            if (facility is null) throw new ArgumentNullException(nameof(facility));

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // The old value has to be captured before Modified is overwritten, otherwise the
                // WHERE clause would compare against the new time and never match. For example, if
                // the caller loaded the row at T1 and another user saved it at T2, the row holds
                // T2, WHERE Modified = T1 matches nothing, and the concurrency check runs.
                // Whatever the outcome, the caller's object keeps the new Modified value.
                DateTime concurrencyCheckDate = facility.Modified;
                facility.Modified = _dateTimeInformationService.Now;

                IDbCommand cmd = GetUpdateFacilityCommand(databaseStoreService, facility, concurrencyCheckDate);
                int affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(cmd);

                // Runs inside the try block, so the ArgumentOutOfRangeException for a negative
                // count is logged by the catch below, while the data store exceptions it throws
                // are not.
                ThrowExceptionIfUpdateFailed(facility, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exc) when (exc.GetType() != typeof(DataStoreException) && exc.GetType() != typeof(DataStoreConcurrencyException))
            {
                _logger.Error(exc, $"Failure while storing facility.");

                throw;
            }
        }

        public async Task ChangeFacilityAsync(Facility facility, CancellationToken cancellationToken)
        {
            if (facility is null) throw new ArgumentNullException(nameof(facility));

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                DateTime concurrencyCheckDate = facility.Modified;
                facility.Modified = _dateTimeInformationService.Now;

                IDbCommand cmd = GetUpdateFacilityCommand(databaseStoreService, facility, concurrencyCheckDate);
                // The asynchronous path is the same as the blocking one; only the execution call
                // awaits and honours the cancellation token.
                int affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(cmd, cancellationToken);

                ThrowExceptionIfUpdateFailed(facility, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exc) when (exc.GetType() != typeof(DataStoreException) && exc.GetType() != typeof(DataStoreConcurrencyException))
            {
                _logger.Error(exc, $"Failure while storing facility async.");

                throw;
            }
        }

        /// <summary>
        /// Id, Created and Type are excluded from the SET list, so an update never changes
        /// identity, creation time or type. Id and the previous Modified form the WHERE clause. The
        /// date parameter is nullable, although both callers always pass a value.
        /// </summary>
        private static IDbCommand GetUpdateFacilityCommand(IProvideDatabaseDataStoreService databaseStoreService, Facility facility, DateTime? concurrencyCheckDate)
        {
            if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
            if (facility is null) throw new ArgumentNullException(nameof(facility));

            IProvideDataManipulationCommandService<Facility> dataManipulationService = databaseStoreService.GetDataManipulationService<Facility>();

            IDbCommand cmd = dataManipulationService
                .UseAllColumns()
                .IgnoreColumn(s => s.Id)
                .IgnoreColumn(u => u.Created)
                .IgnoreColumn(s => s.Type)
                .WhereColumnValue(u => u.Id, facility.Id)
                .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, facility);

            return cmd;
        }

        /// <summary>
        /// Turns the affected row count into the outcome. Exactly 1 returns normally. A negative
        /// count throws ArgumentOutOfRangeException. A count of 0 throws either a concurrency
        /// exception or a "record doesn't exist" exception, and logs it first. A count greater than
        /// 1 throws a DataStoreException that is not logged by this method or by the callers' catch
        /// filter.
        /// </summary>
        private void ThrowExceptionIfUpdateFailed(Facility facility, int affectedRecords, DateTime concurrencyCheckDate)
        {
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }

            if (affectedRecords == 0)
            {
                Exception exc;

                // This is a second round trip to the store, made only when no row was updated,
                // using the same configurations and the pre-update timestamp.
                if (_concurrencyCheckService.HasConcurrencyIssue(facility, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
                {
                    exc = new DataStoreConcurrencyException();
                }
                else
                {
                    exc = new DataStoreException("The record that shall be updated doesn't exist.");
                }

                _logger.Error(exc);

                throw exc;
            }

            if (affectedRecords > 1)
            {
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }
    }
}
