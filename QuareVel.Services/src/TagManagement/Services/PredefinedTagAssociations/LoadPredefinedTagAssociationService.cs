/*
 * Loads predefined tag associations for a set of ids from the patient-and-tests store, in a
 * blocking and an awaitable form. Each call opens the store with Start, asks the data access
 * service for the associations and wraps them in a successful result. A finally block commits only
 * when the flag was set after a completed load and rolls back otherwise. Data store exceptions
 * become a failed result with a tag-management message id; any other exception is logged and
 * rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.TagManagement.Services.PredefinedTagAssociations;

internal class LoadPredefinedTagAssociationService : ILoadPredefinedTagAssociationService
{

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPredefinedTagAssociationDataAccessService _loadPredefinedTagAssociationDataAccessService;

    public LoadPredefinedTagAssociationService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPredefinedTagAssociationDataAccessService loadPredefinedTagAssociationDataAccessService)
    {

        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPredefinedTagAssociationDataAccessService = loadPredefinedTagAssociationDataAccessService ?? throw new ArgumentNullException(nameof(loadPredefinedTagAssociationDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);

    }

    /// <summary>
    /// The ids go to the data access service unchecked; null or empty sequences are left to it.
    /// </summary>
    public DtoBusinessResultEntities<PredefinedTagAssociation> Load(IEnumerable<Guid> ids)
    {

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        // The DataStoreException catch does not touch this flag; it is still false from here, so
        // that path also rolls back.
        var isOperationSuccessful = false;
        try
        {

            databaseStoreService.Start();
            var predefinedTagAssociations = _loadPredefinedTagAssociationDataAccessService.LoadByReferenceId(ids);

            // Set after the load returns, so only a completed load leads to Commit.
            isOperationSuccessful = true;

            return new DtoBusinessResultEntities<PredefinedTagAssociation>(true, predefinedTagAssociations);

        }
        catch (DataStoreException dataStoreEx)
        {

            _logger.Error(dataStoreEx, "Data store failure while loading predefined tag associations by reference ids.");
            // Returns a failed result holding the tag-management message id in place of entities,
            // while the finally block rolls back.
            return new DtoBusinessResultEntities<PredefinedTagAssociation>(false, TagManagementMessageIds.PredefinedTagAssociationLoadMissingIdsDataStoreFailure);

        }
        catch (Exception ex)
        {

            _logger.Error(ex, "Failure while loading predefined tag associations by reference ids.");
            // The catch body logs first, then the finally block rolls back as the exception
            // propagates to the caller.
            throw;

        }
        finally
        {

            if (isOperationSuccessful)
                databaseStoreService.Commit();

            else
                databaseStoreService.Rollback();

        }

    }

    /// <summary>
    /// Awaitable counterpart whose log messages are marked async; finally waits for the awaited
    /// load, so the store is closed only after it completes or fails.
    /// </summary>
    public async Task<DtoBusinessResultEntities<PredefinedTagAssociation>> LoadAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken)
    {

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var isOperationSuccessful = false;
        try
        {

            databaseStoreService.Start();
            // A cancellation exception from the token is not a DataStoreException, so it reaches
            // the general catch, is logged and rethrown after rollback.
            var predefinedTagAssociations = await _loadPredefinedTagAssociationDataAccessService.LoadByReferenceIdAsync(ids, cancellationToken);

            isOperationSuccessful = true;

            return new DtoBusinessResultEntities<PredefinedTagAssociation>(true, predefinedTagAssociations);

        }
        catch (DataStoreException dataStoreEx)
        {

            _logger.Error(dataStoreEx, "Data store failure while loading predefined tag associations by reference ids (async).");
            return new DtoBusinessResultEntities<PredefinedTagAssociation>(false, TagManagementMessageIds.PredefinedTagAssociationLoadMissingIdsDataStoreFailure);

        }
        catch (Exception ex)
        {

            _logger.Error(ex, "Failure while loading predefined tag associations by reference ids (async).");
            throw;

        }
        finally
        {

            if (isOperationSuccessful)
                databaseStoreService.Commit();

            else
                databaseStoreService.Rollback();

        }

    }

}
