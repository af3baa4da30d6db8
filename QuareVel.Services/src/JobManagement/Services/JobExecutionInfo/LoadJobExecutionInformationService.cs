using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Implements ILoadJobExecutionInformationService
    /// </summary>
    /// <seealso cref="QuareVel.JobManagement.Services.JobExecutionInfo.ILoadJobExecutionInformationService" />
    internal class LoadJobExecutionInformationService : ILoadJobExecutionInformationService
    {
        #region Fields

        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The data store factory service
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// The load job execution information data access service
        /// </summary>
        private readonly ILoadJobExecutionInformationDataAccessService _loadJobExecutionInformationDataAccessService;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadJobExecutionInformationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="loadJobExecutionInformationDataAccessService">The load job execution information data access service.</param>
        /// <exception cref="ArgumentNullException">If argument "logFactoryService" has the value null.</exception>
        /// <exception cref="ArgumentNullException">If argument "dataStoreFactoryService" has the value null.</exception>
        /// <exception cref="ArgumentNullException">If argument "loadJobExecutionInformationDataAccessService" has the value null.</exception>
        public LoadJobExecutionInformationService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadJobExecutionInformationDataAccessService loadJobExecutionInformationDataAccessService)
        {
            if (null == (object)logFactoryService)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadJobExecutionInformationDataAccessService = loadJobExecutionInformationDataAccessService ?? throw new ArgumentNullException(nameof(loadJobExecutionInformationDataAccessService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Loads the latest.
        /// </summary>
        /// <param name="jobSignature">The job signature.</param>
        /// <param name="jobVersion">Version of the job.</param>
        /// <returns>QuareVel.Dto.DtoBusinessResultEntity&lt;QuareVel.JobManagement.JobExecutionInformation&gt;.</returns>
        /// <exception cref="ArgumentNullException">If argument "jobSignature" has the value Guid.Empty.</exception>
        public DtoBusinessResultEntity<JobExecutionInformation> LoadLatest(Guid jobSignature, string jobVersion)
        {
            if (jobSignature == Guid.Empty)
                throw new ArgumentNullException(nameof(jobSignature));

            // Each call gets its own data store service from the factory, and Start opens the
            // scope that the finally block closes with Commit or Rollback.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            var isOperationSuccessfully = false;

            try
            {
                databaseStoreService.Start();

                var jobExecutionInformation = _loadJobExecutionInformationDataAccessService.LoadLatest(jobSignature, jobVersion);

                // This flag is set only after the load returns. Any exception leaves it false, so
                // the finally block rolls back instead of committing.
                isOperationSuccessfully = true;

                return new DtoBusinessResultEntity<JobExecutionInformation>(true, jobExecutionInformation);
            }
            catch (DataStoreException ex)
            {
                _logger.Error(ex, $"Data store failure while loading latest job for having signature {jobSignature} and version {jobVersion}.");

                // A data store failure is turned into a failed result with a message id. Every
                // other exception is logged and rethrown.
                return new DtoBusinessResultEntity<JobExecutionInformation>(false, JobManagementMessageIds.JobLoadDataStoreFailure);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while loading latest job for having signature {jobSignature} and version {jobVersion}.");

                throw;
            }
            finally
            {
                // This runs after the return value is built. If Commit throws here, that exception
                // replaces the result the caller would have received.
                if (isOperationSuccessfully)
                    databaseStoreService.Commit();
                else
                    databaseStoreService.Rollback();
            }
        }

        /// <summary>
        /// Load latest as an asynchronous operation.
        /// </summary>
        /// <param name="jobSignature">The job signature.</param>
        /// <param name="jobVersion">Version of the job.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task that represents the asynchronous load latest operation.</returns>
        /// <exception cref="ArgumentNullException">If argument "jobSignature" has the value Guid.Empty.</exception>
        public async Task<DtoBusinessResultEntity<JobExecutionInformation>> LoadLatestAsync(Guid jobSignature, string jobVersion, CancellationToken cancellationToken)
        {
            if (jobSignature == Guid.Empty)
                throw new ArgumentNullException(nameof(jobSignature));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            var isOperationSuccessfully = false;

            try
            {
                databaseStoreService.Start();

                var jobExecutionInformation = await _loadJobExecutionInformationDataAccessService.LoadLatestAsync(jobSignature, jobVersion, cancellationToken);

                isOperationSuccessfully = true;

                return new DtoBusinessResultEntity<JobExecutionInformation>(true, jobExecutionInformation);
            }
            catch (DataStoreException ex)
            {
                _logger.Error(ex, $"Data store failure while loading latest job for having signature {jobSignature} and version {jobVersion} (async).");

                return new DtoBusinessResultEntity<JobExecutionInformation>(false, JobManagementMessageIds.JobLoadDataStoreFailure);
            }
            catch (Exception ex)
            {
                // Unlike LoadLatest, the async variant also turns non-data-store exceptions,
                // including cancellation, into a failed result instead of rethrowing.
                _logger.Error(ex, $"Failure while loading latest job for having signature {jobSignature} and version {jobVersion} (async).");

                return new DtoBusinessResultEntity<JobExecutionInformation>(false, JobManagementMessageIds.JobLoadDataStoreFailure);
            }
            finally
            {
                if (isOperationSuccessfully)
                    databaseStoreService.Commit();
                else
                    databaseStoreService.Rollback();
            }
        }

        #endregion Methods
    }
}
