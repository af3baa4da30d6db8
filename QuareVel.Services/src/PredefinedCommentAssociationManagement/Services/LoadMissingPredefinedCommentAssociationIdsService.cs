/*
 * Reports which of a caller's predefined comment association IDs the data store does not hold,
 * with a blocking method and an awaitable method that follow the same steps. Each call turns the
 * input into an array and takes the store registered under DataStorePatientAndTests. When there is
 * at least one ID, it places the existence lookup between Start and Commit, then subtracts the IDs
 * found from the input. A DataStoreException is rolled back, logged and returned as a failed
 * result carrying a message id. Any other exception is rolled back, logged and rethrown.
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
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.PredefinedCommentAssociationManagement.Services;

internal class LoadMissingPredefinedCommentAssociationIdsService : ILoadMissingPredefinedCommentAssociationIdsService
{
    #region private fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Returns those of a batch of association IDs that exist; both methods subtract its answer
    /// from the input.
    /// </summary>
    private readonly IVerifyPredefinedCommentAssociationExistenceDataAccessService _predefinedCommentAssociationExistenceDataAccessService;

    #endregion

    #region constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadMissingPredefinedCommentAssociationIdsService"/> class.
    /// </summary>
    /// <param name="logFactoryService">Log factory service.</param>
    /// <param name="dataStoreFactoryService">Data store factory service.</param>
    /// <param name="predefinedCommentAssociationExistenceDataAccessService">Predefined comment association existence data access service.</param>
    /// <exception cref="ArgumentNullException">
    /// Throws if <paramref name="logFactoryService"/> is null.
    /// or
    /// Throws if <paramref name="dataStoreFactoryService"/> is null.
    /// or
    /// Throws if <paramref name="predefinedCommentAssociationExistenceDataAccessService"/> is null.
    /// </exception>
    public LoadMissingPredefinedCommentAssociationIdsService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IVerifyPredefinedCommentAssociationExistenceDataAccessService predefinedCommentAssociationExistenceDataAccessService)
    {
        // The log factory is checked on its own because it is not stored; it is used only once, at
        // the end of the constructor, to create the logger.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _predefinedCommentAssociationExistenceDataAccessService = predefinedCommentAssociationExistenceDataAccessService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationExistenceDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region methods

    /// <summary>
    /// Gets missing association IDs.
    /// </summary>
    /// <param name="predefinedCommentAssociationIds">Predefined comment association IDs.</param>
    /// <returns>Dto business result entities.</returns>
    /// <exception cref="ArgumentNullException">
    /// Throws if <paramref name="predefinedCommentAssociationIds"/> is null.
    /// </exception>
    public DtoBusinessResultValues<System.Guid> GetMissingAssociationIds(IEnumerable<Guid> predefinedCommentAssociationIds)
    {
        if (predefinedCommentAssociationIds is null) throw new ArgumentNullException(nameof(predefinedCommentAssociationIds));

        // Materialises the input once so that Any and Except below do not enumerate a lazy
        // sequence twice; an array argument is used as it is, without a copy.
        var predefinedCommentAssociationIdArray = predefinedCommentAssociationIds as Guid[] ?? predefinedCommentAssociationIds.ToArray();

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests)!;

        try
        {
            IEnumerable<Guid> existingIds = new List<Guid>();
            // With no IDs the store is never started: existingIds stays empty and the call
            // succeeds with an empty list.
            if (predefinedCommentAssociationIdArray.Any()) //optimization
            {
                databaseStoreService.Start();
                // Start must come before this lookup and Commit after it; if the lookup throws,
                // Commit is skipped and a catch block below rolls back.
                existingIds = _predefinedCommentAssociationExistenceDataAccessService.VerifyExistenceByAssociationId(predefinedCommentAssociationIdArray);
                databaseStoreService.Commit();
            }

            // Except yields the distinct input IDs that were not found, in the order they first
            // appear: input [A, B, A, C] with existing [B] gives [A, C], so a duplicate in the
            // request is reported once.
            var missingIds = predefinedCommentAssociationIdArray.Except(existingIds).ToList();
            return new DtoBusinessResultValues<Guid>(true, missingIds);
        }
        catch (DataStoreException ex)
        {
            // The DataStoreException catch has to stay before the general one; it reports the
            // failure as a false result whose message id the message id information service maps
            // to text.
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Data store failure while loading missing predefined comment association IDs.");

            return new DtoBusinessResultValues<Guid>(false, PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationLoadMissingIdsDataStoreFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while loading missing predefined comment association IDs.");
            // The bare throw keeps the original stack trace after the rollback and the log entry.
            throw;
        }
    }

    /// <summary>
    /// Gets missing association IDs async.
    /// </summary>
    /// <param name="predefinedCommentAssociationIds">Predefined comment association IDs.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Dto business result entities.</returns>
    /// <exception cref="ArgumentNullException">
    /// Throws if <paramref name="predefinedCommentAssociationIds"/> is null.
    /// </exception>
    public async Task<DtoBusinessResultValues<Guid>> GetMissingAssociationIdsAsync(IEnumerable<Guid> predefinedCommentAssociationIds, CancellationToken cancellationToken)
    {
        // Follows GetMissingAssociationIds step for step; only the lookup is awaited and receives
        // the cancellation token.
        if (predefinedCommentAssociationIds is null) throw new ArgumentNullException(nameof(predefinedCommentAssociationIds));

        var predefinedCommentAssociationIdArray = predefinedCommentAssociationIds as Guid[] ?? predefinedCommentAssociationIds.ToArray();

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests)!;

        try
        {
            IEnumerable<Guid> existingIds = new List<Guid>();
            // The token is not consulted on this path, so empty input succeeds even when
            // cancellation was requested.
            if (predefinedCommentAssociationIdArray.Any()) //optimization
            {
                databaseStoreService.Start();
                // ConfigureAwait(false) lets Commit run without the captured synchronization
                // context. An OperationCanceledException is not a DataStoreException, so it
                // reaches the general catch, which rolls back and rethrows it.
                existingIds = await _predefinedCommentAssociationExistenceDataAccessService.VerifyExistenceByAssociationIdAsync(predefinedCommentAssociationIdArray, cancellationToken).ConfigureAwait(false);
                databaseStoreService.Commit();
            }

            var missingIds = predefinedCommentAssociationIdArray.Except(existingIds).ToList();
            return new DtoBusinessResultValues<Guid>(true, missingIds);
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Data store failure while loading missing predefined comment association IDs (async).");

            return new DtoBusinessResultValues<Guid>(false, PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationLoadMissingIdsDataStoreFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while loading missing predefined comment association IDs (async).");
            throw;
        }
    }

    #endregion
}
