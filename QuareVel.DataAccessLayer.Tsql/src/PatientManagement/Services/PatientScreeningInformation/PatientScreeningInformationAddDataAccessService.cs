/*
 * Inserts one patient screening record into the store registered as DataStorePatientAndTests,
 * either synchronously or asynchronously. Both public methods follow the same path: reject null,
 * get the started database store, stamp Created and Modified from the injected date-time service,
 * build an all-columns insert command through the store's data manipulation service and run it.
 * Any failure after the store is obtained is logged and rethrown unchanged.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientScreeningInformation
{
    using QuareVel.PatientManagement.Model;

    /// <inheritdoc />
    internal class PatientScreeningInformationAddDataAccessService : IAddPatientScreeningInformationDataAccessService
    {
        #region Private Fields

        private readonly ILogger _logger;

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Injected clock for Created and Modified, so timestamps come from this service rather
        /// than from the system clock directly.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        #endregion

        #region Construction

        /// <summary>
        ///     Creates a new instance of <see cref="PatientScreeningInformationAddDataAccessService" />.
        /// </summary>
        /// <param name="logFactoryService">
        ///     A reference to a <see cref="ILogFactoryService" /> instance.
        /// </param>
        /// <param name="dataStoreFactoryService">
        ///     A reference to a <see cref="IProvideDataStoreFactoryService" /> instance.
        /// </param>
        /// <param name="dateTimeInformationService">
        ///     A reference to a <see cref="IProvideDateTimeInformation" /> instance.
        /// </param>
        public PatientScreeningInformationAddDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            // Checked on its own because the factory is not stored; it is only used to create the
            // logger.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ??
                                       throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _dateTimeInformationService = dateTimeInformationService ??
                                          throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Public Members

        /// <inheritdoc />
        public void AddPatientScreeningInformation(PatientScreeningInformation patientScreeningInformation)
        {
            if (patientScreeningInformation == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformation));
            }

            // Resolved outside the try block, so a failure here is not logged by this method.
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // DateTime.MinValue is the default of an unset DateTime, so it means not yet
                // created. A record whose Created was left at its default gets the current time,
                // while one with Created already set keeps its value.
                patientScreeningInformation.Created = patientScreeningInformation.Created != DateTime.MinValue
                    ? patientScreeningInformation.Created
                    : _dateTimeInformationService.Now;

                // Modified is overwritten on every add. Now is read a second time here, so Created
                // and Modified can differ by the time between the two reads. Both values are
                // written onto the caller's object and stay set even if the insert then fails.
                patientScreeningInformation.Modified = _dateTimeInformationService.Now;

                var command = GetDbCommand(databaseStoreService, patientScreeningInformation);

                // Each call runs exactly one command, and no cleanup is needed after a failure, so
                // the catch only logs and rethrows.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while storing new patient screening information.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task AddPatientScreeningInformationAsync(PatientScreeningInformation patientScreeningInformation, CancellationToken cancellationToken)
        {
            if (patientScreeningInformation == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformation));
            }

            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // The timestamps are set before the awaited call, so a cancelled or failed insert
                // leaves them on the caller's object.
                patientScreeningInformation.Created = patientScreeningInformation.Created != DateTime.MinValue
                    ? patientScreeningInformation.Created
                    : _dateTimeInformationService.Now;

                patientScreeningInformation.Modified = _dateTimeInformationService.Now;

                var command = GetDbCommand(databaseStoreService, patientScreeningInformation);

                // The token is passed only to the command execution; the steps before it do not
                // observe cancellation.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while storing new patient screening information (async).");
                throw;
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// A static helper shared by both add methods. Its null checks repeat the callers' checks,
        /// so it stays guarded if it is reached another way.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, PatientScreeningInformation patientScreeningInformation)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (patientScreeningInformation == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformation));
            }

            IProvideDataManipulationCommandService<PatientScreeningInformation> dataManipulationService =
                databaseStoreService.GetDataManipulationService<PatientScreeningInformation>();

            // UseAllColumns makes the insert include every mapped column, so the Created and
            // Modified values set by the caller methods are written along with the rest of the
            // record.
            var command = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, patientScreeningInformation);

            return command;
        }

        #endregion
    }
}
