using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Provides data access methods to add a job execution information.
    /// </summary>
    internal class AddJobExecutionInformationDataAccessService : IAddJobExecutionInformationDataAccessService
    {
        #region Fields ...

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        #endregion Fields ...

        #region Constructor ...
        /// <summary>
        /// Initializes a new instance of the <see cref="AddJobExecutionInformationDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">An instance of <see cref="ILogFactoryService"/>.</param>
        /// <param name="dataStoreFactoryService">An instance of <see cref="IProvideDataStoreFactoryService"/>.</param>
        /// <param name="dateTimeInformationService">An instance of <see cref="IProvideDateTimeInformation"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown when an input argument 
        /// is <see langword="null"/>.</exception>
        public AddJobExecutionInformationDataAccessService(ILogFactoryService logFactoryService, 
                                                            IProvideDataStoreFactoryService dataStoreFactoryService,
                                                            IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Constructor ...

        #region Methods ...

        /// <summary>
        /// Adds the specified job execution information.
        /// </summary>
        /// <param name="jobExecutionInformation">An instance of <see cref="JobExecutionInformation"/>.</param>
        public void Add(JobExecutionInformation jobExecutionInformation)
        {
            // The data store is started before the null and ID checks, so it is obtained even when
            // nothing is written.
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                // A record with an empty ID is skipped without error and nothing is inserted. A
                // null argument throws inside the try and is logged here, but the log message
                // itself dereferences the argument.
                if (jobExecutionInformation.Id == Guid.Empty)
                {
                    return;
                }

                // A Created value already set by the caller is kept; DateTime.MinValue, the
                // default for an unset value, is replaced with the current time. Modified is
                // always reset to now.
                jobExecutionInformation.Created = jobExecutionInformation.Created != DateTime.MinValue ? jobExecutionInformation.Created : _dateTimeInformationService.Now;
                jobExecutionInformation.Modified = _dateTimeInformationService.Now;

                // Create the "Add" DB command.
                IDbCommand dbCommand = GetDbCommand(databaseStoreService, jobExecutionInformation);

                // Execute the "Add" command.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while storing job with ID \"{jobExecutionInformation.Id}\" (sync).");
                throw;
            }
        }

        /// <summary>
        /// Adds the specified job execution information asynchronously.
        /// </summary>
        /// <param name="jobExecutionInformation">An instance of <see cref="JobExecutionInformation"/>.</param>
        /// <param name="cancellationToken">An instance of <see cref="CancellationToken"/> that can be used to cancel the task initiated by this method.</param>
        /// <exception cref="OperationCanceledException"> Thrown when the 
        /// operation has been cancelled.</exception>
        public async Task AddAsync(JobExecutionInformation jobExecutionInformation, CancellationToken cancellationToken)
        {
            // Mirrors Add. Cancellation is excluded from logging only when the exception type is
            // exactly OperationCanceledException.
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                if (jobExecutionInformation.Id == Guid.Empty)
                {
                    return;
                }

                jobExecutionInformation.Created = jobExecutionInformation.Created != DateTime.MinValue ? jobExecutionInformation.Created : _dateTimeInformationService.Now;
                jobExecutionInformation.Modified = _dateTimeInformationService.Now;

                // Create the "Add" DB command.
                IDbCommand dbCommand = GetDbCommand(databaseStoreService, jobExecutionInformation);

                // Execute the "Add" command.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
            }
            catch (Exception exception) when (exception.GetType() != typeof(OperationCanceledException))
            {
                _logger.Error(exception, $"Failure while storing job with ID \"{jobExecutionInformation.Id}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// Creates the database command to add the <paramref name="jobExecutionInformation"/>.
        /// </summary>
        /// <param name="databaseStoreService">An instance of <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <param name="jobExecutionInformation">An instance of <see cref="JobExecutionInformation"/>.</param>
        /// <returns>An instance of <see cref="IDbCommand"/>.</returns>
        /// <exception cref="ArgumentNullException">Thrown when an input argument 
        /// is <see langword="null"/>.</exception>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, JobExecutionInformation jobExecutionInformation)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (jobExecutionInformation == null)
            {
                throw new ArgumentNullException(nameof(jobExecutionInformation));
            }

            var dmlService = databaseStoreService.GetDataManipulationService<JobExecutionInformation>();
            // The insert writes every mapped column, including the Created and Modified values set
            // just before.
            IDbCommand dbCommand = dmlService.UseAllColumns().GetInsertCommand(databaseStoreService, jobExecutionInformation);
            return dbCommand;
        }

        #endregion Methods ...
    }
}
