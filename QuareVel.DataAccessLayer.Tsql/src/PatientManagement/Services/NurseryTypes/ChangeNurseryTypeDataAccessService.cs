using System;
using System.Data;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.NurseryTypes;

/// <summary>
///     Represents a service to change an existing <see cref="NurseryType"/> in a repository.
/// </summary>
internal class ChangeNurseryTypeDataAccessService : IChangeNurseryTypeDataAccessService
{
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideUniqueEntityConcurrencyDetectionService<NurseryType> _concurrencyCheckService;
    private readonly ILogger _logger;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ChangeNurseryTypeDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">
    /// Instance of type <see cref="ILogFactoryService" /> to create loggers for different platforms
    /// for the application globally.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// Instance of type <see cref="IProvideDataStoreFactoryService"/> to provide a repository service.<br />
    /// If the parameter is <b>null</b> an <seealso cref="ArgumentNullException" /> will be thrown.
    /// </param>
    /// <param name="concurrencyCheckService">
    /// Instance of type <see cref="IProvideUniqueEntityConcurrencyDetectionService"/> to detect concurrency issues for changing nursery types.<br />
    /// If the parameter is <b>null</b> an <seealso cref="ArgumentNullException" /> will be thrown.
    /// </param>
    /// <param name="dateTimeInformationService">
    /// The instance of type <see cref="IProvideDateTimeInformation"/> to access date time information.</br>
    /// If the parameter is <b>null</b> an <seealso cref="ArgumentNullException" /> will be thrown.
    /// </param>
    public ChangeNurseryTypeDataAccessService(ILogFactoryService logFactoryService,
                                              IProvideDataStoreFactoryService dataStoreFactoryService,
                                              IProvideUniqueEntityConcurrencyDetectionService<NurseryType> concurrencyCheckService,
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

    /// <summary>
    ///     Changes a nursery type in the repository.
    /// </summary>
    /// <param name="nurseryType">
    ///     Instance of type <see cref="NurseryType"/>.<br />
    ///     If the parameter is <b>null</b> it will cause the exception <seealso cref="ArgumentNullException"/>.
    /// </param>
    public void Change(NurseryType nurseryType)
    {
        if (nurseryType == null)
        {
            throw new ArgumentNullException(nameof(nurseryType));
        }

        IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // The stored Modified value is captured before it is overwritten; the update only
            // matches a row that still holds this timestamp.
            DateTime concurrencyCheckDate = nurseryType.Modified;
            // The new timestamp is written to the entity before the update runs, so it stays
            // changed even if the update affects no row.
            nurseryType.Modified = _dateTimeInformationService.Now;

            IDbCommand dbCommand = GetUpdateCommand(databaseStoreService, nurseryType, concurrencyCheckDate);
            var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);

            // Zero affected rows means either a concurrent edit or a missing record, and more than
            // one means the Id is not unique.
            ThrowExceptionIfUpdateFailed(nurseryType, affectedRecords, concurrencyCheckDate);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            _logger.Error(e, $"Failure while storing nursery type with ID \"{nurseryType.Id} \".");
            throw;
        }
    }

    /// <summary>
    ///     Changes a nursery type in the repository.
    /// </summary>
    /// <param name="nurseryType">
    ///     Instance of type <see cref="NurseryType"/>.<br />
    ///     If the parameter is <b>null</b> it will cause the exception <seealso cref="ArgumentNullException"/>.
    /// </param>
    /// <param name="cancellationToken">
    ///     Instance of <see cref="CancellationToken"/> to finish the task.
    /// </param>
    public async Task ChangeAsync(NurseryType nurseryType, CancellationToken cancellationToken)
    {
        if (nurseryType == null)
        {
            throw new ArgumentNullException(nameof(nurseryType));
        }

        IProvideDatabaseDataStoreService dataStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // Captured before overwriting, exactly as in Change, to serve as the optimistic
            // concurrency condition.
            DateTime concurrencyCheckDate = nurseryType.Modified;
            nurseryType.Modified = _dateTimeInformationService.Now;

            IDbCommand dbCommand = GetUpdateCommand(dataStoreService, nurseryType, concurrencyCheckDate);
            int affectedRecords = await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);

            ThrowExceptionIfUpdateFailed(nurseryType, affectedRecords, concurrencyCheckDate);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            _logger.Error(e, $"Failure while storing nursery type with ID \"{nurseryType.Id} \" (async).");
            throw;
        }
    }

    private static IDbCommand GetUpdateCommand(IProvideDatabaseDataStoreService databaseStoreService, NurseryType nurseryType, DateTime? concurrencyCheckDate)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (nurseryType == null)
        {
            throw new ArgumentNullException(nameof(nurseryType));
        }

        IProvideDataManipulationCommandService<NurseryType> dmlCommandService = databaseStoreService.GetDataManipulationService<NurseryType>();
        // Id and Created are left out of the SET list so an update never changes the key or the
        // creation time.
        IDbCommand dbCommand = dmlCommandService.UseAllColumns()
                                                .IgnoreColumn((NurseryType s) => s.Id)
                                                .IgnoreColumn((NurseryType u) => u.Created)
                                                .WhereColumnValue(u => u.Id, nurseryType.Id)
                                                .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
                                                .GetUpdateCommand(databaseStoreService, nurseryType);

        return dbCommand;
    }

    private void ThrowExceptionIfUpdateFailed(NurseryType nurseryType, int affectedRecords, DateTime concurrencyCheckDate)
    {
        // A negative count is treated as invalid input rather than as a failed update.
        if (affectedRecords < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(affectedRecords));
        }

        if (affectedRecords == 0)
        {
            Exception e;

            // The concurrency service decides whether the row still exists with a newer timestamp
            // or is gone entirely.
            if (_concurrencyCheckService.HasConcurrencyIssue(nurseryType, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
            {
                e = new DataStoreConcurrencyException();
            }
            else
            {
                e = new DataStoreException($"The nursery type record with ID \"{nurseryType.Id}\" shall be updated but doesn't exist.");
            }

            _logger.Error(e);
            throw e;
        }

        if (affectedRecords > 1)
        {
            // This case is thrown without being logged here, and the caller's filter skips
            // DataStoreException, so it is not logged by this class.
            throw new DataStoreException($"Multiple nursery type records for ID \"{nurseryType.Id}\" have been updated instead of one record only!");
        }
    }
}
