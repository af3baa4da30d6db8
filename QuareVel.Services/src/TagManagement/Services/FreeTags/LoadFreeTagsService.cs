/*
 * Loads the free tags for a set of reference ids from the patient-and-tests store, in a blocking
 * and an awaitable form. Each call opens the store, asks the data access service for the tags and
 * wraps them in a successful result. A finally block commits when the success flag was set and
 * rolls back otherwise, even though the work only reads. Data store exceptions become a failed
 * result with the load-failure message id; other exceptions are logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement;
using QuareVel.TagManagement.Contracts.Services.FreeTags;
using QuareVel.TagManagement.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.TagManagement.Services.FreeTags;

internal class LoadFreeTagsService : ILoadFreeTagsService
{

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadFreeTagsDataAccessService _loadFreeTagsDataAccessService;

    public LoadFreeTagsService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadFreeTagsDataAccessService loadFreeTagsDataAccessService)
    {

        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadFreeTagsDataAccessService = loadFreeTagsDataAccessService ?? throw new ArgumentNullException(nameof(loadFreeTagsDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);

    }

    /// <summary>
    /// The ids are passed through unchecked, so null or empty input is handled, or not, by the data
    /// access service.
    /// </summary>
    public DtoBusinessResultEntities<FreeTag> LoadByReferenceIds(IEnumerable<Guid> referenceIds)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var isOperationSuccessful = false;
        try
        {

            databaseStoreService.StartTransaction();
            var freeTags = _loadFreeTagsDataAccessService.LoadByReferenceId(referenceIds);

            // Reached only when the load returned without throwing, which is what selects Commit
            // in the finally block.
            isOperationSuccessful = true;

            return new DtoBusinessResultEntities<FreeTag>(true, freeTags);

        }
        catch (DataStoreException dataStoreEx)
        {
            _logger.Error(dataStoreEx, $"Data store failure while loading free tags.");

            isOperationSuccessful = false;

            // The failed result carries the message id instead of entities; the flag stays false,
            // so the store is rolled back.
            return new DtoBusinessResultEntities<FreeTag>(false, PatientManagementMessageIds.DataStoreLoadFailure);

        }
        catch (Exception ex)
        {
            isOperationSuccessful = false;
            _logger.Error(ex, $"Failure while loading free tags.");

            // Rethrown after logging; the finally block rolls back as the exception leaves.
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
    /// Awaitable counterpart; a cancellation exception from the token falls into the general catch,
    /// is logged and rethrown after rollback.
    /// </summary>
    public async Task<DtoBusinessResultEntities<FreeTag>> LoadByReferenceIdsAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var isOperationSuccessful = false;
        try
        {

            // This form opens the store with Start rather than StartTransaction, yet still ends it
            // with Commit or Rollback in the finally block.
            databaseStoreService.Start();
            var freeTags = await _loadFreeTagsDataAccessService.LoadByReferenceIdAsync(referenceIds, cancellationToken);

            isOperationSuccessful = true;

            return new DtoBusinessResultEntities<FreeTag>(true, freeTags);

        }
        catch (DataStoreException dataStoreEx)
        {
            _logger.Error(dataStoreEx, $"Data store failure while loading free tags.");

            isOperationSuccessful = false;

            return new DtoBusinessResultEntities<FreeTag>(false, PatientManagementMessageIds.DataStoreLoadFailure);

        }
        catch (Exception ex)
        {
            isOperationSuccessful = false;
            _logger.Error(ex, $"Failure while loading free tags.");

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
