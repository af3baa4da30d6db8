/*
 * Inserts a new facility row, with a blocking and an asynchronous entry point that follow the same
 * path. Each call gets a started database data store from the factory using the shared data store
 * configurations, stamps the facility's timestamps, builds an insert command through GetDbCommand
 * and executes it. Any failure in stamping, building or executing is logged under the data access
 * logger name and rethrown unchanged.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement
{
    internal class FacilityAddDataAccessService : IAddFacilityDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// The logger is created once per instance from the factory; the factory itself is not
        /// kept.
        /// </summary>
        public FacilityAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void AddFacility(Facility facility)
        {
            if (facility is null) throw new ArgumentNullException(nameof(facility));

            // The data store is obtained outside the try block, so a failure to start it reaches
            // the caller without the log entry below.
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // DateTime.MinValue, the default of an unset DateTime, counts as "no creation time
                // given". A facility arriving with Created left at default gets Now, while one
                // with a caller-set Created keeps it. Modified is always overwritten with Now, and
                // this value is what the change service later compares against as its concurrency
                // token.
                facility.Created = (facility.Created != DateTime.MinValue) ? facility.Created : _dateTimeInformationService.Now;
                facility.Modified = _dateTimeInformationService.Now;

                IDbCommand cmd = GetDbCommand(databaseStoreService, facility);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(cmd);
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while storing new facility.");

                // A bare throw rethrows the original exception with its stack trace, after the log
                // entry is written.
                throw;
            }
        }

        public async Task AddFacilityAsync(Facility facility, CancellationToken cancellationToken)
        {
            if (facility is null) throw new ArgumentNullException(nameof(facility));

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Same timestamp rule as the blocking path: Created is kept unless it is
                // DateTime.MinValue, and Modified is set to Now.
                facility.Created = (facility.Created != DateTime.MinValue) ? facility.Created : _dateTimeInformationService.Now;
                facility.Modified = _dateTimeInformationService.Now;

                IDbCommand cmd = GetDbCommand(databaseStoreService, facility);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(cmd, cancellationToken);
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while storing new facility.");

                throw;
            }
        }

        /// <summary>
        /// Builds the insert from every mapped Facility column except Type, so Id and both
        /// timestamps are written from the object as stamped by the caller.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Facility facility)
        {
            // Both arguments are checked even though the public methods already reject a null
            // facility, so the helper also fails fast if it is called from elsewhere.
            if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
            if (facility is null) throw new ArgumentNullException(nameof(facility));

            IProvideDataManipulationCommandService<Facility> dataManipulationService = databaseStoreService.GetDataManipulationService<Facility>();

            IDbCommand cmd = dataManipulationService
                .UseAllColumns()
                .IgnoreColumn(s => s.Type)
                .GetInsertCommand(databaseStoreService, facility);

            return cmd;
        }
    }
}
