/*
 * Deletes a facility after checking that no user still uses it, all inside one transaction on a
 * data store from the factory. It removes the facility's location type associations first and the
 * facility row last. When a step reports failure through a result tuple, the transaction is rolled
 * back and that tuple is returned unchanged. A DataStoreException becomes (false,
 * GeneralDatabaseFailure), and any other exception is rolled back, logged and rethrown. The sync
 * and async paths run the same steps in the same order.
 */
namespace QuareVel.FacilityManagement.Services;

using System;
using System.Threading;
using System.Threading.Tasks;

using DataAccessLayer.Contracts.FacilityManagement.Services;
using DataStore.Contracts.Model;
using DataStore.Contracts.Services;
using FacilityManagement.Contracts.Services;
using Model;
using Constants = Constants;
using Logger.Contracts.Services;

/// <summary>
/// Association deletions go through IDeleteFacilityLocationTypeAssociationService, not a data
/// access service, so that service's own transaction handling and error mapping apply to them.
/// </summary>
internal class DeleteFacilityService(
    ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
    IDeleteFacilityDataAccessService deleteFacilityDataAccessService,
    IDeleteFacilityLocationTypeAssociationService deleteFacilityLocationTypeAssociationService,
    IVerifyFacilityUsedByUserDataAccessService verifyFacilityUsedByUserDataAccessService)
    : IDeleteFacilityService
{
    private readonly ILogger _logger = (logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService))).Create(Constants.LoggerName);
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
    private readonly IDeleteFacilityDataAccessService _deleteFacilityDataAccessService = deleteFacilityDataAccessService ?? throw new ArgumentNullException(nameof(deleteFacilityDataAccessService));
    private readonly IDeleteFacilityLocationTypeAssociationService _deleteFacilityLocationTypeAssociationService = deleteFacilityLocationTypeAssociationService ?? throw new ArgumentNullException(nameof(deleteFacilityLocationTypeAssociationService));
    private readonly IVerifyFacilityUsedByUserDataAccessService _verifyFacilityUsedByUserDataAccessService = verifyFacilityUsedByUserDataAccessService ?? throw new ArgumentNullException(nameof(verifyFacilityUsedByUserDataAccessService));

    public (bool Success, Guid? ErrorMessageId) DeleteFacility(Guid facilityId)
    {
        // An empty id is rejected with ArgumentOutOfRangeException before any store is fetched or
        // transaction opened.
        if (facilityId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(facilityId));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            // The in-use check runs inside the transaction and before anything is deleted, so a
            // refusal has only the rollback to do.
            var checkPrerequisitesResult = VerifyDeleteFacilityPrerequisitesInDataStore(facilityId);
            if (!checkPrerequisitesResult.Success)
            {
                databaseStoreService.Rollback();
                return checkPrerequisitesResult;
            }

            // The association service catches DataStoreException itself and returns a failure
            // tuple instead of throwing, so its result has to be checked here and rolled back
            // explicitly. Other exceptions from it are rethrown and land in the general catch
            // below.
            var deleteFacilityLocationTypeAssociationResult = _deleteFacilityLocationTypeAssociationService
                .DeleteFacilityLocationTypeAssociationByFacilityId(facilityId);

            if (!deleteFacilityLocationTypeAssociationResult.Success)
            {
                databaseStoreService.Rollback();
                return deleteFacilityLocationTypeAssociationResult;
            }

            // The facility row is deleted only after its associations are gone, and Commit follows
            // only if this call does not throw.
            _deleteFacilityDataAccessService.DeleteFacility(facilityId);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            // The DataStoreException may come from the in-use check or from the facility deletion;
            // association deletions report their own database failures as a tuple.
            databaseStoreService.Rollback();
            return (false, FacilityManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while deleting facility with ID: {facilityId}.");
            throw;
        }
    }

    public async Task<(bool Success, Guid? ErrorMessageId)> DeleteFacilityAsync(Guid facilityId, CancellationToken cancellationToken)
    {
        if (facilityId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(facilityId));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            // Async form of the in-use check, awaited with the same cancellation token that is
            // passed to the later steps.
            var checkPrerequisitesResult = await VerifyDeleteFacilityPrerequisitesInDataStoreAsync(facilityId, cancellationToken);
            if (!checkPrerequisitesResult.Success)
            {
                databaseStoreService.Rollback();
                return checkPrerequisitesResult;
            }

            var deleteFacilityLocationTypeAssociationResult = await _deleteFacilityLocationTypeAssociationService
                .DeleteFacilityLocationTypeAssociationByFacilityIdAsync(facilityId, cancellationToken);

            if (!deleteFacilityLocationTypeAssociationResult.Success)
            {
                databaseStoreService.Rollback();
                return deleteFacilityLocationTypeAssociationResult;
            }

            await _deleteFacilityDataAccessService.DeleteFacilityAsync(facilityId, cancellationToken);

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
            _logger.Error(ex, $"Failure while deleting facility with ID: {facilityId} async.");
            throw;
        }
    }

    /// <summary>
    /// The siteId parameter receives the facility id from DeleteFacility. Returns (true, null) when
    /// no user uses the facility, otherwise the in-use message id, which
    /// FacilityManagementMessageIdInformationService renders as two lines.
    /// </summary>
    private (bool Success, Guid? ErrorMessageId) VerifyDeleteFacilityPrerequisitesInDataStore(Guid siteId)
    {
        var isFacilityUsedByAnyUser = _verifyFacilityUsedByUserDataAccessService.IsFacilityUsedByAnyUser(siteId);
        if (isFacilityUsedByAnyUser)
        {
            return (false, FacilityManagementMessageIds.DeleteFacilityFailedFacilityInUseByUser);
        }

        return (true, null);
    }

    /// <summary>
    /// Async twin of the check above with the same result values; the token goes to the data access
    /// call.
    /// </summary>
    private async Task<(bool Success, Guid? ErrorMessageId)> VerifyDeleteFacilityPrerequisitesInDataStoreAsync(Guid siteId, CancellationToken cancellationToken)
    {
        var isFacilityUsedByAnyUser = await _verifyFacilityUsedByUserDataAccessService.IsFacilityUsedByAnyUserAsync(siteId, cancellationToken);
        if (isFacilityUsedByAnyUser)
        {
            return (false, FacilityManagementMessageIds.DeleteFacilityFailedFacilityInUseByUser);
        }

        return (true, null);
    }
}
