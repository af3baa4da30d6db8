/*
 * Inserts instrument-user associations, one insert command per non-null association, each run as a
 * non-query. The sync and async methods both get a started store, loop over the collection and
 * build each command through the static GetDbCommand. Commands run one after another in
 * enumeration order. Any exception is logged once and rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;
using System.Data;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentUserAssociations;

/// <summary>
/// Implementation of <see cref="IAddInstrumentUserAssociationDataAccessService"/> that uses ADO.NET.
/// </summary>
internal class InstrumentUserAssociationAddDataAccessService : IAddInstrumentUserAssociationDataAccessService
{
	private readonly ILogger _logger;
	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	/// <summary>
	/// A new instance of <see cref="InstrumentUserAssociationAddDataAccessService"/>.
	/// </summary>
	/// <param name="logFactoryService">The service that provides logging capabilities.</param>
	/// <param name="dataStoreFactoryService">The service that provides capability to access a data store.</param>
	public InstrumentUserAssociationAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
	{
		// Validations
		if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

		// Initializations
		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	#region IAddInstrumentUserAssociationDataAccessService

	/// <inheritdoc/>
	public void AddInstrumentUserAssociations(IEnumerable<InstrumentUserAssociation> instrumentUserAssociations)
	{
		// A null collection is rejected before any store is obtained. An empty collection passes,
		// and nothing is executed.
		if (instrumentUserAssociations == null) throw new ArgumentNullException(nameof(instrumentUserAssociations));

		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			// Each association gets its own command and execution. If item three fails, items one
			// and two have already run, and this code does not undo them.
			foreach (var association in instrumentUserAssociations)
			{
				// Null elements are skipped without error, so the null check in GetDbCommand is
				// never reached from these loops.
				if (association != null)
				{
					// Get the command
					var dbCommand = GetDbCommand(databaseStoreService, association);

					// Execute command
					var executionService = databaseStoreService.GetDbCommandExecutionService();
					// The affected-row count is discarded, so this method does not check that each
					// insert added a row.
					executionService.ExecuteNonQuery(dbCommand);
				}
			}
		}
		catch (Exception exception)
		{
			// The same message is logged for both the sync and async paths, and the exception is
			// rethrown unchanged.
			_logger.Error(exception, $"Failure while storing new InstrumentUserAssociation.");
			throw;
		}
	}

	/// <inheritdoc/>
	public async Task AddInstrumentUserAssociationsAsync(IEnumerable<InstrumentUserAssociation> instrumentUserAssociations, CancellationToken cancellationToken)
	{
		if (instrumentUserAssociations == null) throw new ArgumentNullException(nameof(instrumentUserAssociations));

		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			foreach (var association in instrumentUserAssociations)
			{
				if (association != null)
				{
					// Get the command
					var dbCommand = InstrumentUserAssociationAddDataAccessService.GetDbCommand(databaseStoreService, association);

					// Execute command
					var executionService = databaseStoreService.GetDbCommandExecutionService();
					// Each insert is awaited before the next one starts, so async inserts also run
					// strictly in collection order. The token is passed to every execution.
					await executionService.ExecuteNonQueryAsync(dbCommand, cancellationToken);
				}
			}
		}
		catch (Exception exception)
		{
			_logger.Error(exception, $"Failure while storing new InstrumentUserAssociation.");
			throw;
		}
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Static because it uses no instance state. UseAllColumns makes the insert write every mapped
	/// column of the association, taking the values from the object passed in.
	/// </summary>
	private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, InstrumentUserAssociation association)
	{
		// Validations
		if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
		if (association == null) throw new ArgumentNullException(nameof(association));

		// Get the command to execute
		var associationDmlService = databaseStoreService.GetDataManipulationService<InstrumentUserAssociation>();
		var dataToInsert = associationDmlService.UseAllColumns()
												.GetInsertCommand(databaseStoreService, association);

		return dataToInsert;
	}

	#endregion
}
