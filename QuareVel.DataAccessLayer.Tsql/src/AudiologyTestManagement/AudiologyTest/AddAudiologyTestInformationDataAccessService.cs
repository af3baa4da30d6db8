/*
 * Stores one audiology test record as a database insert, in a synchronous and an asynchronous form
 * that follow the same steps. Each call gets a started database store from the factory and returns
 * at once when the record has no test detail assigned. Otherwise it stamps the Created and
 * Modified times from the injected time service, builds an insert command through GetDbCommand and
 * executes it on that store. The record passed in is changed in place by the time stamping.
 * Failures inside the try block are logged with the test and patient IDs, tagged sync or async,
 * and rethrown.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest
{
    internal class AddAudiologyTestInformationDataAccessService :
        IAddAudiologyTestInformationDataAccessService
    {
        #region Fields

        /// <summary>
        /// Created in the constructor from the log factory and used only in the catch blocks of Add
        /// and AddAsync.
        /// </summary>
        private readonly ILogger _logger;

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        #endregion

        #region Constructors

        /// <summary>
        /// Each dependency is required, and a null one throws ArgumentNullException; the log
        /// factory is only used to create the logger and is not kept.
        /// </summary>
        public AddAudiologyTestInformationDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(DataAccessLayerTsqlConstants.LoggerName);
        }

        #endregion

        #region Methods

        public void Add(AudiologyTestInformation audiologyTestInformation)
        {
            // The store is obtained before the try block, so a failure to get it propagates
            // without the log entry written in the catch below.
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Nothing to do when no detail is assigned to test
                // Right now device only stores data IF detail is assigned
                if (audiologyTestInformation.TestDetailId == Guid.Empty)
                {
                    // Returning here happens before any time stamp is written, so a skipped record
                    // keeps its Created and Modified values as they were.
                    return;
                }

                // Making sure dates reflect moments of action
                audiologyTestInformation.Created =
                    (audiologyTestInformation.Created != DateTime.MinValue)
                        ? audiologyTestInformation.Created
                        : _dateTimeInformationService.Now;

                // Created keeps any value already set, and only an unset one (DateTime.MinValue)
                // takes the current time, while Modified is overwritten on every call; on a new
                // record the two values come from separate reads of Now, so they can differ
                // slightly.
                audiologyTestInformation.Modified = _dateTimeInformationService.Now;

                IDbCommand command = GetDbCommand(databaseStoreService, audiologyTestInformation);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while storing audiology test with ID \"{audiologyTestInformation.Id}\" for patient with ID \"{audiologyTestInformation.PatientId}\" (sync).");

                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the database error itself rather than a wrapper.
                throw;
            }
        }

        /// <summary>
        /// Like Add, this path does nothing when no test detail is assigned, so records without a
        /// detail are not inserted here.
        /// </summary>
        public async Task AddAsync(AudiologyTestInformation audiologyTestInformation, CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Nothing to do when no detail is assigned to test
                // Right now device only stores data IF detail is assigned
                if (audiologyTestInformation.TestDetailId == Guid.Empty)
                {
                    return;
                }

                // Making sure dates reflect moments of action
                audiologyTestInformation.Created =
                    (audiologyTestInformation.Created != DateTime.MinValue)
                        ? audiologyTestInformation.Created
                        : _dateTimeInformationService.Now;

                audiologyTestInformation.Modified = _dateTimeInformationService.Now;
                
                IDbCommand command = GetDbCommand(databaseStoreService, audiologyTestInformation);
                // The token goes to the execution service; a cancellation that surfaces as an
                // exception is also caught, logged and rethrown below.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while storing audiology test with ID \"{audiologyTestInformation.Id}\" for patient with ID \"{audiologyTestInformation.PatientId}\" (async).");

                throw;
            }
        }

        /// <summary>
        /// The insert is built by the data manipulation service for AudiologyTestInformation with
        /// UseAllColumns, so the time stamps set just before this call are part of the inserted
        /// values.
        /// </summary>
        private static IDbCommand GetDbCommand(
            IProvideDatabaseDataStoreService databaseStoreService, AudiologyTestInformation audiologyTestInformation)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (audiologyTestInformation == null)
            {
                throw new ArgumentNullException(nameof(audiologyTestInformation));
            }

            IDbCommand command =
                databaseStoreService
                    .GetDataManipulationService<AudiologyTestInformation>()
                    .UseAllColumns()
                    .GetInsertCommand(databaseStoreService, audiologyTestInformation);
            
            return command;
        }

        #endregion
    }
}
