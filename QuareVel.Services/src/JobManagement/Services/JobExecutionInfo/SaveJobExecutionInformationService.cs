using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Implements ISaveJobExecutionInformationService
    /// </summary>
    /// <seealso cref="QuareVel.JobManagement.Services.JobExecutionInfo.ISaveJobExecutionInformationService" />
    internal class SaveJobExecutionInformationService : ISaveJobExecutionInformationService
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
        /// The add job execution information data access service
        /// </summary>
        private readonly IAddJobExecutionInformationDataAccessService _addJobExecutionInformationDataAccessService;

        /// <summary>
        /// The data time information service
        /// </summary>
        private readonly IProvideDateTimeInformation _dataTimeInformationService;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveJobExecutionInformationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="addJobExecutionInformationDataAccessService">The add job execution information data access service.</param>
        /// <param name="dataTimeInformationService">The data time information service.</param>
        /// <exception cref="ArgumentNullException">If argument "logFactoryService" has null value.</exception>
        /// <exception cref="ArgumentNullException">If argument "dataStoreFactoryService" has null value.</exception>
        /// <exception cref="ArgumentNullException">If argument "addJobExecutionInformationDataAccessService" has null value.</exception>
        /// <exception cref="ArgumentNullException">If argument "dataTimeInformationService" has null value.</exception>
        public SaveJobExecutionInformationService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddJobExecutionInformationDataAccessService addJobExecutionInformationDataAccessService,
            IProvideDateTimeInformation dataTimeInformationService)
        {
            if (null == (object)logFactoryService)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addJobExecutionInformationDataAccessService = addJobExecutionInformationDataAccessService ?? throw new ArgumentNullException(nameof(addJobExecutionInformationDataAccessService));
            _dataTimeInformationService = dataTimeInformationService ?? throw new ArgumentNullException(nameof(dataTimeInformationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Updates the job information.
        /// </summary>
        /// <param name="jobInformation">The job information.</param>
        /// <exception cref="ArgumentNullException">If argument "jobInformation" has the value null.</exception>
        private void UpdateJobInformation(JobExecutionInformation jobInformation)
        {
            if (null == jobInformation)
                throw new ArgumentNullException(nameof(jobInformation));

            // Reading the clock once keeps Created and Modified identical for a new record.
            var currentDateTime = _dataTimeInformationService.Now;

            // A record with an empty Id gets a new one, and a record with an unset Created gets
            // the current time. Existing values are kept, so saving again only moves Modified
            // forward.
            jobInformation.Id = jobInformation.Id == Guid.Empty ? Guid.NewGuid() : jobInformation.Id;
            jobInformation.Created = jobInformation.Created == DateTime.MinValue ? currentDateTime : jobInformation.Created;
            jobInformation.Modified = currentDateTime;
        }

        /// <summary>
        /// Saves the specified job execution information list.
        /// </summary>
        /// <param name="jobExecutionInformationList">The job execution information list.</param>
        /// <exception cref="ArgumentNullException">If argument "jobExecutionInformationList" has the value null.</exception>
        /// <exception cref="DataStoreException">Data store failure while saving job execution information.</exception>
        /// <exception cref="Exception">Failure while saving job execution information.</exception>
        public void Save(IEnumerable<JobExecutionInformation> jobExecutionInformationList)
        {
            if (jobExecutionInformationList == null)
                throw new ArgumentNullException(nameof(jobExecutionInformationList));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            var isOperationSuccessful = false;

            try
            {
                // All records of one call share a single transaction, so one failing record rolls
                // back every record in the list. An empty list commits a transaction with no
                // writes.
                databaseStoreService.StartTransaction();

                foreach (var jobInformation in jobExecutionInformationList)
                {
                    // Records are changed in place before Add. After a rollback the caller's
                    // objects still carry the Ids and timestamps assigned here.
                    UpdateJobInformation(jobInformation);

                    _addJobExecutionInformationDataAccessService.Add(jobInformation);
                }

                isOperationSuccessful = true;
            }
            catch (DataStoreException ex)
            {
                _logger.Error(ex, "Data store failure while saving job execution information.");

                // The flag is already false at this point. Both catch blocks rethrow after
                // logging, so the caller sees the original exception once the rollback has run.
                isOperationSuccessful = false;

                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while saving job execution information.");

                isOperationSuccessful = false;

                throw;
            }
            finally
            {
                if (isOperationSuccessful)
                    databaseStoreService.Commit();
                else
                    databaseStoreService.Rollback();
            }
        }

        /// <summary>
        /// Save as an asynchronous operation.
        /// </summary>
        /// <param name="jobExecutionInformationList">The job execution information list.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task that represents the asynchronous save operation.</returns>
        /// <exception cref="ArgumentNullException">If argument "jobExecutionInformationList" has the value null.</exception>
        public async Task SaveAsync(IEnumerable<JobExecutionInformation> jobExecutionInformationList, CancellationToken cancellationToken)
        {
            if (jobExecutionInformationList == null)
                throw new ArgumentNullException(nameof(jobExecutionInformationList));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            var isOperationSuccessful = false;

            try
            {
                databaseStoreService.StartTransaction();

                foreach (var jobInformation in jobExecutionInformationList)
                {
                    UpdateJobInformation(jobInformation);

                    // Cancellation surfaces as an exception from AddAsync. It is caught by the
                    // general catch, rolled back and rethrown.
                    await _addJobExecutionInformationDataAccessService.AddAsync(jobInformation, cancellationToken);
                }

                isOperationSuccessful = true;
            }
            catch (DataStoreException ex)
            {
                _logger.Error(ex, "Data store failure while saving job execution information (async).");

                isOperationSuccessful = false;

                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while saving job execution information (async).");

                isOperationSuccessful = false;

                throw;
            }
            finally
            {
                if (isOperationSuccessful)
                    databaseStoreService.Commit();
                else
                    databaseStoreService.Rollback();
            }
        }

        #endregion Methods
    }
}
