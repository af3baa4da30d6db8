/*
 * Deletes one patient record by id from the database data store, with a synchronous and an
 * asynchronous path that follow the same steps. Each call rejects an empty id, asks the factory
 * for a started database data store, builds a delete command filtered on the patient's Id column
 * through the shared helper, runs it and requires exactly one affected row. Any failure whose
 * exact type is not DataStoreException is logged with the patient id and rethrown unchanged.
 */
using System;
using System.Data;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services
{
    /// <summary>
    /// Interface implementation provides methods for deleting a patient.
    /// </summary>
    internal class DeletePatientDataAccessService : IDeletePatientDataAccessService
    {
        /// <summary>
        /// Created once in the constructor from the log factory and used only in the catch blocks.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Creates a new instance of the <see cref="DeletePatientDataAccessService"/>
        /// </summary>
        /// <param name="logFactoryService">The log factory service to be used.</param>
        /// <param name="dataStoreFactoryService">A data store factory implementation to be used.</param>
        public DeletePatientDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The log factory is only used to create the logger and is not stored, so it is
            // checked explicitly instead of with the null-coalescing throw used for the data store
            // factory.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc cref="IDeletePatientDataAccessService"/>
        public void DeletePatient(Guid patientId)
        {
            // An empty id is rejected before any data store is requested, so no command is built
            // for it.
            if (patientId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(patientId));
            }

            // A started store is fetched on every call, selected by the DataStorePatientAndTests
            // registration key.
            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                IDbCommand deletePatientCommand = GetDeletePatientCommand(dataStoreService, patientId);
                var affectedRows = dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deletePatientCommand);
                // Zero rows, for example an id that matches no patient, and more than one row are
                // both treated as a failed delete.
                if (affectedRows != 1)
                {
                    // The catch filter compares the exact runtime type, so this exception skips
                    // logging and propagates as is, while a subclass of DataStoreException would
                    // still be logged.
                    throw new DataStoreException("Patient could not be deleted");
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
            {
                _logger.Error(ex, $"Failure while deleting patient with ID \"{patientId}\".");
                // A bare rethrow keeps the original stack trace for callers.
                throw;
            }
        }

        /// <inheritdoc cref="IDeletePatientDataAccessService"/>
        public async Task DeletePatientAsync(Guid patientId, CancellationToken cancellationToken)
        {
            if (patientId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(patientId));
            }

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                IDbCommand deletePatientCommand = GetDeletePatientCommand(dataStoreService, patientId);
                // The token reaches the execution service, so a cancellation exception thrown here
                // passes the filter and is logged before being rethrown.
                var affectedRows = await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deletePatientCommand, cancellationToken);
                if (affectedRows != 1)
                {
                    throw new DataStoreException("Patient could not be deleted");
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
            {
                // The "(async)" suffix is the only thing that tells the two paths apart in the
                // log.
                _logger.Error(ex, $"Failure while deleting patient with ID \"{patientId}\" (async).");
                throw;
            }
        }
        
        private static IDbCommand GetDeletePatientCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid patientId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            // Both public callers already reject an empty id, so this check matters only if the
            // helper gains another caller.
            if (patientId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(patientId));
            }

            QuareVel.AdoNetCore.Contracts.Services.DML.IProvideDataManipulationCommandService<Patient> dataManipulation = databaseStoreService.GetDataManipulationService<Patient>();

            // The DML service for the Patient model adds a condition of Id equal to patientId and
            // turns it into a delete command for this store.
            IDbCommand command = dataManipulation
                .WhereColumnValue(p => p.Id, patientId)
                .GetDeleteCommand(databaseStoreService);

            return command;
        }
    }
}
