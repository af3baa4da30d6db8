/*
 * Loads the facility-to-location-type association rows for one facility, optionally keeping only
 * those whose joined location type has a null Inactive column. The synchronous and asynchronous
 * methods follow the same steps. Each gets a database data store through GetStarted and builds one
 * parameterized SELECT with the private command builder. It then passes that command to the data
 * store's entities provider for FacilityLocationTypeAssociation, which maps the rows. The builder
 * takes the table schema, the parameter and command creation, and the connection or transaction
 * from the same data store instance. Failures are logged and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.LocationManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement
{
    internal class FacilityLocationTypeAssociationListDataAccessLoadService
        : ILoadFacilityLocationTypeAssociationListDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public FacilityLocationTypeAssociationListDataAccessLoadService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The log factory is checked by hand because it is only used to create the logger and
            // is never stored in a field.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public IEnumerable<FacilityLocationTypeAssociation> LoadFacilityLocationTypeAssociations(
            Guid facilityId,
            bool loadActiveLocationTypesOnly)
        {
            // The data store is obtained before the try block, so a failure while getting or
            // starting it is not logged by this method.
            var dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var command = GetLoadFacilityLocationTypeAssociationsCommand(dataStore, facilityId, loadActiveLocationTypesOnly);
                var entitiesProviderService = dataStore.GetEntitiesProviderService<FacilityLocationTypeAssociation>();
                var facilityLocationTypeAssociations = entitiesProviderService.Get(command);
                return facilityLocationTypeAssociations;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while loading all facilityLocationTypeAssociations.");
                // A bare throw rethrows the original exception with its stack trace, after the
                // error has been logged.
                throw;
            }
        }

        public async Task<IEnumerable<FacilityLocationTypeAssociation>> LoadFacilityLocationTypeAssociationsAsync(
            Guid facilityId,
            bool loadActiveLocationTypesOnly,
            CancellationToken cancellationToken)
        {
            var dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var command = GetLoadFacilityLocationTypeAssociationsCommand(dataStore, facilityId, loadActiveLocationTypesOnly);
                var entitiesProviderService = dataStore.GetEntitiesProviderService<FacilityLocationTypeAssociation>();
                var facilityLocationTypeAssociations = await entitiesProviderService.GetAsync(command, cancellationToken);
                return facilityLocationTypeAssociations;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while loading all facilityLocationTypeAssociations async.");
                throw;
            }
        }

        /// <summary>
        /// The same text is built for both the synchronous and asynchronous loads, so a change here
        /// affects both.
        /// </summary>
        private IDbCommand GetLoadFacilityLocationTypeAssociationsCommand(
            IProvideDatabaseDataStoreService databaseStoreService,
            Guid facilityId,
            bool loadActiveLocationTypesOnly)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));

            // The aliases qualify every column, because both joined tables may share column names
            // such as an id.
            const string flta = "FLTA";
            const string lt = "LT";

            var dataManipulationService = databaseStoreService.GetDataManipulationService<FacilityLocationTypeAssociation>()
                .UseAllColumns();
            var tableFlta = dataManipulationService.GetSchema();

            var ltDataManipulationService = databaseStoreService.GetDataManipulationService<LocationType>()
                .UseAllColumns();
            var tableLt = ltDataManipulationService.GetSchema();

            // The parameter name is "WHERE" joined to the column name, so a FacilityId column
            // named "FacilityId" gives "WHEREFacilityId".
            const string where = "WHERE";
            var parameterFacilityId = databaseStoreService.GetDbCommandParameterService().Create(
                $"{where}{tableFlta.GetColumnName(nameof(FacilityLocationTypeAssociation.FacilityId))}",
                facilityId);

            var sb = new StringBuilder();
            // Only FLTA columns are selected, so the LT table is used solely for the join and the
            // filter, and the rows map to FacilityLocationTypeAssociation alone.
            sb.Append($"SELECT {dataManipulationService.GetColumnNames(flta)}");
            sb.Append($" FROM {tableFlta.Name} as {flta}");
            // An inner join drops any association whose LocationTypeId matches no location type
            // row, even when loadActiveLocationTypesOnly is false.
            sb.Append($" INNER JOIN {tableLt.Name} as {lt}");
            sb.Append($"         ON {lt}.{tableLt.GetColumnName(nameof(LocationType.Id))} = {flta}.{tableFlta.GetColumnName(nameof(FacilityLocationTypeAssociation.LocationTypeId))}");
            sb.Append($" WHERE {flta}.{tableFlta.GetColumnName(nameof(FacilityLocationTypeAssociation.FacilityId))} = {parameterFacilityId.ParameterName}");
            // A location type counts as active only when Inactive IS NULL; any non-null value, of
            // whatever kind, excludes it.
            if (loadActiveLocationTypesOnly)
            {
                sb.Append($" AND {lt}.{tableLt.GetColumnName(nameof(LocationType.Inactive))} IS NULL");
            }
            var commandString = sb.ToString();

            // The command is created with no connection or transaction, and the next call then
            // attaches the data store's connection or transaction.
            var command = databaseStoreService.GetDbCommandCreationService().Create(
                commandText: commandString,
                commandType: CommandType.Text,
                connection: null,
                transaction: null,
                parameterFacilityId);

            databaseStoreService.AssignTransactionOrConnection(command);
            return command;
        }
    }
}
