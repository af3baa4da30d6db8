/*
 * Saves a facility together with its set of location-type associations in one transaction on the
 * store, with synchronous and asynchronous forms for adding and updating. Each public method gets
 * a store, starts a transaction, checks that the facility code is present and not reported as a
 * duplicate, writes the facility, and then writes each association through
 * ISaveFacilityLocationTypeAssociationService. An update first deletes every stored association
 * for the facility id and then adds the supplied ones, so the list passed in replaces the stored
 * set. Any failed step rolls back and returns its own result; store failures become message ids,
 * and other exceptions are logged and rethrown.
 */
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.FacilityManagement.Services
{
    /// <summary>
    /// Implements <see cref="ISaveFacilityService" />.
    /// </summary>
    internal class SaveFacilityService : ISaveFacilityService
    {
        /// <summary>
        /// Named by Constants.LoggerName and used only when an unexpected exception is logged
        /// before being rethrown.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies the store whose transaction wraps the facility write and the association
        /// writes.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddFacilityDataAccessService _addFacilityDataAccessService;
        private readonly IChangeFacilityDataAccessService _changeFacilityDataAccessService;
        /// <summary>
        /// Used for each association write; the methods of that service start and commit their own
        /// transaction on a store they get from the same factory and configuration key, while the
        /// transaction opened here is still open.
        /// </summary>
        private readonly ISaveFacilityLocationTypeAssociationService _saveFacilityLocationTypeAssociationService;
        /// <summary>
        /// Called only by the update methods, to clear the facility's stored associations before
        /// the new ones are added.
        /// </summary>
        private readonly IDeleteFacilityLocationTypeAssociationService _deleteFacilityLocationTypeAssociationService;
        /// <summary>
        /// Queried by the prerequisite checks with the facility's code and id; a true answer stops
        /// the save.
        /// </summary>
        private readonly IVerifyDuplicateFacilityCodeDataAccessService _verifyDuplicateFacilityCodeDataAccessService;
        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="SaveFacilityService" />.
        /// </summary>
        /// <param name="logFactoryService">Sets <see cref="ILogFactoryService" />.</param>
        /// <param name="dataStoreFactoryService">Sets <see cref="IProvideDataStoreFactoryService" />.</param>
        /// <param name="addFacilityDataAccessService">Sets <see cref="IAddFacilityDataAccessService" />.</param>
        /// <param name="changeFacilityDataAccessService">Sets <see cref="IChangeFacilityDataAccessService" />.</param>
        /// <param name="saveFacilityLocationTypeAssociationService">Sets <see cref="ISaveFacilityLocationTypeAssociationService" />.</param>
        /// <param name="deleteFacilityLocationTypeAssociationService">Sets <see cref="IDeleteFacilityLocationTypeAssociationService" />.</param>
        /// <param name="verifyDuplicateFacilityCodeDataAccessService">Sets <see cref="IVerifyDuplicateFacilityCodeDataAccessService" />.</param>
        /// <exception cref="ArgumentNullException">
        /// If a required service is <see langword="null" />.
        /// </exception>
        public SaveFacilityService (
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddFacilityDataAccessService addFacilityDataAccessService,
            IChangeFacilityDataAccessService changeFacilityDataAccessService,
            ISaveFacilityLocationTypeAssociationService saveFacilityLocationTypeAssociationService,
            IDeleteFacilityLocationTypeAssociationService deleteFacilityLocationTypeAssociationService,
            IVerifyDuplicateFacilityCodeDataAccessService verifyDuplicateFacilityCodeDataAccessService)
        {
            // The log factory is checked but not kept; it is used once, at the end of the
            // constructor, to create the logger.
            if (logFactoryService == default)
            {
                throw new ArgumentNullException (nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService
                ?? throw new ArgumentNullException (nameof(dataStoreFactoryService));
            _addFacilityDataAccessService = addFacilityDataAccessService
                ?? throw new ArgumentNullException (nameof(addFacilityDataAccessService));
            _changeFacilityDataAccessService = changeFacilityDataAccessService
                ?? throw new ArgumentNullException (nameof(changeFacilityDataAccessService));
            _saveFacilityLocationTypeAssociationService = saveFacilityLocationTypeAssociationService
                ?? throw new ArgumentNullException (nameof(saveFacilityLocationTypeAssociationService));
            _deleteFacilityLocationTypeAssociationService = deleteFacilityLocationTypeAssociationService
                ?? throw new ArgumentNullException (nameof(deleteFacilityLocationTypeAssociationService));
            _verifyDuplicateFacilityCodeDataAccessService = verifyDuplicateFacilityCodeDataAccessService
                ?? throw new ArgumentNullException (nameof(verifyDuplicateFacilityCodeDataAccessService));
            // Created after all null checks, so a null dependency throws before any logger exists.
            _logger = logFactoryService.Create (Constants.LoggerName);
        }
        #endregion
        /// <inheritdoc />
        public (bool IsSuccess, Guid? MessageId) AddFacility (Facility facility, IEnumerable<FacilityLocationTypeAssociation> facilityLocationTypeAssociations)
        {
            if (facility == default)
            {
                throw new ArgumentNullException (nameof(facility));
            }

            // Fetched outside the try block so the catch handlers can roll it back; a failure in
            // this call leaves the method unhandled.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService> (DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // The transaction is opened before the prerequisite check, so the duplicate-code
                // query runs inside it and every early return has to roll back.
                databaseStoreService.StartTransaction ((AuditTrailSession)default);

                // Example: a facility with a null or empty code fails here with (false, null) and
                // nothing is written; a code reported as a duplicate yields (false,
                // FacilitySaveFailedFacilityCodeDuplicated).
                var firstResult = VerifyStoreFacilityPrerequisitesInDataStore (facility);
                if (!firstResult.IsSuccess)
                {
                    // Nothing has been written yet, but the open transaction is still closed
                    // before the result is returned.
                    databaseStoreService.Rollback ();

                    return firstResult;
                }

                // Add facility to database
                _addFacilityDataAccessService.AddFacility (facility);

                // Add FacilityLocationTypeAssociations to database
                var facilityLocationTypeAssociationsArray = (facilityLocationTypeAssociations as FacilityLocationTypeAssociation[])
                    ?? facilityLocationTypeAssociations.ToArray ();
                // A null list makes ToArray throw ArgumentNullException, which the general handler
                // rolls back, logs and rethrows; an empty list adds no associations, and the
                // facility is still committed.
                foreach (var permission in facilityLocationTypeAssociationsArray)
                {
                    // Null entries are skipped rather than rejected, so a list of [a, null, b]
                    // writes a and b.
                    if (permission != default)
                    {
                        // The first failed association stops the loop: the outer transaction is
                        // rolled back and that association's result, with its message id, is
                        // returned unchanged.
                        var resultTemp = _saveFacilityLocationTypeAssociationService.AddFacilityLocationTypeAssociation (permission);
                        if (!resultTemp.IsSuccess)
                        {
                            databaseStoreService.Rollback ();

                            return resultTemp;
                        }
                    }
                }

                // Reached only when the prerequisites passed and every non-null association
                // reported success.
                databaseStoreService.Commit ();

                return (IsSuccess: true, MessageId: default);
            }
            catch (DataStoreException)
            {
                // A DataStoreException thrown by the duplicate check or the facility write comes
                // back as the general database failure id after rollback.
                databaseStoreService.Rollback ();

                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // Anything else, including a null association list, is rolled back, logged and
                // rethrown.
                databaseStoreService.Rollback ();

                _logger.Error (exception, "Failure while adding facility.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool IsSuccess, Guid? MessageId)> AddFacilityAsync (Facility facility, IEnumerable<FacilityLocationTypeAssociation> facilityLocationTypeAssociations, CancellationToken cancellationToken)
        {
            if (facility == default)
            {
                throw new ArgumentNullException (nameof(facility));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService> (DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // The same sequence as AddFacility, with each step awaited in order, so no write
                // starts before the previous one has finished.
                databaseStoreService.StartTransaction ((AuditTrailSession)default);

                (bool IsSuccess, Guid? MessageId) result = await VerifyStoreFacilityPrerequisitesInDataStoreAsync (facility, cancellationToken);

                if (!result.IsSuccess)
                {
                    databaseStoreService.Rollback ();

                    return result;
                }

                // Add facility to database
                await _addFacilityDataAccessService.AddFacilityAsync (facility, cancellationToken);

                // Add FacilityLocationTypeAssociations to database
                var facilityLocationTypeAssociationsArray = facilityLocationTypeAssociations as FacilityLocationTypeAssociation[] ?? facilityLocationTypeAssociations.ToArray ();
                foreach (var facilityLocationTypeAssociation in facilityLocationTypeAssociationsArray)
                {
                    if (facilityLocationTypeAssociation != default)
                    {
                        // The token is passed on to each association write; a failed result ends
                        // the loop with rollback, as in the synchronous version.
                        var resultTemp = await _saveFacilityLocationTypeAssociationService.AddFacilityLocationTypeAssociationAsync (facilityLocationTypeAssociation, cancellationToken);
                        if (!resultTemp.IsSuccess)
                        {
                            databaseStoreService.Rollback ();

                            return resultTemp;
                        }
                    }
                }

                // Reached only after the facility and every non-null association were written
                // without a failed result.
                databaseStoreService.Commit ();

                return (IsSuccess: true, MessageId: default);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback ();

                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback ();

                _logger.Error (exception, "Failure while adding facility async.");
                throw;
            }
        }

        /// <inheritdoc />
        public (bool IsSuccess, Guid? MessageId) UpdateFacility (Facility facility, IEnumerable<FacilityLocationTypeAssociation> facilityLocationTypeAssociations)
        {
            if (facility == default)
            {
                throw new ArgumentNullException (nameof(facility));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService> (DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // The transaction opens before the check, so the duplicate query, the change, the
                // delete and the re-adds all run while it is open.
                databaseStoreService.StartTransaction ((AuditTrailSession)default);

                var firstResult = VerifyStoreFacilityPrerequisitesInDataStore (facility);
                if (!firstResult.IsSuccess)
                {
                    databaseStoreService.Rollback ();

                    return firstResult;
                }

                // Update facility in database
                _changeFacilityDataAccessService.ChangeFacility (facility);

                // Delete all old FacilityLocationTypeAssociations in database
                var deleteResult = _deleteFacilityLocationTypeAssociationService.DeleteFacilityLocationTypeAssociationByFacilityId (facility.Id);
                // The delete runs after the facility change and before the adds; if it reports
                // failure, the transaction is rolled back and its result is returned as it came.
                if (!deleteResult.Success)
                {
                    databaseStoreService.Rollback ();

                    return deleteResult;
                }

                // Add all FacilityLocationTypeAssociations to database
                var facilityLocationTypeAssociationsArray = (facilityLocationTypeAssociations as FacilityLocationTypeAssociation[])
                    ?? facilityLocationTypeAssociations.ToArray ();
                // Re-adds each supplied non-null association after the delete; example: stored {A,
                // B} with input {B, C} ends as {B, C}, because B is deleted and then written
                // again.
                foreach (var permission in facilityLocationTypeAssociationsArray)
                {
                    if (permission != default)
                    {
                        var resultTemp = _saveFacilityLocationTypeAssociationService.AddFacilityLocationTypeAssociation (permission);
                        if (!resultTemp.IsSuccess)
                        {
                            databaseStoreService.Rollback ();

                            return resultTemp;
                        }
                    }
                }

                // Commits the facility change, the delete and all re-adds together once every step
                // has succeeded.
                databaseStoreService.Commit ();

                return (IsSuccess: true, MessageId: default);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback ();

                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // A concurrency failure raised during the update is rolled back and reported as
                // (false, ConcurrencyFailure) instead of being thrown.
                databaseStoreService.Rollback ();

                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback ();

                _logger.Error (exception, "Failure while updating facility.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool IsSuccess, Guid? MessageId)> UpdateFacilityAsync (Facility facility, IEnumerable<FacilityLocationTypeAssociation> facilityLocationTypeAssociations, CancellationToken cancellationToken)
        {
            if (facility == default)
            {
                throw new ArgumentNullException (nameof(facility));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService> (DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction ((AuditTrailSession)default);

                (bool IsSuccess, Guid? MessageId) result = await VerifyStoreFacilityPrerequisitesInDataStoreAsync (facility, cancellationToken);

                if (!result.IsSuccess)
                {
                    databaseStoreService.Rollback ();

                    return result;
                }

                // Runs only after the prerequisite check succeeded, so a facility with a missing
                // or duplicate code is never changed.
                await _changeFacilityDataAccessService.ChangeFacilityAsync (facility, cancellationToken);

                // Delete all old FacilityLocationTypeAssociations in database
                (bool IsSuccess, Guid? MessageId) deleteResult = await _deleteFacilityLocationTypeAssociationService.DeleteFacilityLocationTypeAssociationByFacilityIdAsync (facility.Id, cancellationToken);
                // The asynchronous delete result is read through IsSuccess; a failure rolls back
                // and is returned unchanged.
                if (!deleteResult.IsSuccess)
                {
                    databaseStoreService.Rollback ();

                    return deleteResult;
                }

                // Add all FacilityLocationTypeAssociations to database
                var facilityLocationTypeAssociationsArray = facilityLocationTypeAssociations as FacilityLocationTypeAssociation[] ?? facilityLocationTypeAssociations.ToArray ();
                // Same replace-the-set loop as UpdateFacility: null entries are skipped and the
                // first failed add ends the method.
                foreach (var permission in facilityLocationTypeAssociationsArray)
                {
                    if (permission != default)
                    {
                        (bool IsSuccess, Guid? MessageId) resultTemp = await _saveFacilityLocationTypeAssociationService.AddFacilityLocationTypeAssociationAsync (permission, cancellationToken);
                        if (!resultTemp.IsSuccess)
                        {
                            databaseStoreService.Rollback ();

                            return resultTemp;
                        }
                    }
                }

                // Commits only after the change, the delete and every awaited add have completed
                // successfully.
                databaseStoreService.Commit ();

                return (IsSuccess: true, MessageId: default);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback ();

                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                databaseStoreService.Rollback ();

                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback ();

                _logger.Error (exception, "Failure while updating facility async.");
                throw;
            }
        }
        /// <summary>
        /// Shared by AddFacility and UpdateFacility; it runs inside the caller's open transaction
        /// and only decides whether the save may go on, writing nothing itself.
        /// </summary>
        private (bool IsSuccess, Guid? MessageId) VerifyStoreFacilityPrerequisitesInDataStore (Facility facility)
        {
            if (facility == default)
            {
                throw new ArgumentNullException (nameof(facility));
            }

            // A null or empty code fails with no message id, so the caller gets false with
            // MessageId null and the duplicate query is not made.
            if (string.IsNullOrEmpty (facility.Code))
            {
                return (IsSuccess: false, MessageId: default);
            }

            // The facility's own id is passed along with the code; a true result counts as a
            // duplicate and blocks the save.
            bool verificationResult = _verifyDuplicateFacilityCodeDataAccessService.IsFacilityCodeDuplicate (facility.Code, facility.Id);

            if (verificationResult)
            {
                // This is the only check outcome that carries a message id, so callers can tell a
                // duplicate code from a missing one.
                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.FacilitySaveFailedFacilityCodeDuplicated);
            }

            // A success result carries no message id, matching the other success returns in this
            // class.
            return (IsSuccess: true, MessageId: default);
        }

        /// <summary>
        /// The asynchronous form of the check above, in the same order: null guard, empty-code
        /// failure, then the awaited duplicate query.
        /// </summary>
        private async Task<(bool IsSuccess, Guid? MessageId)> VerifyStoreFacilityPrerequisitesInDataStoreAsync (Facility facility, CancellationToken cancellationToken)
        {
            if (facility == default)
            {
                throw new ArgumentNullException (nameof(facility));
            }

            if (string.IsNullOrEmpty (facility.Code))
            {
                return (IsSuccess: false, MessageId: default);
            }

            // The token is only passed on to the duplicate query; a true answer gives the same
            // duplicate-code failure as the synchronous check.
            bool verificationResult = await _verifyDuplicateFacilityCodeDataAccessService.IsFacilityCodeDuplicateAsync (facility.Code, facility.Id, cancellationToken);

            if (verificationResult)
            {
                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.FacilitySaveFailedFacilityCodeDuplicated);
            }

            return (IsSuccess: true, MessageId: default);
        }
    }
}
