/*
 * Asks the data access layer to delete the predefined tag associations for one reference ID,
 * inside a transaction on the patient-and-test data store, in sync and async forms. Each call
 * fetches the store, starts a transaction and delegates the delete. A finally block commits when
 * no exception occurred and rolls back otherwise. A DataStoreException becomes a failed
 * DtoBusinessEntity with the general database failure message ID, and any other exception is
 * logged with the reference ID and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.TagManagement.Services.PredefinedTagAssociations;

/// <summary>
/// Deletes all predefined tag associations for one reference ID, each call in its own transaction
/// on the patient-and-test store.
/// </summary>
internal class DeletePredefinedTagAssociationService : IDeletePredefinedTagAssociationService
{

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IDeletePredefinedTagAssociationDataAccessService _deletePredefinedTagAssociationDataAccessService;

    public DeletePredefinedTagAssociationService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IDeletePredefinedTagAssociationDataAccessService deletePredefinedTagAssociationDataAccessService)
    {

        // Only the logger created from this factory is stored, so the factory gets its own null
        // check.
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _deletePredefinedTagAssociationDataAccessService = deletePredefinedTagAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deletePredefinedTagAssociationDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);

    }

    /// <summary>
    /// An ID with no associations is passed straight to data access; what happens then depends on
    /// that layer.
    /// </summary>
    public DtoBusinessEntity DeleteByReferenceId(Guid referenceId)
    {

        // There is no argument check because a Guid cannot be null. The store is fetched before
        // the try, so a factory failure bypasses the catch blocks and the finally.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        // Starts true and is cleared on any exception, so a failed delete rolls back; exceptions other
        // than DataStoreException are logged and rethrown.
        var isSuccessfully = true;
        try
        {

            databaseStoreService.StartTransaction();
            _deletePredefinedTagAssociationDataAccessService.DeleteByReferenceId(referenceId);

            // Success is reported whatever the delete did, since any return value of the data
            // access call is not read here.
            return new DtoBusinessEntity(true);

        }
        catch (DataStoreException)
        {

            isSuccessfully = false;
            // This exception is not logged, unlike the general case below, so the message ID is
            // the only sign to the caller of what failed.
            return new DtoBusinessEntity(false, TagManagementMessageIds.GeneralDatabaseFailure);

        }
        catch (Exception ex)
        {

            isSuccessfully = false;
            _logger.Error(ex, $"Failure while deleting predefined tag associations for reference ID {referenceId}.");
            throw;

        }
        finally
        {

            if (isSuccessfully)
                databaseStoreService.Commit();
            else
                databaseStoreService.Rollback();

        }

    }

    /// <summary>
    /// Same transaction and error handling as DeleteByReferenceId, awaiting the data access call.
    /// </summary>
    public async Task<DtoBusinessEntity> DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken)
    {

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var isSuccessfully = true;
        try
        {

            databaseStoreService.StartTransaction();
            // A cancellation exception from this await is not a DataStoreException. It is logged
            // with the reference ID and rethrown, and the transaction rolls back.
            await _deletePredefinedTagAssociationDataAccessService.DeleteByReferenceIdAsync(referenceId, cancellationToken);

            return new DtoBusinessEntity(true);

        }
        catch (DataStoreException)
        {

            isSuccessfully = false;
            return new DtoBusinessEntity(false, TagManagementMessageIds.GeneralDatabaseFailure);

        }
        catch (Exception ex)
        {

            isSuccessfully = false;
            _logger.Error(ex, $"Failure while deleting predefined tag associations for reference ID {referenceId} (async).");
            throw;

        }
        finally
        {

            if (isSuccessfully)
                databaseStoreService.Commit();
            else
                databaseStoreService.Rollback();

        }

    }

}
