/*
 * Checks whether an instrument code is free by counting Instrument rows that have that code. It
 * can leave out one instrument's own row, so that instrument does not conflict with itself. The
 * private builder writes parameterised SQL text, taking the table and code column names from the
 * store's schema. It trims the text with the string service and attaches the store's transaction
 * or connection. The sync and async methods run it with ExecuteScalar and report unique when the
 * count is zero, logging and rethrowing any failure.
 */
using System.Text;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement;

/// <summary>
/// Implementation of <see cref="IProvideUniqueInstrumentCodeVerificationService"/> that uses ADO.NET.
/// </summary>
internal class UniqueInstrumentCodeVerificationService : IProvideUniqueInstrumentCodeVerificationService
{
	private readonly ILogger _logger;
	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
	/// <summary>
	/// Used only to trim the assembled SQL text before the command is created.
	/// </summary>
	private readonly IProvideStringExtensionsService _stringService;

	/// <summary>
	/// A new instance of <see cref="UniqueInstrumentCodeVerificationService"/>.
	/// </summary>
	/// <param name="logFactoryService">The service that provides logging capabilities.</param>
	/// <param name="dataStoreFactoryService">The service that provides capability to access a data store.</param>
	/// <param name="stringService">The service that provides additional operations for strings.</param>
	public UniqueInstrumentCodeVerificationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideStringExtensionsService stringService)
	{
		// Validations
		if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

		// Initializations
		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
		_stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	#region IProvideUniqueInstrumentCodeVerificationService

	/// <inheritdoc/>
	public bool IsInstrumentCodeUnique(string instrumentCode, Guid? instrumentId)
	{
		// Validations
		if (String.IsNullOrWhiteSpace(instrumentCode)) throw new ArgumentNullException(nameof(instrumentCode));

		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		// A null, empty or whitespace-only code has already been rejected above with
		// ArgumentNullException, before the store is obtained.
		try
		{
			// Get the command
			var dbCommand = this.GetDbCommand(databaseStoreService, instrumentCode, instrumentId);

			// Execute command
			var executionService = databaseStoreService.GetDbCommandExecutionService();
			// The scalar is cast to int?, and a null result is treated as 0. A count of 0 returns
			// true, and any count of 1 or more returns false.
			var result = (int?)executionService.ExecuteScalar(dbCommand) ?? 0;

			return result == 0;
		}
		catch (Exception exception)
		{
			// Logs the code being checked, then rethrows unchanged.
			_logger.Error(exception, $"Failure while verifying uniqueness of instrument code  \"{instrumentCode}\".");
			throw;
		}
	}

	/// <inheritdoc/>
	public async Task<bool> IsInstrumentCodeUniqueAsync(string instrumentCode, Guid? instrumentId, CancellationToken cancellationToken)
	{
		// Validations
		if (String.IsNullOrWhiteSpace(instrumentCode)) throw new ArgumentNullException(nameof(instrumentCode));

		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			// Get the command
			var dbCommand = this.GetDbCommand(databaseStoreService, instrumentCode, instrumentId);

			// Execute command
			var executionService = databaseStoreService.GetDbCommandExecutionService();
			// Same as the sync path: the awaited scalar is cast, null becomes 0, and only 0 means
			// unique.
			var result = (int?)(await executionService.ExecuteScalarAsync(dbCommand, cancellationToken)) ?? 0;

			return result == 0;
		}
		catch (Exception exception)
		{
			_logger.Error(exception, $"Failure while verifying uniqueness of instrument code  \"{instrumentCode}\".");
			throw;
		}
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// When instrumentIdOwner is set, the row with that Id is left out of the count. For example,
	/// if the only row with code "X" belongs to that Id, the count is 0 and the code counts as
	/// unique. With no Id, that same row makes the count 1.
	/// </summary>
	private System.Data.IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, string instrumentCode, Guid? instrumentIdOwner)
	{
		// Validations
		if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
		// Checked again because this builder also guards its own inputs, separately from the
		// public callers.
		if (String.IsNullOrWhiteSpace(instrumentCode)) throw new ArgumentNullException(nameof(instrumentCode));

		// Get the command to execute
		var instrumentDataManipulationService = databaseStoreService.GetDataManipulationService<Instrument>();
		// The schema supplies the table name and the database column mapped to Instrument.Code.
		var instrumentSchema = instrumentDataManipulationService.GetSchema();
		var parameters = new List<System.Data.IDbDataParameter>();

		// The code parameter is marked non-nullable (the false argument), has Varchar type and is
		// input-only. It is always added.
		var whereInstrumentCodeParameter = databaseStoreService.GetDbCommandParameterService().Create("@WhereInstrumentCode", instrumentCode, false, PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.Varchar, null, System.Data.ParameterDirection.Input);
		parameters.Add(whereInstrumentCodeParameter);

		// This parameter is created even when the Id is null, so its name is available. It is
		// added to the command only when a value exists, which matches the SQL below that
		// references it only in that case.
		var whereIdParameter = databaseStoreService.GetDbCommandParameterService().Create("@WhereId", instrumentIdOwner, true, PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.UniqueIdentifier, null, System.Data.ParameterDirection.Input);
		if (instrumentIdOwner.HasValue)
		{
			parameters.Add(whereIdParameter);
		}

		var sqlStringBuilder = new StringBuilder();
		// The table name from the schema is put in brackets and aliased as I, which the conditions
		// below use.
		sqlStringBuilder.Append($"SELECT COUNT(*) FROM [{instrumentSchema.Name}] AS I");
		// The code column name comes from the schema rather than being written literally, and is
		// compared to the code parameter.
		sqlStringBuilder.Append($" WHERE I.{instrumentSchema.GetColumnName(nameof(Instrument.Code))} = {whereInstrumentCodeParameter.ParameterName}");
		if (instrumentIdOwner.HasValue)
		{
			// The Id column name is written literally here, unlike the code column. The clause is
			// appended under the same condition that added the parameter, so the SQL and the
			// parameter list stay in step.
			sqlStringBuilder.Append($" AND I.Id <> {whereIdParameter.ParameterName}");
		}

		// Trimmed through the string service before the command is created from it.
		var sql = _stringService.TrimWhiteSpaces(sqlStringBuilder.ToString());

		var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(sql, System.Data.CommandType.Text, null, null, parameters.ToArray());
		// Binds the command to the store's current transaction or connection here, so callers can
		// execute it directly.
		databaseStoreService.AssignTransactionOrConnection(dbCommand);

		return dbCommand;
	}

	#endregion
}
