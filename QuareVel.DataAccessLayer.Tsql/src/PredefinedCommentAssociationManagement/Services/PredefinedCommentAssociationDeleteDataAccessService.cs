/*
 * Deletes predefined comment associations from the store keyed by
 * DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests, either a single row by
 * association ID or every row with a given reference ID, each in a synchronous and an asynchronous
 * form. Each public method rejects Guid.Empty, gets a started store, builds a delete command
 * through one of two static helpers and executes it as a non-query. Only the single-row deletes
 * check the affected row count; deleting by reference ID accepts any count, including zero. Other
 * failures are logged and rethrown, while the DataStoreException raised for a wrong row count
 * passes through without being logged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.CommentManagement;
using QuareVel.CommentManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;

#nullable enable
namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentAssociationManagement.Services;

/// <inheritdoc />
internal class PredefinedCommentAssociationDeleteDataAccessService : IDeletePredefinedCommentAssociationDataAccessService
{
    #region Fields

    /// <summary>
    /// Created once in the constructor with Constants.LoggerName and used by all four catch blocks.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Asked for a started store on each call; no store is kept between calls.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    /// <summary>   Initializes a new instance of the <see cref="PredefinedCommentAssociationDeleteDataAccessService"/> class. </summary>
    /// <param name="logFactoryService">                The log factory service used to obtain a logger instance. </param>
    /// <param name="dataStoreFactoryService">          The data store factory service used to obtain specific data stores. </param>
    public PredefinedCommentAssociationDeleteDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService
            .Create(Constants.LoggerName);
    }

    #region Implementation of IDeletePredefinedCommentAssociationDataAccessService

    /// <inheritdoc />
    public void Delete(Guid predefinedCommentAssociationId)
    {
        // Guid.Empty is rejected before the store is obtained and outside the try, so this
        // ArgumentOutOfRangeException is not logged and no database work happens.
        if (predefinedCommentAssociationId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(predefinedCommentAssociationId));

        IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            IDbCommand command = GetDeletePredefinedCommentAssociationCommand(databaseStoreService, predefinedCommentAssociationId);

            // ExecuteNonQuery returns the number of rows the DELETE removed.
            int affectedRows = databaseStoreService.GetDbCommandExecutionService()
                .ExecuteNonQuery(command);

            // Exactly one row must go: an ID that matches nothing gives 0 and more than one match
            // gives 2 or more, and either way a DataStoreException is thrown.
            if (affectedRows != 1)
                throw new DataStoreException("Predefined comment association could not be deleted");
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            // The filter compares exact types, so the DataStoreException thrown above skips this
            // block and reaches the caller unlogged, while any other exception, including a type
            // derived from DataStoreException, is logged and rethrown.
            _logger.Error(exception, $"Failure while deleting predefined comment association with ID \"{predefinedCommentAssociationId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeleteAsync(Guid predefinedCommentAssociationId, CancellationToken cancellationToken)
    {
        if (predefinedCommentAssociationId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(predefinedCommentAssociationId));

        IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            IDbCommand command = GetDeletePredefinedCommentAssociationCommand(databaseStoreService, predefinedCommentAssociationId);

            int affectedRows = await databaseStoreService.GetDbCommandExecutionService()
                .ExecuteNonQueryAsync(command, cancellationToken);

            // Same one-row rule as Delete, applied to the count returned by the awaited execution;
            // the message adds (async) to tell the two paths apart.
            if (affectedRows != 1)
                throw new DataStoreException("Predefined comment association could not be deleted (async)");
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting predefined comment association with ID \"{predefinedCommentAssociationId}\" (async).");
            throw;
        }
    }

    /// <inheritdoc />
    public void DeleteByReferenceId(Guid referenceId)
    {
        if (referenceId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(referenceId));

        IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // The affected row count is ignored here, so a reference ID with no associations
            // deletes nothing and still succeeds.
            IDbCommand command = GetDeletePredefinedCommentAssociationByReferenceIdCommand(databaseStoreService, referenceId);
            databaseStoreService.GetDbCommandExecutionService()
                .ExecuteNonQuery(command);
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient predefined comments with patient ID \"{referenceId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken)
    {
        if (referenceId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(referenceId));

        IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            IDbCommand command = GetDeletePredefinedCommentAssociationByReferenceIdCommand(databaseStoreService, referenceId);
            // As in DeleteByReferenceId, the awaited count is discarded, so zero matching rows is
            // not an error.
            await databaseStoreService.GetDbCommandExecutionService()
                .ExecuteNonQueryAsync(command, cancellationToken);
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient predefined comments with patient ID \"{referenceId}\" (async).");
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Builds a DELETE limited to rows whose AssociationId equals the given ID, through the store's
    /// data manipulation service for PredefinedCommentAssociation.
    /// </summary>
    private static IDbCommand GetDeletePredefinedCommentAssociationCommand(
        IProvideDatabaseDataStoreService databaseStoreService,
        Guid predefinedCommentAssociationId)
    {
        if (databaseStoreService == null)
            throw new ArgumentNullException(nameof(databaseStoreService));

        // Repeats the Guid.Empty check of the public callers so the helper never builds a delete
        // with an empty ID filter.
        if (predefinedCommentAssociationId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(predefinedCommentAssociationId));

        IProvideDataManipulationCommandService<PredefinedCommentAssociation> dml = databaseStoreService
            .GetDataManipulationService<PredefinedCommentAssociation>();

        IDbCommand command = dml
            .WhereColumnValue(ca => ca.AssociationId, predefinedCommentAssociationId)
            .GetDeleteCommand(databaseStoreService);

        return command;
    }

    /// <summary>
    /// Builds a DELETE limited to rows whose ReferenceId equals the given value; the parameter is a
    /// Guid?, and the public callers pass their non-empty Guid into it.
    /// </summary>
    private static IDbCommand GetDeletePredefinedCommentAssociationByReferenceIdCommand(
        IProvideDatabaseDataStoreService databaseStoreService,
        Guid? referenceId)
    {
        if (databaseStoreService == null)
            throw new ArgumentNullException(nameof(databaseStoreService));

        if (referenceId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(referenceId));

        IProvideDataManipulationCommandService<PredefinedCommentAssociation> dml = databaseStoreService
            .GetDataManipulationService<PredefinedCommentAssociation>();

        IDbCommand command = dml
            .WhereColumnValue(pca => pca.ReferenceId, referenceId)
            .GetDeleteCommand(databaseStoreService);

        return command;
    }
}
