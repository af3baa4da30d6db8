using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.JobManagement;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Provides data access methods to change a job execution information.
    /// </summary>
    internal class ChangeJobExecutionInformationDataAccessService : IChangeJobExecutionInformationDataAccessService
    {
        #region Fields ...

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideUniqueEntityConcurrencyDetectionService<JobExecutionInformation> _concurrencyCheckService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        #endregion Fields ...

        #region Constructor ...
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeJobExecutionInformationDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">An instance of <see cref="ILogFactoryService"/>.</param>
        /// <param name="dataStoreFactoryService">An instance of <see cref="IProvideDataStoreFactoryService"/>.</param>
        /// <param name="concurrencyCheckService">An instance of <see cref="IProvideUniqueEntityConcurrencyDetectionService{T}"/>.</param>
        /// <param name="dateTimeInformationService">An instance of <see cref="IProvideDateTimeInformation"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown when an input argument 
        /// is <see langword="null"/>.</exception>
        public ChangeJobExecutionInformationDataAccessService(ILogFactoryService logFactoryService, 
                                                                    IProvideDataStoreFactoryService dataStoreFactoryService,
                                                                    IProvideUniqueEntityConcurrencyDetectionService<JobExecutionInformation> concurrencyCheckService,
                                                                    IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Constructor ...

        #region Methods ...

        /// <summary>
        /// Updates the specified job execution information.
        /// </summary>
        /// <param name="jobExecutionInformation">An instance of <see cref="JobExecutionInformation"/>.</param>
        public void Change(JobExecutionInformation jobExecutionInformation)
        {
            if (jobExecutionInformation == null)
            {
                throw new ArgumentNullException(nameof(jobExecutionInformation));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                // Optimistic concurrency: the Modified value the caller last read is kept as the
                // expected stored value, and a new timestamp is written. If another writer changed
                // the row in between, the WHERE clause matches nothing.
                DateTime concurrencyCheckDate = jobExecutionInformation.Modified;
                jobExecutionInformation.Modified = _dateTimeInformationService.Now;

                // Create the "Update" DB command.
                IDbCommand dbCommand = GetUpdateCommand(databaseStoreService, jobExecutionInformation, concurrencyCheckDate);

                // Execute the "Update" command.
                int affectedRecordsCount = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);

                // Verify the result
                ThrowExceptionIfUpdateFailed(jobExecutionInformation, affectedRecordsCount, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                _logger.Error(exception, "Failure while storing job (sync).");
                throw;
            }
        }

        /// <summary>
        /// Updates the specified job execution information asynchronously.
        /// </summary>
        /// <param name="jobExecutionInformation">An instance of <see cref="JobExecutionInformation"/>.</param>
        /// <param name="cancellationToken">An instance of <see cref="CancellationToken"/> that can be passed to cancel the task initiated by this method.</param>
        /// <exception cref="OperationCanceledException"> Thrown when the 
        /// operation has been cancelled.</exception>
        public async Task ChangeAsync(JobExecutionInformation jobExecutionInformation, CancellationToken cancellationToken)
        {
            if (jobExecutionInformation == null)
            {
                throw new ArgumentNullException(nameof(jobExecutionInformation));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                DateTime concurrencyCheckDate = jobExecutionInformation.Modified;
                jobExecutionInformation.Modified = _dateTimeInformationService.Now;

                // Create the "Update" DB command.
                IDbCommand dbCommand = GetUpdateCommand(databaseStoreService, jobExecutionInformation, concurrencyCheckDate);

                // Execute the "Update" command.
                int affectedRecordsCount = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);

                // Verify the result
                ThrowExceptionIfUpdateFailed(jobExecutionInformation, affectedRecordsCount, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException) && exception.GetType() != typeof(OperationCanceledException))
            {
                _logger.Error(exception, "Failure while storing job (sync).");
                throw;
            }
        }

        /// <summary>
        /// Creates the database command to update the <paramref name="jobExecutionInformation"/>.
        /// </summary>
        /// <param name="databaseStoreService">An instance of <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <param name="jobExecutionInformation">An instance of <see cref="JobExecutionInformation"/>.</param>
        /// <param name="concurrencyCheckDate">The concurrency check date.</param>
        /// <returns>An instance of <see cref="IDbCommand"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when an input argument 
        /// is <see langword="null"/>.</exception>
        private static IDbCommand GetUpdateCommand(IProvideDatabaseDataStoreService databaseStoreService, JobExecutionInformation jobExecutionInformation, DateTime? concurrencyCheckDate)
        {
            // Id and Created are left out of the SET list, so they never change; the row is
            // selected by Id together with the old Modified value.
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (jobExecutionInformation == null)
            {
                throw new ArgumentNullException(nameof(jobExecutionInformation));
            }

            var dmlService = databaseStoreService.GetDataManipulationService<JobExecutionInformation>();
            IDbCommand dbCommand = dmlService.UseAllColumns()
                                             .IgnoreColumn(s => s.Id)
                                             .IgnoreColumn(u => u.Created)
                                             .WhereColumnValue(u => u.Id, jobExecutionInformation.Id)
                                             .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
                                             .GetUpdateCommand(databaseStoreService, jobExecutionInformation);
            return dbCommand;
        }

        /// <summary>
        /// Throws an exception if <paramref name="affectedRecords"/> does not equal 1.
        /// </summary>
        /// <param name="jobExecutionInformation">An instance of <see cref="JobExecutionInformation"/>.</param>
        /// <param name="affectedRecords">The number of affected records.</param>
        /// <param name="concurrencyCheckDate">The date and time to check for concurrency issues.</param>
        /// <exception cref="ArgumentNullException">Thrown when an input argument 
        /// is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when an input argument 
        /// has an invalid value.</exception>
        /// <exception cref="DataStoreException">Thrown when no record has been 
        /// updated.</exception>
        /// <exception cref="DataStoreConcurrencyException">Thrown when the specified parameters would cause a concurrency issue.</exception>
        private void ThrowExceptionIfUpdateFailed(JobExecutionInformation jobExecutionInformation, int affectedRecords, DateTime concurrencyCheckDate)
        {
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }

            if (affectedRecords == 0)
            {
                Exception exception;
                if (_concurrencyCheckService.HasConcurrencyIssue(jobExecutionInformation, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
                {
                    exception = new DataStoreConcurrencyException();
                }
                else
                {
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");
                }
                _logger.Error(exception);
                throw exception;
            }

            // More than one row means Id was not unique; this case is thrown without being logged.
            if (affectedRecords > 1)
            {
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }

        #endregion Methods ...
    }
}
