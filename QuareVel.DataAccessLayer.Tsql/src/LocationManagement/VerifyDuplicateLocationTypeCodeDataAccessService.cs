#region Using

using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.LocationManagement.Model;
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
	/// Verifies specified location code of a location in underlying data store for duplicate.
	/// </summary>
	/// <remarks>
	/// This class represents one part of the CRUD functionality for managing location type entities in underlying
	/// data store.
	/// </remarks>
	internal class VerifyDuplicateLocationTypeCodeDataAccessService: IVerifyDuplicateLocationTypeCodeDataAccessService
	{
		private readonly object _initializationLocker = new object();
		
		private readonly ILogger _logger;
		private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
		private readonly IProvideSchemaInformationService _schemaInformationService;
		private readonly IProvideStringExtensionsService _stringService;
		
		private IDatabaseTable _locationTypeTable;
		private bool _isInitialized;

		/// <summary>
		/// The schema service is resolved here, but table metadata is read lazily in Initialize on
		/// first use.
		/// </summary>
		public VerifyDuplicateLocationTypeCodeDataAccessService(ILogFactoryService logFactoryService,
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
			_schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		/// <summary>
		/// Gets a value indicating whether specified location type code already has been used by another
		/// location type in underlying data store.
		/// </summary>
		/// <param name="locationTypeCode">Location type code to verify.</param>
		/// <param name="ownerId">
		/// An optional ID of a location type that is owner of the specified location type code. If specified then it will
		/// be excluded from the verification.
		/// </param>
		/// <returns>
		/// TRUE if the specified location type code has been already used by another location type; otherwise FALSE.
		/// </returns>
		/// <exception cref="ArgumentNullException">The value of 'locationTypeCode' parameter was NULL.</exception>
		public bool IsLocationTypeCodeDuplicate(string locationTypeCode, Guid? ownerId)
		{
			IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			
			try
			{
				// Must run before GetQueryCommand, which reads the cached table metadata for the
				// table and column names.
				Initialize();

				IDbCommand command = GetQueryCommand(dataStore, locationTypeCode, ownerId);
				
				IExecuteDbCommandService databaseExecuteService = dataStore.GetDbCommandExecutionService();
				// COUNT(*) always yields one integer row; a null scalar is treated as zero, and
				// any count above zero means the code is already taken.
				int result = (int?) databaseExecuteService.ExecuteScalar(command) ?? 0;
				return result != 0;
			}
			catch (Exception exception)
			{
				_logger.Error(exception, "Failure while querying number of location type by location type code.");
				throw;
			}
		}

		/// <summary>
		/// Gets a <see cref="Task"/> that, when awaited, will return a value indicating whether specified location type
		/// code already has been used by another location type in underlying data store.
		/// </summary>
		/// <param name="locationTypeCode">Location type code to verify.</param>
		/// <param name="ownerId">
		/// An optional ID of a location type that is owner of the specified location type code. If specified then it will
		/// be excluded from the verification.
		/// </param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/> to monitor cancellation requests.</param>
		/// <returns>
		/// TRUE if the specified location type code has been already used by another location type; otherwise FALSE.
		/// </returns>
		public async Task<bool> IsLocationTypeCodeDuplicateAsync(string locationTypeCode, Guid? ownerId, CancellationToken cancellationToken)
		{
			IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			
			try
			{
				Initialize();

				IDbCommand command = GetQueryCommand(dataStore, locationTypeCode, ownerId);

				IExecuteDbCommandService databaseExecuteService = dataStore.GetDbCommandExecutionService();
				// Same counting rule as the blocking method: a non-zero count is reported as a
				// duplicate.
				int result = (int?) await databaseExecuteService.ExecuteScalarAsync(command, cancellationToken) ?? 0;
				return result != 0;
			}
			catch (Exception exception)
			{
				_logger.Error(exception, "Failure while querying number of location type by location type code async.");
				throw;
			}
		}
		
		#region Utility methods
		
		private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, string locationTypeCode, Guid? ownerId)
		{
			if (databaseStoreService == null)
			{
				throw new ArgumentNullException("databaseStoreService");
			}
			if (locationTypeCode == null)
			{
				throw new ArgumentNullException("locationTypeCode");
			}
			
			// Stays null when no owner ID is given; it is only dereferenced under the same
			// ownerId.HasValue check below.
			IDbDataParameter ownerIdParameter = null;
			var parameters = new System.Collections.Generic.List<IDbDataParameter>();
			const string whereKeyword = "WHERE";
			// Parameter names are "WHERE" plus the column name, so with a column named Code the
			// parameter is WHERECode; the code value is always passed as a parameter and never
			// spliced into the SQL text.
			IDbDataParameter codeParameter = databaseStoreService.GetDbCommandParameterService().Create(whereKeyword + _locationTypeTable.Columns["Code"].Name,
				                                                                                          locationTypeCode, false, DatabaseColumnType.Text,
				                                                                                          null, ParameterDirection.Input);
			parameters.Add(codeParameter);
			
			// Excluding the owner's own row lets a location type keep its current code on update
			// without being reported as a duplicate of itself.
			if (ownerId.HasValue)
			{
				ownerIdParameter = databaseStoreService.GetDbCommandParameterService().Create(whereKeyword + _locationTypeTable.Columns["Id"].Name,
																																				 ownerId, false, DatabaseColumnType.Guid,
																																				 null, ParameterDirection.Input);
				parameters.Add(ownerIdParameter);
			}
			
			const string tableAlias = "LT";
			var sqlBuilder = new StringBuilder();
			
			sqlBuilder.Append($"SELECT COUNT(*)");
			// Table and column names come from schema metadata and are inserted into the SQL text
			// directly; only the values travel as parameters.
			sqlBuilder.Append($" FROM [{_locationTypeTable.Name}] as {tableAlias}");
			sqlBuilder.Append($" WHERE {tableAlias}.{_locationTypeTable.Columns["Code"].Name} = {codeParameter.ParameterName}");
			
			if (ownerId.HasValue)
			{
				sqlBuilder.Append($" AND {tableAlias}.{_locationTypeTable.Columns["Id"].Name} <> {ownerIdParameter.ParameterName}");
			}

			// The built text is passed through TrimWhiteSpaces before it is turned into a command.
			string commandText = _stringService.TrimWhiteSpaces(sqlBuilder.ToString());

			IDbCommand command = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text, null,
				                                                                             null, parameters.ToArray());
			
			// Attaching the store's connection and transaction makes the count see uncommitted
			// changes in the same unit of work.
			command.Connection = databaseStoreService.GetDbConnection();
			command.Transaction = databaseStoreService.GetDbTransaction();
			return command;
		}
		
		/// <summary>
		/// Double-checked locking: the outer check skips the lock after the first call, and the
		/// inner check stops two threads that both passed it from loading the schema twice.
		/// </summary>
		private void Initialize()
		{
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
				// The table is assigned before the flag is set, so a thread that sees the flag as
				// true also finds the table in place.
				_locationTypeTable = _schemaInformationService[typeof(LocationType)];
				_isInitialized = true;
			}
		}

		#endregion
	}
}
