/*
 * Loads instrument records with a select over every Instrument column except ClientSignature,
 * narrowed by whichever filter values are set. The public sync and async methods each get a
 * started database store from the factory and pass it to a private overload. Both overloads build
 * the command through the same GetLoadInstrumentsCommand, so the filter logic is identical for
 * both paths. Each overload then runs the command through the Instrument entities provider. The
 * public methods turn a null result into an empty sequence, and log then rethrow any exception.
 */
using System.Linq.Expressions;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement;

/// <summary>
/// Implementation of <see cref="ILoadInstrumentListDataAccessService"/> that uses ADO.NET.
/// </summary>
internal class InstrumentListDataAccessLoadService : ILoadInstrumentListDataAccessService
{
	/// <summary>
	/// Created once from the log factory under Constants.LoggerName and used only in the catch
	/// blocks of the public methods.
	/// </summary>
	private readonly ILogger _logger;
	/// <summary>
	/// Asked on every call for a started store, so no store or connection is kept on the instance
	/// between calls.
	/// </summary>
	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	/// <summary>
	/// Initializes a new instance of <see cref="InstrumentListDataAccessLoadService"/>.
	/// </summary>
	/// <param name="logFactoryService">The service that provides logging capabilities.</param>
	/// <param name="dataStoreFactoryService">The service that provides capability to access a data store.</param>
	public InstrumentListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
	{
		// Validations
		if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

		// Initializations
		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
		// The null check on logFactoryService must come first because Create is called on it here;
		// either null argument makes the constructor throw ArgumentNullException.
		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	#region ILoadInstrumentListDataAccessService

	/// <inheritdoc/>
	public IEnumerable<Instrument> LoadInstruments(DtoInstrumentLoadFilter? dtoInstrumentLoadFilter)
	{
		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		// The store is obtained before the try, so a failure while getting it propagates without
		// being logged by this class.
		try
		{
			var result = this.LoadInstruments(databaseStoreService, dtoInstrumentLoadFilter);

			// A null from the provider becomes an empty collection, so callers can always
			// enumerate the result without a null check.
			return result ?? [];
		}
		catch (Exception exception)
		{
			_logger.Error(exception, $"Failure while loading instruments (sync).");
			// A bare throw keeps the original exception and stack trace after logging.
			throw;
		}
	}

	/// <inheritdoc/>
	public async Task<IEnumerable<Instrument>> LoadInstrumentsAsync(DtoInstrumentLoadFilter? dtoInstrumentLoadFilter, CancellationToken cancellationToken)
	{
		// Get the datastore and start it
		var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

		try
		{
			// The cancellation token goes straight to GetAsync, and any exception it raises passes
			// through the same log-and-rethrow as other failures.
			var result = await this.LoadInstrumentsAsync(databaseStoreService, dtoInstrumentLoadFilter, cancellationToken);

			return result ?? [];
		}
		catch (Exception exception)
		{
			_logger.Error(exception, $"Failure while loading instruments (async).");
			throw;
		}
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// The entities provider for Instrument runs the command and returns Instrument objects, so
	/// this method only joins command building and execution.
	/// </summary>
	private IEnumerable<Instrument> LoadInstruments(IProvideDatabaseDataStoreService databaseStoreService, DtoInstrumentLoadFilter? dtoInstrumentLoadFilter)
	{
		// Get the command
		var dbCommand = this.GetLoadInstrumentsCommand(databaseStoreService, dtoInstrumentLoadFilter);

		// Execute command
		var instrumentEntitiesService = databaseStoreService.GetEntitiesProviderService<Instrument>();
		var result = instrumentEntitiesService.Get(dbCommand);

		return result;
	}

	/// <summary>
	/// The async twin of the overload above, using the same command builder so both paths apply the
	/// same filters.
	/// </summary>
	private async Task<IEnumerable<Instrument>> LoadInstrumentsAsync(IProvideDatabaseDataStoreService databaseStoreService, DtoInstrumentLoadFilter? dtoInstrumentLoadFilter, CancellationToken cancellationToken)
	{
		// Get the command
		var dbCommand = this.GetLoadInstrumentsCommand(databaseStoreService, dtoInstrumentLoadFilter);

		// Execute command
		var instrumentEntitiesService = databaseStoreService.GetEntitiesProviderService<Instrument>();
		var result = await instrumentEntitiesService.GetAsync(dbCommand, cancellationToken);

		return result;
	}

	/// <summary>
	/// A null filter adds no conditions and selects every instrument. Otherwise each filter value
	/// that is present adds its own WhereColumnValue. For example, a filter with only DeviceType
	/// and Serial set adds exactly two conditions, on DeviceType and Serial.
	/// </summary>
	private System.Data.IDbCommand GetLoadInstrumentsCommand(IProvideDatabaseDataStoreService databaseStoreService, DtoInstrumentLoadFilter? dtoInstrumentLoadFilter)
	{
		// Validations
		if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));

		// Get the command to execute
		var instrumentDmlService = databaseStoreService.GetDataManipulationService<Instrument>();
		// ClientSignature is left out of the select, so Instruments loaded here do not get that
		// column's value from the database.
		var selectBuilder = instrumentDmlService.UseAllColumns().IgnoreColumn((Instrument p) => p.ClientSignature);

		// Apply filter parameters
		if (dtoInstrumentLoadFilter != null)
		{
			// Nullable filter fields add a condition only when HasValue is true, so a null field
			// means "no restriction" and not "match null".
			if (dtoInstrumentLoadFilter.InstrumentId.HasValue)
			{
				selectBuilder.WhereColumnValue((Instrument i) => i.Id, dtoInstrumentLoadFilter.InstrumentId);
			}
		}

		if (dtoInstrumentLoadFilter != null)
		{
			if (dtoInstrumentLoadFilter.ManufacturerCode.HasValue)
			{
				selectBuilder.WhereColumnValue((Instrument i) => i.Manufacturer, dtoInstrumentLoadFilter.ManufacturerCode);
			}
		}

		if (dtoInstrumentLoadFilter != null)
		{
			if (dtoInstrumentLoadFilter.DeviceType.HasValue)
			{
				selectBuilder.WhereColumnValue((Instrument i) => i.DeviceType, dtoInstrumentLoadFilter.DeviceType);
			}
		}

		// An empty or whitespace-only Serial counts as absent, and the null-conditional also
		// covers a null filter.
		if (!String.IsNullOrWhiteSpace(dtoInstrumentLoadFilter?.Serial))
		{
			selectBuilder.WhereColumnValue((Instrument i) => i.Serial, dtoInstrumentLoadFilter.Serial);
		}

		var result = selectBuilder.GetSelectCommand(databaseStoreService);

		return result;
	}

	#endregion
}
