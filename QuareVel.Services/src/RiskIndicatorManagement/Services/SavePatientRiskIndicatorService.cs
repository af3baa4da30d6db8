/*
 * Records a risk indicator against a patient inside one data store transaction, in a blocking and
 * an asynchronous form that follow the same steps. Each call fetches the patient-and-tests store
 * from the factory, starts a transaction, hands the indicator to the add data access service and
 * commits. The result is a success flag plus an optional message id. Data store failures become
 * (false, GeneralDatabaseFailure) after a rollback. Any other exception is rolled back, logged and
 * rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.RiskIndicatorManagement.Services
{
    /// <inheritdoc />
    internal class SavePatientRiskIndicatorService : ISavePatientRiskIndicatorService
    {
        /// <summary>
        /// Created once in the constructor under Constants.LoggerName; it records only unexpected
        /// exceptions, never the mapped DataStoreException cases.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The store is requested from this factory on every call instead of being held in a field.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddPatientRiskIndicatorDataAccessService _addPatientRiskIndicatorDataAccessService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SavePatientRiskIndicatorService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="addPatientRiskIndicatorDataAccessService"></param>
        /// <exception cref="System.ArgumentNullException">
        /// logFactoryService
        /// or
        /// dataStoreFactoryService
        /// or
        /// addPatientRiskIndicatorDataAccessService
        /// </exception>
        public SavePatientRiskIndicatorService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddPatientRiskIndicatorDataAccessService addPatientRiskIndicatorDataAccessService)
        {
            // The log factory is validated but not kept; its only use is creating _logger at the
            // end of the constructor.
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService =
                dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addPatientRiskIndicatorDataAccessService = addPatientRiskIndicatorDataAccessService ??
                                                        throw new ArgumentNullException(
                                                            nameof(addPatientRiskIndicatorDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public (bool, Guid?) AddPatientRiskIndicator(PatientRiskIndicator patientRiskIndicator)
        {
            if (patientRiskIndicator == null)
                throw new ArgumentNullException(nameof(patientRiskIndicator));

            // Resolved before the try block so the catch clauses can roll back this same store
            // instance.
            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                    .DataStorePatientAndTests);
            try
            {
                // StartTransaction sits inside the try, so a DataStoreException raised while
                // starting also leads to Rollback and a failure result.
                databaseStoreService.StartTransaction();

                _addPatientRiskIndicatorDataAccessService.AddPatientRiskIndicator(patientRiskIndicator);

                databaseStoreService.Commit();

                // Success returns (true, null); the Guid slot is only filled on failure.
                return (true, null);
            }
            catch (DataStoreException)
            {
                // Expected store failures are not logged; the transaction is undone and the
                // failure becomes a GeneralDatabaseFailure result.
                databaseStoreService.Rollback();
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                // Any other exception is rolled back and logged, then rethrown with a bare throw
                // so the original stack trace is kept.
                databaseStoreService.Rollback();
                _logger.Error(e, "Failure while adding patient risk indicator.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool, Guid?)> AddPatientRiskIndicatorAsync(
            PatientRiskIndicator patientRiskIndicator,
            CancellationToken cancellationToken)
        {
            if (patientRiskIndicator == null)
                throw new ArgumentNullException(nameof(patientRiskIndicator));

            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                    .DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction();

                // The token only reaches the data access call. If that call throws
                // OperationCanceledException, the exception is not a DataStoreException, so it
                // takes the general catch: rolled back, logged and rethrown.
                await _addPatientRiskIndicatorDataAccessService.AddPatientRiskIndicatorAsync(patientRiskIndicator,
                    cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                databaseStoreService.Rollback();
                _logger.Error(e, "Failure while adding risk indicator async.");
                throw;
            }
        }
    }
}
