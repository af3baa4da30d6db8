using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement.FreeTags;

/// <summary>
/// Inserts free tags through the patient-and-tests data store, stamping creation and modification
/// times from the injected date-time provider rather than the system clock.
/// </summary>
internal class AddFreeTagDataAccessService : IAddFreeTagDataAccessService
{
    /// <summary>
    ///     Provides logging functionality
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    ///     Gets the <see cref="IProvideDataStoreFactoryService" /> service.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    ///     The date information provider service
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    /// <summary>
    ///     Initializes a new instance of the <see cref="AddFreeTagDataAccessService" /> class.
    /// </summary>
    /// <param name="logFactoryService">
    ///     The log provider service used to log failures.
    /// </param>
    /// <param name="dataStoreFactoryService">
    ///     The data store factory service.
    /// </param>
    /// <param name="dateTimeInformationService">
    ///     The date time information service.
    /// </param>
    public AddFreeTagDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dateTimeInformationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // The logger is created last, so a null data store factory or date provider fails
        // construction before any logger exists.
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    ///     Adds the specified new free tag.
    /// </summary>
    /// <param name="freeTag">The new free tag.</param>
    public void Add(FreeTag freeTag)
    {
        if (freeTag == null)
        {
            throw new ArgumentNullException(nameof(freeTag));
        }

        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // A new tag without an id gets one here, so it is written like any other tag.
            if (freeTag.Id == Guid.Empty)
            {
                freeTag.Id = Guid.NewGuid();
            }

            // A caller-supplied creation time is kept; only the default DateTime.MinValue is
            // replaced, so re-adding a tag preserves its original creation stamp.
            freeTag.Created = freeTag.Created != DateTime.MinValue ? freeTag.Created : _dateTimeInformationService.Now;
            // Modified is always overwritten with the current time, even when Created was
            // supplied, so the two stamps can differ.
            freeTag.Modified = _dateTimeInformationService.Now;

            var insertCommand = GetDbCommand(dataStoreService, freeTag);
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(insertCommand);
        }
        catch (Exception exception)
        {
            // The failure is logged with the tag id and rethrown unchanged, so callers still see
            // the original exception and stack.
            _logger.Error(exception, $"Failure while adding free tag with ID \"{freeTag.Id}\" (sync).");
            throw;
        }
    }

    /// <summary>
    ///     Adds the specified new free tag.
    /// </summary>
    /// <param name="freeTag">The new free tag.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public async Task AddAsync(FreeTag freeTag, CancellationToken cancellationToken)
    {
        if (freeTag == null)
        {
            throw new ArgumentNullException(nameof(freeTag));
        }

        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // Same as the synchronous path: a tag without an id gets one before the insert.
            if (freeTag.Id == Guid.Empty)
            {
                freeTag.Id = Guid.NewGuid();
            }

            freeTag.Created = freeTag.Created != DateTime.MinValue ? freeTag.Created : _dateTimeInformationService.Now;
            freeTag.Modified = _dateTimeInformationService.Now;

            var insertCommand = GetDbCommand(dataStoreService, freeTag);
            await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertCommand, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while adding free tag with ID \"{freeTag.Id}\" (async).");
            throw;
        }
    }

    /// <summary>
    ///     Gets the database command.
    /// </summary>
    /// <param name="databaseStoreService">The database store service.</param>
    /// <param name="freeTag">The free tag.</param>
    /// <returns>A database command.</returns>
    /// <exception cref="System.ArgumentNullException">
    ///     databaseStoreService
    ///     or
    ///     freeTag
    /// </exception>
    private static IDbCommand? GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, FreeTag freeTag)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (freeTag == null)
        {
            throw new ArgumentNullException(nameof(freeTag));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<FreeTag>();
        // UseAllColumns makes the insert write every mapped column of FreeTag, including the
        // timestamps just assigned.
        var insertCommand = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, freeTag);

        return insertCommand;
    }
}
