/*
 * Inserts a free-text comment into the patient-and-tests data store, in sync or async form. Both
 * entry points start the same store, stamp the comment's timestamps from the injected date-time
 * source, build an insert command through the shared helper and execute it. Any failure is logged
 * and rethrown. The caller's comment object is changed in place, so the caller sees the timestamps
 * that were written.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;


namespace QuareVel.DataAccessLayer.Tsql.FreeTextCommentManagement.Services;


internal class FreeTextCommentAddDataAccessService :
    IAddFreeTextCommentDataAccessService
{
    #region member variables
    /// <summary>
    /// Created once in the constructor under the shared logger name, and used in this class only to
    /// record failures before they are rethrown.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Supplies the current time for Created and Modified. Now is read separately for each, so when
    /// Created is unset the two values can differ slightly.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    #endregion
    #region constructors

    public FreeTextCommentAddDataAccessService(ILogFactoryService logFactoryService,
                                         IProvideDataStoreFactoryService dataStoreFactoryService,
                                         IProvideDateTimeInformation dateTimeInformationService)
    {
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion

    #region interfaces

    public void Add(FreeTextComment freeTextComment)
    {
        _ = freeTextComment ?? throw new ArgumentNullException(nameof(freeTextComment));

        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // A Created value other than the type's default is kept, so an already-stamped comment
            // keeps its creation time; only an unset Created takes the current time.
            freeTextComment.Created = freeTextComment.Created != default ? freeTextComment.Created : _dateTimeInformationService.Now;
            // Modified is overwritten with the current time whatever the caller supplied.
            freeTextComment.Modified = _dateTimeInformationService.Now;

            var insertCommand = GetDbCommand(databaseStoreService, freeTextComment);

            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(insertCommand);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Failure while adding free text comment.");
            // The bare throw rethrows the logged exception unchanged, with its original stack
            // trace.
            throw;
        }
    }

    public async Task AddAsync(FreeTextComment freeTextComment, CancellationToken cancellationToken)
    {
        _ = freeTextComment ?? throw new ArgumentNullException(nameof(freeTextComment));

        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            freeTextComment.Created = freeTextComment.Created != default ? freeTextComment.Created : _dateTimeInformationService.Now;
            freeTextComment.Modified = _dateTimeInformationService.Now;

            var insertCommand = GetDbCommand(databaseStoreService, freeTextComment);

            // Same flow as Add, but execution is awaited with the caller's token. The timestamps
            // are set before this point, so a cancelled call may already have changed them on the
            // caller's object.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertCommand, cancellationToken);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Failure while adding free text comment (async).");
            throw;
        }
    }

    #endregion

    #region helpers

    /// <summary>
    /// Builds the insert through the store's manipulation service for FreeTextComment, using all
    /// columns, so the callers must set the timestamps on the object before calling it.
    /// </summary>
    private static System.Data.IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService,
                                                FreeTextComment freeTextComment)
    {
        _ = databaseStoreService ?? throw new ArgumentNullException(nameof(databaseStoreService));

        _ = freeTextComment ?? throw new ArgumentNullException(nameof(freeTextComment));

        var entityDataManipulationService = databaseStoreService.GetDataManipulationService<FreeTextComment>();

        var insertCommand = entityDataManipulationService
                                .UseAllColumns()
                                .GetInsertCommand(databaseStoreService, freeTextComment);

        return insertCommand;
    }


    #endregion

}
