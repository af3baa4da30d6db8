/*
 * Deletes free-text comments from the patient-and-tests data store, either one comment by its ID
 * or every comment sharing a reference ID, each in sync and async form. Each public method rejects
 * an empty GUID, starts the store, builds a delete command through one of two helpers and executes
 * it; each helper filters on a single column. Single-ID deletes require exactly one removed row,
 * while reference-ID deletes accept any row count, including zero. Exceptions other than
 * DataStoreException are logged and rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;


namespace QuareVel.DataAccessLayer.Tsql.FreeTextCommentManagement.Services;


internal class FreeTextCommentDeleteDataAccessService :
    IDeleteFreeTextCommentDataAccessService
{
    #region member variables
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    #endregion

    #region constructors

    /// <summary>
    /// Both dependencies are required; the logger is created once here and shared by every method.
    /// </summary>
    public FreeTextCommentDeleteDataAccessService(ILogFactoryService logFactoryService,
                                                  IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region interface methods

    public void Delete(Guid freeTextCommentId)
    {
        // An empty GUID is rejected before the data store is started, so no database work happens
        // for it.
        if (freeTextCommentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(freeTextCommentId));
        }
        
        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var deleteCommand = GetDeleteFreeTextCommentCommand(databaseStoreService, freeTextCommentId);

            var rowsAffected = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommand);
            // Exactly one deleted row counts as success. Zero rows (no such comment) or more than
            // one both raise a DataStoreException.
            if (rowsAffected != 1)
            {
                throw new DataStoreException("Free text comment could not be deleted");
            }
        }
        catch (Exception exc) when (exc.GetType() != typeof(DataStoreException))
        {
            // The filter compares the exact runtime type, so the DataStoreException raised above
            // passes through unlogged. Every other exception, including any subclass of
            // DataStoreException, is logged and rethrown with its original stack trace.
            _logger.Error(exc, $"Failure while deleting freetext comment with ID \"{freeTextCommentId}\".");
            throw;
        }
    }

    public async Task DeleteAsync(Guid freeTextCommentId, CancellationToken cancellationToken)
    {
        if (freeTextCommentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(freeTextCommentId));
        }

        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var deleteCommand = GetDeleteFreeTextCommentCommand(databaseStoreService, freeTextCommentId);

            // Awaited with the caller's cancellation token; the same one-row rule as in Delete
            // follows.
            var rowsAffected = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommand, cancellationToken);
            if (rowsAffected != 1)
            {
                throw new DataStoreException("Free text comment could not be deleted (async)");
            }
        }
        catch (Exception exc) when (exc.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exc, $"Failure while deleting freetext comment with ID \"{freeTextCommentId}\" (async).");
            throw;
        }
    }

    public void DeleteByReferenceId(Guid referenceId)
    {
        if (referenceId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(referenceId));
        }

        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var deleteCommand = GetDeleteFreeTextCommentByReferenceIdCommand(databaseStoreService, referenceId);

            // The affected row count is ignored here, so a reference ID with no comments completes
            // without error, and one with many removes them all.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommand);
        }
        catch (Exception exc) when (exc.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exc, $"Failure while deleting patient free text comments with reference ID \"{referenceId}\".");
            throw;
        }
    }

    public async Task DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken)
    {
        if (referenceId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(referenceId));
        }

        var databaseStoreService = _dataStoreFactoryService
                                        .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            var deleteCommand = GetDeleteFreeTextCommentByReferenceIdCommand(databaseStoreService, referenceId);

            // As in DeleteByReferenceId, the returned row count is not checked.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommand, cancellationToken);
        }
        catch (Exception exc) when (exc.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exc, $"Failure while deleting patient free text comments with reference ID \"{referenceId}\" (async).");
            throw;
        }
    }


    #endregion
    #region helpers

    /// <summary>
    /// Returns a delete command limited to the row whose Id equals the given value. Its guards
    /// repeat the callers' checks, so the helper's preconditions hold even if it is called from
    /// elsewhere.
    /// </summary>
    private static System.Data.IDbCommand GetDeleteFreeTextCommentCommand(IProvideDatabaseDataStoreService databaseStoreService,
                                                                        Guid freeTextCommentId)
    {
        _ = databaseStoreService ?? throw new ArgumentNullException(nameof(databaseStoreService));

        if (freeTextCommentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(freeTextCommentId));
        }

        IProvideDataManipulationCommandService<FreeTextComment> entityDataManipulationService = databaseStoreService.GetDataManipulationService<FreeTextComment>();

        // The lambda selects the Id column as the filter, and the command is built against the
        // same started store that will execute it.
        var deleteCommand = entityDataManipulationService.WhereColumnValue(freeTextComment => freeTextComment.Id, freeTextCommentId)
                                                         .GetDeleteCommand(databaseStoreService);

        return deleteCommand;
    }
    
    /// <summary>
    /// Same shape as GetDeleteFreeTextCommentCommand but filters on ReferenceId, so one command can
    /// remove several comments that share that reference.
    /// </summary>
    private static System.Data.IDbCommand GetDeleteFreeTextCommentByReferenceIdCommand(IProvideDatabaseDataStoreService databaseStoreService,
                                                                                    Guid referenceId)
    {
        _ = databaseStoreService ?? throw new ArgumentNullException(nameof(databaseStoreService));
        
        if (referenceId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(referenceId));
        }

        IProvideDataManipulationCommandService<FreeTextComment> entityDataManipulationService = databaseStoreService.GetDataManipulationService<FreeTextComment>();

        var deleteCommand = entityDataManipulationService.WhereColumnValue(freeTextComment => freeTextComment.ReferenceId, referenceId)
                                                         .GetDeleteCommand(databaseStoreService);

        return deleteCommand;
    }

    #endregion
}
