/*
 * Inserts one location row into the store selected by DataStoreConfigurations. The synchronous and
 * asynchronous entry points both stamp timestamps on the caller's object, build an insert through
 * GetDbCommand, execute it, and log and rethrow any failure.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LocationManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.LocationManagement;

/// <summary>
/// <para>Add location.</para>
/// </summary>
internal class LocationAddDataAccessService :
	IAddLocationDataAccessService
{
	/// <summary>
	/// Created in the constructor under Constants.LoggerName and used only to record insert
	/// failures.
	/// </summary>
	private readonly ILogger _logger;

	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	private readonly IProvideDateTimeInformation _dateTimeInformationService;

	/// <summary>
	/// <para>Initializes a new instance of <see cref="LocationAddDataAccessService"/>.</para>
	/// </summary>
	/// <param name="logFactoryService">The <see cref="ILogFactoryService"/> instance.</param>
	/// <param name="dataStoreFactoryService">The <see cref="IProvideDataStoreFactoryService"/> instance.</param>
	/// <param name="dateTimeInformationService">The <see cref="IProvideDateTimeInformation"/> instance.</param>
	public LocationAddDataAccessService(
		ILogFactoryService logFactoryService,
		IProvideDataStoreFactoryService dataStoreFactoryService,
		IProvideDateTimeInformation dateTimeInformationService)
	{
		// The log factory is needed only to create the logger, so it is checked here but not
		// stored.
		if (logFactoryService == null)
		{
			throw new ArgumentNullException(nameof(logFactoryService));
		}

		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
		_dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	/// <inheritdoc />
	public void AddLocation(LocationType location)
	{
		if (location == null)
		{
			throw new ArgumentNullException(nameof(location));
		}

		// Obtained before the try block, so a failure while starting the store reaches the caller
		// without being logged by this method.
		var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			// Keeps a Created value the caller already set and fills in the current time only
			// while Created is still DateTime.MinValue, the default of an unset DateTime. Modified
			// is always overwritten. Now is read twice, so the two stamps can differ slightly, and
			// both changes stay on the caller's object even if the insert fails.
			location.Created = location.Created != DateTime.MinValue ? location.Created : _dateTimeInformationService.Now;
			location.Modified = _dateTimeInformationService.Now;
			var command = GetDbCommand(databaseStoreService, location);
			var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
		}
		catch (Exception ex)
		{
			// throw; rethrows the original exception with its stack trace after it has been
			// logged.
			_logger.Error(ex, "Failure while storing new location.");
			throw;
		}
	}

	/// <inheritdoc />
	public async Task AddLocationAsync(LocationType location, CancellationToken cancellationToken)
	{
		if (location == null)
		{
			throw new ArgumentNullException(nameof(location));
		}

		var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			// Applies the same timestamp rules as AddLocation before the command is built.
			location.Created = location.Created != DateTime.MinValue ? location.Created : _dateTimeInformationService.Now;
			location.Modified = _dateTimeInformationService.Now;
			var command = GetDbCommand(databaseStoreService, location);
			var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Failure while storing new location.");
			throw;
		}
	}

	/// <summary>
	/// Builds the insert from every column that the data manipulation service maps for
	/// LocationType, with the values taken from location.
	/// </summary>
	private static IDbCommand GetDbCommand(
		IProvideDatabaseDataStoreService databaseStoreService,
		LocationType location)
	{
		if (databaseStoreService == null)
		{
			throw new ArgumentNullException(nameof(databaseStoreService));
		}

		if (location == null)
		{
			throw new ArgumentNullException(nameof(location));
		}

		var manipulationService = databaseStoreService.GetDataManipulationService<LocationType>();

		var insertCommand = manipulationService
			.UseAllColumns()
			.GetInsertCommand(databaseStoreService, location);

		return insertCommand;
	}
}
