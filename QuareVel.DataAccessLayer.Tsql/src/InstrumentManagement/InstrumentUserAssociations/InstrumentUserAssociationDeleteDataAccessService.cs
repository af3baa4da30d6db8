/*
 * Deletes instrument-user association rows that match one key, either an instrument ID or a user
 * ID, with sync and async versions of each. Every public method rejects Guid.Empty and gets a
 * started store. It then builds a delete command from one of the two private builders and runs it
 * as a non-query. Each builder filters on exactly one column. Exceptions are logged and rethrown,
 * except those whose exact type is DataStoreException, which pass through without logging here.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentUserAssociations;

/// <summary>
/// Implementation of <see cref="IDeleteInstrumentUserAssociationDataAccessService"/> that uses ADO.NET.
/// </summary>
internal class InstrumentUserAssociationDeleteDataAccessService : IDeleteInstrumentUserAssociationDataAccessService
{
	/// <summary>
	/// Created from the log factory under Constants.LoggerName and used only in the catch blocks.
	/// </summary>
	private readonly ILogger _logger;
	/// <summary>
	/// Asked for a started store on every call, so nothing about the store is kept on the instance.
	/// </summary>
	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	/// <summary>
	/// A new instance of <see cref="InstrumentUserAssociationDeleteDataAccessService"/>.
	/// </summary>
	/// <param name="logFactoryService">The service that provides logging capabilities.</param>
	/// <param name="dataStoreFactoryService">The service that provides capability to access a data store.</param>
	public InstrumentUserAssociationDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
	{
		// Validations
		if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

		// Initializations
		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	#region IDeleteInstrumentUserAssociationDataAccessService

	/// <inheritdoc/>
    public void DeleteInstrumentUserAssociationsByInstrumentId(Guid instrumentId)
    {
		// Validations
		if (instrumentId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(instrumentId));

		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		// Guid.Empty has already been rejected above with ArgumentOutOfRangeException, before any
		// store is obtained.
		try
		{
			// Get the command
			var dbCommand = this.GetDeleteByInstrumentIdCommand(databaseStoreService, instrumentId);

			// Execute command
			var executionService = databaseStoreService.GetDbCommandExecutionService();
			// Removes every association whose InstrumentId equals the given value. The row count
			// is not checked, so matching no rows ends normally.
			executionService.ExecuteNonQuery(dbCommand);
		}
		catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
		{
			// The filter compares the exact runtime type, so a DataStoreException skips this log
			// and propagates as is. A type derived from DataStoreException is still logged here
			// before being rethrown.
			_logger.Error(exception, $"Failure while deleting {nameof(InstrumentUserAssociation)} with by instrument ID \"{instrumentId}\".");
			// Rethrown with its original stack trace after logging.
			throw;
		}
	}

	/// <inheritdoc/>
    public async Task DeleteInstrumentUserAssociationsByInstrumentIdAsync(Guid instrumentId, CancellationToken cancellationToken)
    {
		// Validations
		if (instrumentId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(instrumentId));

		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			// Get the command
			var dbCommand = this.GetDeleteByInstrumentIdCommand(databaseStoreService, instrumentId);

			// Execute command
			var executionService = databaseStoreService.GetDbCommandExecutionService();
			// The returned count is kept but not inspected, so a delete that matches zero rows
			// completes without error.
			var deletedCount = await executionService.ExecuteNonQueryAsync(dbCommand, cancellationToken);
		}
		catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
		{
			// The same type filter as the sync method applies, so only exceptions that are not
			// exactly DataStoreException reach this log.
			_logger.Error(exception, $"Failure while deleting {nameof(InstrumentUserAssociation)} with by instrument ID \"{instrumentId}\".");
			throw;
		}
	}

	/// <inheritdoc/>
	public void DeleteInstrumentUserAssociationsByUserId(Guid userId)
	{
		// Validations
		if (userId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(userId));

		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		// Guid.Empty has already been rejected above, so the delete below is always built with a
		// non-empty user ID.
		try
		{
			// Get the command
			var dbCommand = this.GetDeleteByUserCommand(databaseStoreService, userId);

			// Execute command
			var executionService = databaseStoreService.GetDbCommandExecutionService();
			// Removes the given user's associations with every instrument. Zero matches is not
			// treated as an error.
			executionService.ExecuteNonQuery(dbCommand);
		}
		catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
		{
			// Exactly DataStoreException bypasses this log. Everything else, including argument
			// errors from the builder, is logged and rethrown.
			_logger.Error(exception, $"Failure while deleting {nameof(InstrumentUserAssociation)} with by user ID \"{userId}\".");
			throw;
		}
	}

	/// <inheritdoc/>
	public async Task DeleteInstrumentUserAssociationsByUserIdAsync(Guid userId, CancellationToken cancellationToken)
	{
		// Validations
		if (userId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(userId));

		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			// Get the command
			var dbCommand = this.GetDeleteByUserCommand(databaseStoreService, userId);

			// Execute command
			var executionService = databaseStoreService.GetDbCommandExecutionService();
			// As in the instrument variant, the count is not checked and the token is passed to
			// the execution.
			var deletedCount = await executionService.ExecuteNonQueryAsync(dbCommand, cancellationToken);
		}
		catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
		{
			// Logged with the user ID so the failing call can be traced, then rethrown unchanged.
			_logger.Error(exception, $"Failure while deleting {nameof(InstrumentUserAssociation)} with by user ID \"{userId}\".");
			throw;
		}
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Builds a DELETE with a single condition on InstrumentId, through the Instrument-user
	/// association DML service. A null store throws ArgumentNullException before anything is built.
	/// </summary>
	private System.Data.IDbCommand GetDeleteByInstrumentIdCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid instrumentId)
	{
		// Validations
		if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));

		// Get the command to execute
		var instrumentUserAssociationDmlService = databaseStoreService.GetDataManipulationService<InstrumentUserAssociation>();
		// InstrumentId is the only condition, so the associations of every user linked to this
		// instrument are deleted together.
		var result = instrumentUserAssociationDmlService.WhereColumnValue((InstrumentUserAssociation assoc) => assoc.InstrumentId, instrumentId)
														.GetDeleteCommand(databaseStoreService);

		return result;
	}

	/// <summary>
	/// Mirrors the instrument builder, with UserId as the only condition.
	/// </summary>
	private System.Data.IDbCommand GetDeleteByUserCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid userId)
	{
		// Validations
		if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));

		// Get the command to execute
		var instrumentUserAssociationDmlService = databaseStoreService.GetDataManipulationService<InstrumentUserAssociation>();
		// With UserId as the only condition, every association of this user is deleted, whatever
		// the instrument.
		var result = instrumentUserAssociationDmlService.WhereColumnValue((InstrumentUserAssociation assoc) => assoc.UserId, userId)
														.GetDeleteCommand(databaseStoreService);

		return result;
	}

	#endregion
}
