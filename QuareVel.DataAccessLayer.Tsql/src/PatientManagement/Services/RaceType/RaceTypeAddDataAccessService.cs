/*
 * Inserts a race type record into the configurations data store, with a synchronous and an
 * asynchronous entry point that follow the same steps. Each public method checks its argument,
 * resolves the started database store, stamps Created and Modified on the passed object, has
 * GetDbCommand build an insert command from it, and runs that command through the store's
 * execution service. The race type is changed in place, so the caller keeps the new timestamps
 * even when the insert then fails.
 */
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.RaceType
{
    /// <summary>
    /// Service RaceTypeAddDataAccessService implements adding of a race type to the data store.
    /// </summary>
    internal class RaceTypeAddDataAccessService : IAddRaceTypeDataAccessService
    {

        private readonly QuareVel.Logger.Contracts.Services.ILogger        _logger;
        private readonly IProvideDataStoreFactoryService        _dataStoreFactoryService;
        /// <summary>
        /// Source of the current time for both timestamps; Now is read twice per call, so a new
        /// record's Created and Modified may differ slightly.
        /// </summary>
        private readonly IProvideDateTimeInformation            _dateTimeInformationService;

        public RaceTypeAddDataAccessService(ILogFactoryService logFactoryService      //
                                          , IProvideDataStoreFactoryService dataStoreFactoryService      //
                                          , IProvideDateTimeInformation dateTimeInformationService      //
        )
        {
            logFactoryService.ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService    = dataStoreFactoryService    ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new System.ArgumentNullException(nameof(dateTimeInformationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/> 
        public void AddRaceType(QuareVel.PatientManagement.Model.RaceType raceType)
        {
            raceType.ArgumentNullException(nameof(raceType));
            // The lookup sits outside the try block, so a failure to resolve the configurations
            // store reaches the caller without being logged here.
            IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql
                                                                   .DataStoreConfigurations);
            try
            {
                // A Created value of MinValue means it was never set and is replaced with the
                // current time; any other value is kept. Modified is always reset to now.
                raceType.Created  = raceType.Created != System.DateTime.MinValue ? raceType.Created : _dateTimeInformationService.Now;
                raceType.Modified = _dateTimeInformationService.Now;

                // This must come after both assignments, because the command is built from the
                // object's current values.
                IDbCommand dbCommand = GetDbCommand(dataStoreService, raceType);

                IExecuteDbCommandService dbCommandExecutionService = dataStoreService.GetDbCommandExecutionService();
                // Nothing is returned, so the caller learns of success only from the absence of an
                // exception.
                dbCommandExecutionService.ExecuteNonQuery(dbCommand);
            }
            catch (System.Exception exc)
            {
                const string message = "Failure while storing new race type.";
                _logger.Error(exc, message);
                // The bare throw keeps the original exception and stack trace for the caller,
                // after the error has been logged once.
                throw;
            }
        }

        
        /// <inheritdoc/> 
        public async System.Threading.Tasks.Task AddRaceTypeAsync(QuareVel.PatientManagement.Model.RaceType raceType, CancellationToken cancellationToken)
        {
            raceType.ArgumentNullException(nameof(raceType));
            // As in the sync path, the store lookup and the argument check are outside the try
            // block and are not logged on failure.
            IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql
                                                                   .DataStoreConfigurations);
            try
            {
                // Same timestamp rule as the sync path: keep a set Created, stamp Modified with
                // now.
                raceType.Created  = raceType.Created != System.DateTime.MinValue ? raceType.Created : _dateTimeInformationService.Now;
                raceType.Modified = _dateTimeInformationService.Now;

                IDbCommand dbCommand = GetDbCommand(dataStoreService, raceType);
               
                IExecuteDbCommandService dbCommandExecutionService = dataStoreService.GetDbCommandExecutionService();
                // Cancellation is passed only to the execution; the command is built synchronously
                // before it.
                await dbCommandExecutionService.ExecuteNonQueryAsync(dbCommand, cancellationToken);
            }
            catch (System.Exception exc)
            {
                const string message = "Failure while storing new race type async.";
                _logger.Error(exc, message);
                // The bare throw rethrows the same exception; an OperationCanceledException from
                // cancellation would also be logged as an error here before it propagates.
                throw;
            }
        }

        

        #region private methods
        /// <summary>
        /// Method GetDbCommand returns the sql command to insert the race type record.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, QuareVel.PatientManagement.Model.RaceType raceType)
        {
            // These checks repeat the callers' checks. Being static, the method has no logger, so
            // its failures are logged only by the callers' catch blocks.
            databaseStoreService.ArgumentNullException(nameof(databaseStoreService));
            raceType.ArgumentNullException(nameof(raceType));

            // The manipulation service is typed to RaceType and builds the insert from that
            // model's mapped properties.
            AdoNetCore.Contracts.Services.DML.IProvideDataManipulationCommandService<QuareVel.PatientManagement.Model.RaceType> dataManipulationService = databaseStoreService.GetDataManipulationService<QuareVel.PatientManagement.Model.RaceType>();
            // UseAllColumns makes the insert write every mapped column of RaceType, including
            // Created and Modified as set above.
            IDbCommand dbCommand = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, raceType);

            return dbCommand;
        }
        
        #endregion
    }
}
