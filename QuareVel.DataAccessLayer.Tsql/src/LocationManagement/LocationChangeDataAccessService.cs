/*
 * Updates an existing location using optimistic concurrency: the Modified value the caller loaded
 * goes into the WHERE clause, while the row receives a fresh Modified stamp. Both entry points
 * build the command with GetUpdateLocationCommand, execute it, and pass the affected row count to
 * ThrowExceptionIfUpdateFailed. That method turns zero rows into either a concurrency error or a
 * missing record error, asking the concurrency detection service to tell them apart. Failures of
 * other types are logged and rethrown.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LocationManagement.Model;

#pragma warning disable CA1062

namespace QuareVel.DataAccessLayer.Tsql.LocationManagement;

/// <summary>
/// <para>Change locations.</para>
/// </summary>
internal class LocationChangeDataAccessService :
	IChangeLocationDataAccessService
{
	private readonly ILogger _logger;

	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	/// <summary>
	/// Queried only after an update touched no rows, to decide whether the row still exists but was
	/// changed by another writer.
	/// </summary>
	private readonly IProvideUniqueEntityConcurrencyDetectionService<LocationType> _concurrencyCheckService;

	private readonly IProvideDateTimeInformation _dateTimeInformationService;

	/// <summary>
	/// <para>Initializes a new instance of <see cref="LocationChangeDataAccessService"/>.</para>
	/// </summary>
	/// <param name="logFactoryService">The <see cref="ILogFactoryService"/> instance.</param>
	/// <param name="dataStoreFactoryService">The <see cref="IProvideDataStoreFactoryService"/> instance.</param>
	/// <param name="concurrencyCheckService">The <see cref="IProvideUniqueEntityConcurrencyDetectionService{T}"/> instance.</param>
	/// <param name="dateTimeInformationService">The <see cref="IProvideDateTimeInformation"/> instance.</param>
	public LocationChangeDataAccessService(
		ILogFactoryService logFactoryService,
		IProvideDataStoreFactoryService dataStoreFactoryService,
		IProvideUniqueEntityConcurrencyDetectionService<LocationType> concurrencyCheckService,
		IProvideDateTimeInformation dateTimeInformationService)
	{
		if (logFactoryService == null)
		{
			throw new ArgumentNullException(nameof(logFactoryService));
		}

		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
		_concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
		_dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	/// <inheritdoc />
	public void ChangeLocation(LocationType location)
	{
		if (location == null)
		{
			throw new ArgumentNullException(nameof(location));
		}

		var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			// The old Modified must be saved before it is overwritten, because it is the value the
			// row must still hold for the update to apply. Example: the location is loaded with
			// Modified 10:00 and another writer saves at 10:05, so WHERE Modified = 10:00 matches
			// nothing and zero rows are reported.
			var concurrencyCheckDate = location.Modified;
			// The new stamp stays on the caller's object even when the update is rejected.
			location.Modified = _dateTimeInformationService.Now;
			var command = GetUpdateLocationCommand(databaseStoreService, location, concurrencyCheckDate);
			var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);

			ThrowExceptionIfUpdateFailed(location, affectedRecords, concurrencyCheckDate);
		}
		catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) &&
								   ex.GetType() != typeof(DataStoreConcurrencyException))
		{
			// The filter compares exact types. DataStoreException and
			// DataStoreConcurrencyException pass through without a second log entry, since the
			// zero-row cases are already logged in ThrowExceptionIfUpdateFailed. Any other
			// exception, including subclasses of those two, is logged here and rethrown.
			_logger.Error(ex, "Failure while storing location.");
			throw;
		}
	}

	/// <inheritdoc />
	public async Task ChangeLocationAsync(LocationType location, CancellationToken cancellationToken)
	{
		if (location == null)
		{
			throw new ArgumentNullException(nameof(location));
		}

		var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			var concurrencyCheckDate = location.Modified;
			location.Modified = _dateTimeInformationService.Now;
			var command = GetUpdateLocationCommand(databaseStoreService, location, concurrencyCheckDate);

			var affectedRecords = await databaseStoreService
				.GetDbCommandExecutionService()
				.ExecuteNonQueryAsync(command, cancellationToken);

			ThrowExceptionIfUpdateFailed(location, affectedRecords, concurrencyCheckDate);
		}
		catch (Exception ex) when (ex.GetType() != typeof(DataStoreException) &&
								   ex.GetType() != typeof(DataStoreConcurrencyException))
		{
			_logger.Error(ex, "Failure while storing location async.");
			throw;
		}
	}

	/// <summary>
	/// Sets every mapped column except Id and Created, so an update never changes the creation
	/// time. The WHERE clause requires both the Id and the previous Modified value to match.
	/// </summary>
	private static IDbCommand GetUpdateLocationCommand(
		IProvideDatabaseDataStoreService databaseStoreService,
		LocationType location,
		DateTime? concurrencyCheckDate)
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

		var command = manipulationService
			.UseAllColumns()
			.IgnoreColumn(s => s.Id)
			.IgnoreColumn(u => u.Created)
			.WhereColumnValue(u => u.Id, location.Id)
			.WhereColumnValue(u => u.Modified, concurrencyCheckDate)
			.GetUpdateCommand(databaseStoreService, location);

		return command;
	}

	/// <summary>
	/// Expects exactly one affected row. A negative count is rejected as out of range, zero is
	/// classified below, and more than one raises a DataStoreException.
	/// </summary>
	private void ThrowExceptionIfUpdateFailed(LocationType location, int affectedRecords, DateTime concurrencyCheckDate)
	{
		if (affectedRecords < 0)
		{
			throw new ArgumentOutOfRangeException(nameof(affectedRecords));
		}

		if (affectedRecords == 0)
		{
			Exception ex;

			// Zero rows can mean the row was deleted or that its Modified value has changed. The
			// detection service receives the original date so it can tell the two cases apart.
			if (_concurrencyCheckService.HasConcurrencyIssue(
					location,
					concurrencyCheckDate,
					DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
			{
				ex = new DataStoreConcurrencyException();
			}
			else
			{
				ex = new DataStoreException("The record that shall be updated doesn't exist.");
			}

			_logger.Error(ex);
			throw ex;
		}

		// this shouldn't happen.
		if (affectedRecords > 1)
		{
			throw new DataStoreException("Multiple records have been updated instead of one record only!");
		}
	}
}
