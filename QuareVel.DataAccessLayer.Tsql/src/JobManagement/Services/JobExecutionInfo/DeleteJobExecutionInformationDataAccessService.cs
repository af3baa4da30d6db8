using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.JobManagement;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Provides data access methods to delete a job execution information.
    /// </summary>
    internal class DeleteJobExecutionInformationDataAccessService : IDeleteJobExecutionInformationDataAccessService
    {
        #region Fields ...

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        #endregion Fields ...

        #region Constructor ...
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteJobExecutionInformationDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">An instance of <see cref="ILogFactoryService"/>.</param>
        /// <param name="dataStoreFactoryService">An instance of <see cref="IProvideDataStoreFactoryService"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown when an input argument 
        /// is <see langword="null"/>.</exception>
        public DeleteJobExecutionInformationDataAccessService(ILogFactoryService logFactoryService, 
                                                                       IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Constructor ...

        #region Methods ...

        /// <summary>
        /// Deletes the job execution information using the specified <paramref name="jobId"/>.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when an input argument 
        /// has an invalid value.</exception>
        /// <exception cref="DataStoreException">Thrown when the 
        /// job couldn't be deleted.</exception>
        public void Delete(Guid jobId)
        {
            // An empty ID is rejected before any data store is obtained.
            if (jobId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(jobId));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                IDbCommand dbCommand = GetDeleteCommand(databaseStoreService, jobId);
                int affectedRecordsCount = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);

                // Exactly one row must be deleted; a missing row, or more than one row, both throw
                // DataStoreException, and that exception is not logged by the filter below.
                if (affectedRecordsCount != 1)
                {
                    throw new DataStoreException("Job could not be deleted");
                }
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
            {
                _logger.Error(exception, $"Failure while deleting job type with ID \"{jobId}\" (sync).");
                throw;
            }
        }

        /// <summary>
        /// Deletes the job execution information asynchronously using the specified <paramref name="jobId"/>.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="cancellationToken">An instance of <see cref="CancellationToken"/> that can be passed to cancel the task initiated by this method.</param>
        /// <exception cref="OperationCanceledException"> Thrown when the 
        /// operation has been cancelled.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when an input argument 
        /// has an invalid value.</exception>
        /// <exception cref="DataStoreException">Thrown when the 
        /// job couldn't be deleted.</exception>
        public async Task DeleteAsync(Guid jobId, CancellationToken cancellationToken)
        {
            if (jobId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(jobId));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                IDbCommand dbCommand = GetDeleteCommand(databaseStoreService, jobId);
                int affectedRecordsCount = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);

                if (affectedRecordsCount != 1)
                {
                    throw new DataStoreException("Job could not be deleted");
                }
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(OperationCanceledException))
            {
                _logger.Error(exception, $"Failure while deleting job type with ID \"{jobId}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// Creates the database command to delete the job execution information with the ID <paramref name="contactTypeId"/>.
        /// </summary>
        /// <param name="databaseStoreService">An instance of <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <param name="contactTypeId">The job identifier.</param>
        /// <returns>An instance of <see cref="IDbCommand"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when an input argument 
        /// is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when an input argument 
        /// has an invalid value.</exception>
        private static IDbCommand GetDeleteCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid contactTypeId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (contactTypeId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(contactTypeId));
            }

            var dmlService = databaseStoreService.GetDataManipulationService<JobExecutionInformation>();
            // Only the Id filter is applied, so no concurrency check is done on delete.
            IDbCommand dbCommand = dmlService.WhereColumnValue(p => p.Id, contactTypeId).GetDeleteCommand(databaseStoreService);
            return dbCommand;
        }

        #endregion Methods ...
    }
}
