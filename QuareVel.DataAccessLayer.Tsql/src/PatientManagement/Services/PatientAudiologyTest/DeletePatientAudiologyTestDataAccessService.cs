/*
 * Deletes the audiology test information rows whose TestDetailId equals a given ID, either
 * synchronously or asynchronously, against the data store registered under the patient-and-tests
 * key. Both public methods follow the same path. Each rejects an empty ID, asks the factory for a
 * started database store service, builds the delete command through
 * GetDeletePatientAudiologyTestCommand and executes it as a non-query. Failures other than an
 * exact DataStoreException are logged and then rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientAudiologyTest
{
    internal class DeletePatientAudiologyTestDataAccessService : IDeletePatientAudiologyTestDataAccessService 
    {
        #region Private read-only members

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        #endregion

        /// <summary>
        /// Both dependencies are required, and the log factory is checked first. The logger is
        /// created once from the factory under the shared logger name.
        /// </summary>
        public DeletePatientAudiologyTestDataAccessService([JetBrains.Annotations.NotNull] ILogFactoryService logFactoryService, [JetBrains.Annotations.NotNull] IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void DeletePatientAudiologyTest(Guid audiologyTestInformationId)
        {
            // An empty GUID is rejected before any data store is requested, so no command is ever
            // built for it.
            if (audiologyTestInformationId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

            // The store service comes back already started, so the command built next can be
            // executed straight away without further setup.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                var command = GetDeletePatientAudiologyTestCommand(databaseStoreService, audiologyTestInformationId);

                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            }
            catch (Exception exception) when (exception.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreException))
            {
                // The catch filter compares the exact runtime type. A DataStoreException passes
                // through unlogged, while derived types and every other exception are logged here.
                // The bare throw keeps the original stack trace.
                _logger.Error(exception, $"Failure while deleting patient audiology tests with patient ID \"{audiologyTestInformationId}\".");
                throw;
            }
        }

        public async Task DeletePatientAudiologyTestAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken)
        {
            if (audiologyTestInformationId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                var command = GetDeletePatientAudiologyTestCommand(databaseStoreService, audiologyTestInformationId);

                // The cancellation token is passed on to the executor; no other cancellation check
                // is made in this method.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            }
            catch (Exception exception) when (exception.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreException))
            {
                _logger.Error(exception, $"Failure while deleting patient audiology tests with patient ID \"{audiologyTestInformationId}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// Builds, but does not execute, a delete command on the AudiologyTestInformation entity,
        /// limited to rows whose TestDetailId equals the given ID. The store service supplies the
        /// manipulation builder and is also handed to GetDeleteCommand.
        /// </summary>
        private static IDbCommand GetDeletePatientAudiologyTestCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid? audiologyTestInformationId)
        {
            if (databaseStoreService is null)
                throw new ArgumentNullException(nameof(databaseStoreService));

            // Repeats the empty-ID check of the public methods, so this helper also refuses an
            // empty GUID when it is called on its own.
            if (audiologyTestInformationId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

            var deletePatientAudiologyTestCommand = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>()
                                                                        .WhereColumnValue(ati => ati.TestDetailId, audiologyTestInformationId)
                                                                        .GetDeleteCommand(databaseStoreService);

            return deletePatientAudiologyTestCommand;
        }
    }
}
