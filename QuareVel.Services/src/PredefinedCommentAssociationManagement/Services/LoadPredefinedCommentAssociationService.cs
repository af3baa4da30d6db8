/*
 * Loads the predefined comment associations that match a set of reference IDs, with a blocking
 * method and an awaitable method that follow identical steps. Each call gets the store registered
 * under DataStorePatientAndTests and starts it. It runs the list data access load and commits
 * before wrapping the entities in a successful result. A DataStoreException is rolled back, logged
 * and returned as a failed result with the LoadByReferenceIds message id. Any other exception is
 * rolled back, logged and rethrown.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.PredefinedCommentAssociationManagement.Services;

internal class LoadPredefinedCommentAssociationService : ILoadPredefinedCommentAssociationListService
{
    #region private fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Performs the query itself; this class only adds the transaction bracketing, the logging and
    /// the result wrapping around it.
    /// </summary>
    private readonly ILoadPredefinedCommentAssociationListDataAccessService _predefinedCommentAssociationListDataAccessService;

    #endregion

    #region constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadPredefinedCommentAssociationService"/> class.
    /// </summary>
    /// <param name="logFactoryService">Log factory service.</param>
    /// <param name="dataStoreFactoryService">Data store factory service.</param>
    /// <param name="predefinedCommentAssociationListDataAccessService">Predefined comment association list data access service.</param>
    /// <exception cref="ArgumentNullException">
    /// Throws if <paramref name="logFactoryService"/> is null.
    /// or
    /// Throws if <paramref name="dataStoreFactoryService"/> is null.
    /// or
    /// Throws if <paramref name="predefinedCommentAssociationListDataAccessService"/> is null.
    /// </exception>
    public LoadPredefinedCommentAssociationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadPredefinedCommentAssociationListDataAccessService predefinedCommentAssociationListDataAccessService)
    {
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _predefinedCommentAssociationListDataAccessService = predefinedCommentAssociationListDataAccessService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationListDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region methods

    /// <summary>
    /// Loads predefined comment association entities by reference ids.
    /// </summary>
    /// <param name="referenceIds">References id list.</param>
    /// <returns>Dto business result entities.</returns>
    public DtoBusinessResultEntities<PredefinedCommentAssociation> LoadByReferenceIds(IEnumerable<Guid>? referenceIds)
    {
        // Unlike the missing-ID lookup, there is no empty-input shortcut and no null check here:
        // referenceIds, null included, goes straight to the data access call inside a started
        // store, and that call decides the outcome.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests)!;

        try
        {
            databaseStoreService.Start();
            var entities = _predefinedCommentAssociationListDataAccessService.LoadByReferenceIds(referenceIds);
            // Commit runs only after the load returns; a throw from the load skips it and falls to
            // a catch that rolls back.
            databaseStoreService.Commit();

            // The entities go into the result exactly as the data access call returned them; no
            // filtering or ordering happens here.
            return new DtoBusinessResultEntities<PredefinedCommentAssociation>(true, entities);
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Data store failure while loading predefined comment associations by reference ids.");

            // A store failure becomes a false result whose message id the message id information
            // service turns into text; this catch has to precede the general one.
            return new DtoBusinessResultEntities<PredefinedCommentAssociation>(false, PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationLoadByReferenceIdsDataStoreFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while loading predefined comment associations by reference ids.");
            // The bare throw rethrows with the original stack trace after the rollback and the log
            // entry.
            throw;
        }
    }

    /// <summary>
    /// Loads predefined comment association entities by reference ids async.
    /// </summary>
    /// <param name="referenceIds">References id list.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Dto business result entities.</returns>
    public async Task<DtoBusinessResultEntities<PredefinedCommentAssociation>> LoadByReferenceIdsAsync(IEnumerable<Guid>? referenceIds, CancellationToken cancellationToken)
    {
        // Same flow as LoadByReferenceIds. The cancellation token is only handed to the data
        // access call, and ConfigureAwait(false) means Commit may run without the caller's
        // synchronization context.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests)!;

        try
        {
            databaseStoreService.Start();
            var entities = await _predefinedCommentAssociationListDataAccessService.LoadByReferenceIdsAsync(referenceIds, cancellationToken).ConfigureAwait(false);
            databaseStoreService.Commit();

            return new DtoBusinessResultEntities<PredefinedCommentAssociation>(true, entities);
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Data store failure while loading predefined comment associations by reference ids (async).");

            return new DtoBusinessResultEntities<PredefinedCommentAssociation>(false, PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationLoadByReferenceIdsDataStoreFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while loading predefined comment associations by reference ids (async).");
            // An OperationCanceledException raised by the load lands here, so a cancelled call is
            // rolled back and rethrown rather than reported as a store failure.
            throw;
        }
    }

    #endregion
}
