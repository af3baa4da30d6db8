/*
 * Answers whether any row in the facility and location type association table references a given
 * location type ID, by counting matching rows. The sync and async public methods take the same
 * path: get a started database data store, call Initialize to resolve the association table's
 * schema once, build a parameterized COUNT(*) command in GetQueryCommand, and run it as a scalar.
 * A non-zero count means the location is used. Initialize must run before GetQueryCommand, because
 * the latter reads the table field that Initialize fills. Any exception is logged and rethrown.
 */
#region Using

using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services;

#endregion

namespace QuareVel.DataAccessLayer.Tsql.LocationManagement
{
	/// <summary>
	/// Verifies if a location is used by a any facility in underlying data store.
	/// </summary>
	internal class VerifyLocationUsedByFacilityDataAccessService: IVerifyLocationUsedByFacilityDataAccessService
	{
		private readonly object _initializationLocker = new object();
		
		private readonly ILogger _logger;
		private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
		private readonly IProvideSchemaInformationService _schemaInformationService;
		private readonly IProvideStringExtensionsService _stringService;
		
		/// <summary>
		/// Schema of the association table. It stays null until Initialize assigns it, and
		/// GetQueryCommand reads its name and columns.
		/// </summary>
		private IDatabaseTable _facilityLocationTypeAssociationTable;
		/// <summary>
		/// Set to true only inside the lock, after the table field is assigned, so true means the
		/// table is available.
		/// </summary>
		private bool _isInitialized;

		public VerifyLocationUsedByFacilityDataAccessService(ILogFactoryService logFactoryService,
		                                                     IProvideDataStoreFactoryService dataStoreFactoryService,
		                                                     ITypeResolverService typeResolverService,
		                                                     IProvideStringExtensionsService stringService)
		{
			if (typeResolverService == null)
			{
				throw new ArgumentNullException("typeResolverService");
			}
			if (logFactoryService == null)
			{
				throw new ArgumentNullException("logFactoryService");
			}

			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
			_stringService = stringService ?? throw new ArgumentNullException("stringService");
			// The schema service is resolved by the same data store configurations that the data
			// store factory uses later.
			_schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		/// <summary>
		/// Gets a value indicating whether specified location is used by any facility.
		/// </summary>
		/// <param name="locationTypeId">Location type ID to verify.</param>
		/// <returns>
		/// TRUE if the specified location is used by any of the facilities; otherwise FALSE.
		/// </returns>
		public bool IsLocationUsedByAnyFacility(Guid locationTypeId)
		{
			IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			
			try
			{
				// Must come before GetQueryCommand, which dereferences
				// _facilityLocationTypeAssociationTable.
				Initialize();

				IDbCommand command = GetQueryCommand(dataStore, locationTypeId);
				
				IExecuteDbCommandService databaseExecuteService = dataStore.GetDbCommandExecutionService();
				// A null scalar becomes 0 through the nullable cast, so the result is false. A
				// count of 3 gives true, and 0 gives false.
				int result = (int?) databaseExecuteService.ExecuteScalar(command) ?? 0;
				return result != 0;
			}
			catch (Exception exception)
			{
				_logger.Error(exception, "Failure while querying number of location type by facility.");
				// A bare throw rethrows the original exception with its stack trace, after the
				// message above has been logged.
				throw;
			}
		}

		/// <summary>
		/// Gets a <see cref="Task"/> that, when awaited, will return a value indicating whether specified location is 
		/// used by any facility.
		/// </summary>
		/// <param name="locationTypeId">Location type ID to verify.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/> to monitor cancellation requests.</param>
		/// <returns>
		/// TRUE if the specified location is used by any of the facilities; otherwise FALSE.
		/// </returns>
		public async Task<bool> IsLocationUsedByAnyFacilityAsync(Guid locationTypeId, CancellationToken cancellationToken)
		{
			IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			
			try
			{
				Initialize();

				IDbCommand command = GetQueryCommand(dataStore, locationTypeId);

				IExecuteDbCommandService databaseExecuteService = dataStore.GetDbCommandExecutionService();
				int result = (int?) await databaseExecuteService.ExecuteScalarAsync(command, cancellationToken) ?? 0;
				// Same rule as the synchronous method: only a count of zero, or a null scalar,
				// reports the location as unused.
				return result != 0;
			}
			catch (Exception exception)
			{
				_logger.Error(exception, "Failure while querying number of location type by facility async.");
				throw;
			}
		}
		
		#region Utility methods
		
		private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid locationTypeId)
		{
			if (databaseStoreService == null)
			{
				throw new ArgumentNullException("databaseStoreService");
			}
			
			const string whereKeyword = "WHERE";
			// The parameter name passed to Create is "WHERE" joined to the column name. For a
			// column named LocationTypeId this gives WHERELocationTypeId. The SQL below refers to
			// the parameter through its ParameterName.
			IDbDataParameter parameter = databaseStoreService.GetDbCommandParameterService().Create(whereKeyword + _facilityLocationTypeAssociationTable.Columns["LocationTypeId"].Name,
				                                                                                     locationTypeId, false, DatabaseColumnType.Guid,
				                                                                                     null, ParameterDirection.Input);
			
			const string tableAlias = "FLTA";
			var sqlBuilder = new StringBuilder();
			
			sqlBuilder.Append($"SELECT COUNT(*)");
			// The table name is wrapped in square brackets and given the FLTA alias. Column names
			// are used without brackets.
			sqlBuilder.Append($" FROM [{_facilityLocationTypeAssociationTable.Name}] as {tableAlias}");
			sqlBuilder.Append($" WHERE {tableAlias}.{_facilityLocationTypeAssociationTable.Columns["LocationTypeId"].Name} = {parameter.ParameterName}");

			// The assembled text goes through the string service's TrimWhiteSpaces before the
			// command is created.
			string commandText = _stringService.TrimWhiteSpaces(sqlBuilder.ToString());

			IDbCommand command = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text, null,
				null, parameter);
			
			// The connection and the current transaction come from the data store, so the count
			// sees whatever that transaction can see.
			command.Connection = databaseStoreService.GetDbConnection();
			command.Transaction = databaseStoreService.GetDbTransaction();
			return command;
		}
		
		private void Initialize()
		{
			// Fast path that skips the lock once the table is resolved. The check repeated inside
			// the lock stops two threads that both passed this check from resolving the table
			// twice.
			if (_isInitialized)
			{
				return;
			}

			lock (_initializationLocker)
			{
				if (_isInitialized)
				{
					return;
				}
				// The table is looked up by the FacilityLocationTypeAssociation model type.
				_facilityLocationTypeAssociationTable = _schemaInformationService[typeof(FacilityLocationTypeAssociation)];
				_isInitialized = true;
			}
		}

		#endregion
	}
}
