using System;
using System.Data;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientStatusInformation;
using QuareVel.DataAccessLayer.Tsql;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientStatusInformation

{
    /// <summary>
    /// Offers methods to delete <see cref="PatientStatusInformation">patient status information</see> data objects (MS SQL database specific).
    /// </summary>
    internal class DeletePatientStatusInformationDataAccessService : IDeletePatientStatusInformationDataAccessService
    {
        #region private fields

        /// <summary>
        /// Both fields are set once in the constructor and are never null afterwards.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        #endregion private fields

        #region public constructors

        /// <summary>
        /// Creates an instance of a <see cref="DeletePatientStatusInformationDataAccessService"/> object using provided services.
        /// </summary>
        /// <param name="logFactoryService">Provides creation of <see cref="ILogger"/> instance.</param>
        /// <param name="dataStoreFactoryService">Provides creation of <see cref="IProvideDataStoreService"/> instances.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public DeletePatientStatusInformationDataAccessService
        (
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService
        )
        {
            // Checked before anything else is created, so a missing log factory fails first.
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);

        }

        #endregion public constructors

        #region public methods

        /// <summary>
        /// Deletes a <see cref="PatientStatusInformation">patient status information</see> data object.
        /// </summary>
        /// <param name="patientId">The ID of the patient status information data record that shall be deleted.</param>
        /// <exception cref="ArgumentOutOfRangeException"/>
        /// <exception cref="DataStoreException"/>
        /// <exception cref="InvalidOperationException" />
        public void DeletePatientStatusInformation(Guid patientId)
        {
            //throws an ArgumentOutOfRangeException if patientId == Guid.Empty
            if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

            // The store is obtained outside the try block, so a failure here propagates without
            // being logged by this class.
            IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            
#pragma warning disable CA1031
            // Catching every exception is acceptable here because each one is rethrown; only the
            // analyzer warning for general catches is suppressed.
            try
            {
                // The command is built inside the try block, so argument or query-building
                // failures from the helper are logged too.
                IDbCommand command = GetDeletePatientStatusInformationCommand(dataStore, patientId);
                
                // The affected-row count is not checked, so an ID with no stored record completes
                // without an error.
                dataStore.GetDbCommandExecutionService().ExecuteNonQuery(command);

            }
            catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
            {
                //log unexpected exception and rethrow
                _logger.Error(ex, $@"Failure while deleting patient status information with patient ID ""{patientId}"".");
                // The filter compares the exact type. A plain DataStoreException passes through
                // unlogged, while a subclass of it is logged here. A bare throw keeps the original
                // stack trace.
                throw;
            }
#pragma warning restore CA1031

        }

        /// <summary>
        /// Deletes a <see cref="PatientStatusInformation">patient status information</see> data object.
        /// </summary>
        /// <param name="patientId">The ID of the patient status information data record that shall be deleted.</param>
        /// <exception cref="ArgumentOutOfRangeException"/>
        /// <exception cref="DataStoreException"/>
        /// <exception cref="InvalidOperationException" />
        public async Task DeletePatientStatusInformationAsync(Guid patientId, CancellationToken cancellationToken)
        {
            //throws an ArgumentOutOfRangeException if patientId == Guid.Empty
            if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

            // As in the synchronous method, the store is started before the try, so its failures
            // are not logged here.
            IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                IDbCommand command = GetDeletePatientStatusInformationCommand(dataStore, patientId);


                // A cancellation that surfaces as any exception other than DataStoreException is
                // logged as a failure before being rethrown.
                await dataStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);


            }
            catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
            {
                //log unexpected exception and rethrow
                _logger.Error(ex, $@"Failure while deleting patient status information with patient ID ""{patientId}"" (async).");
                throw;
            }
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Creates a <see cref="IDbCommand"/> that delete a <see cref="PatientStatusInformation"/> data object.
        /// </summary>
        /// <param name="databaseStoreService"></param>
        /// <param name="patientId">The ID of the patient status information data record that shall be deleted.</param>
        /// <returns>A <see cref="IDbCommand"/> that deletes a <see cref="PatientStatusInformation"/> data object.</returns>
        /// <exception cref="ArgumentOutOfRangeException" />
        /// <exception cref="ArgumentNullException" />
        /// <exception cref="InvalidOperationException" />
        private static IDbCommand GetDeletePatientStatusInformationCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid? patientId)
        {
            // This repeats the callers' checks so the helper enforces its own preconditions.
            if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
                        
            if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

            IProvideDataManipulationCommandService<QuareVel.PatientManagement.Model.PatientStatusInformation> dml = 
                databaseStoreService.GetDataManipulationService<QuareVel.PatientManagement.Model.PatientStatusInformation>();

            // Rows are selected by the PatientId column. The returned instance is kept, so the
            // filter applies whether the call changes dml or returns a new object.
            dml = dml.WhereColumnValue(psi => psi.PatientId, patientId);

            // This only builds the command; execution and error logging are left to the caller.
            IDbCommand command = dml.GetDeleteCommand(databaseStoreService);

            return command;
        }

        #endregion private methods
    }
}
