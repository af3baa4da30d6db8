/*
 * Deletes facility-location-type associations, either one association or all associations of a
 * facility, each in a sync and an async form. Every method gets a data store from the factory with
 * DependencyRegistrationServices.DataStoreConfigurations, starts a transaction, calls the matching
 * data access method and commits. A DataStoreException is rolled back and turned into a (false,
 * GeneralDatabaseFailure) result. Any other exception is rolled back, logged and rethrown.
 * DeleteFacilityService calls the by-facility methods while its own transaction, on a store from
 * the same factory, is open, and it reads their tuple result.
 */
namespace QuareVel.FacilityManagement.Services;

using System;
using System.Threading;
using System.Threading.Tasks;

using Contracts.Services;
using DataAccessLayer.Contracts.FacilityManagement.Services;
using DataStore.Contracts.Model;
using DataStore.Contracts.Services;
using Model;
using Constants = Constants;
using Logger.Contracts.Services;

internal class DeleteFacilityLocationTypeAssociationService(
    ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
    IDeleteFacilityLocationTypeAssociationDataAccessService deleteFacilityLocationTypeAssociationDataAccessService)
    : IDeleteFacilityLocationTypeAssociationService
{
    /// <summary>
    /// The log factory is checked for null before Create is called on it, so a missing factory
    /// throws ArgumentNullException rather than NullReferenceException.
    /// </summary>
    private readonly ILogger _logger = (logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService))).Create(Constants.LoggerName);
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
    private readonly IDeleteFacilityLocationTypeAssociationDataAccessService _deleteFacilityLocationTypeAssociationDataAccessService = deleteFacilityLocationTypeAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deleteFacilityLocationTypeAssociationDataAccessService));

    /// <summary>
    /// Returns (true, null) on success; on failure the second item is a message id that
    /// FacilityManagementMessageIdInformationService maps to user text.
    /// </summary>
    public (bool Success, Guid? ErrorMessageId) DeleteFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association)
    {
        if (association is null)
        {
            throw new ArgumentNullException(nameof(association));
        }


        // The store is fetched on each call and is not held in a field.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            _deleteFacilityLocationTypeAssociationDataAccessService.DeleteFacilityLocationTypeAssociation(association);

            // Commit is reached only when the data access call returned without throwing; an
            // exception skips it and goes to a catch, where Rollback runs instead.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            // Database failures are not logged here; the caller only sees the message id.
            databaseStoreService.Rollback();
            return (false, FacilityManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            // The log entry names both key parts of the association, and the bare throw keeps the
            // original stack trace.
            _logger.Error(ex, $"Failure while deleting FacilityLocationTypeAssociation with facility ID: {association.FacilityId} and location type ID: {association.LocationTypeId}.");
            throw;
        }
    }

    /// <summary>
    /// Same flow as the sync method. The cancellation token only goes to the data access call, and
    /// an OperationCanceledException from it is caught by the general handler, rolled back, logged
    /// and rethrown.
    /// </summary>
    public async Task<(bool Success, Guid? ErrorMessageId)> DeleteFacilityLocationTypeAssociationAsync(
        FacilityLocationTypeAssociation association, CancellationToken cancellationToken)
    {
        if (association is null)
        {
            throw new ArgumentNullException(nameof(association));
        }


        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            await _deleteFacilityLocationTypeAssociationDataAccessService.DeleteFacilityLocationTypeAssociationAsync(association, cancellationToken);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            return (false, FacilityManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while deleting FacilityLocationTypeAssociation with facility ID: {association.FacilityId} and location type ID: {association.LocationTypeId} async.");
            throw;
        }
    }

    /// <summary>
    /// The facility id is not checked here, so Guid.Empty goes straight to the data access layer;
    /// DeleteFacilityService checks it before calling.
    /// </summary>
    public (bool Success, Guid? ErrorMessageId) DeleteFacilityLocationTypeAssociationByFacilityId(Guid facilityId)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            _deleteFacilityLocationTypeAssociationDataAccessService.DeleteFacilityLocationTypeAssociationByFacilityId(facilityId);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            return (false, FacilityManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while deleting FacilityLocationTypeAssociation by facilityId: {facilityId}.");
            throw;
        }
    }

    /// <summary>
    /// Async counterpart of the method above, awaited by DeleteFacilityAsync with the caller's
    /// cancellation token.
    /// </summary>
    public async Task<(bool Success, Guid? ErrorMessageId)> DeleteFacilityLocationTypeAssociationByFacilityIdAsync(Guid facilityId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            await _deleteFacilityLocationTypeAssociationDataAccessService
                .DeleteFacilityLocationTypeAssociationByFacilityIdAsync(facilityId, cancellationToken);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            return (false, FacilityManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while deleting FacilityLocationTypeAssociation by facilityId: {facilityId} async.");
            throw;
        }
    }
}
