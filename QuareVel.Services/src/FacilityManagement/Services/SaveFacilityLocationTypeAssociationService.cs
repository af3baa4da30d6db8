/*
 * Writes a single facility location-type association to the data store, either adding a new one or
 * changing an existing one identified by its previous location type id, each in a synchronous and
 * an asynchronous form. Every public method follows the same sequence: reject a null association,
 * get a store from the factory, start a transaction, make one data-access call, then commit. A
 * store failure is rolled back and returned as a false result with a message id, while any other
 * exception is rolled back, logged and rethrown. The data-access services do the writes; this
 * class wraps each one in a transaction and maps the outcome to a result tuple.
 */
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.FacilityManagement.Services
{
    /// <summary>
    /// Implements <see cref="ISaveFacilityLocationTypeAssociationService" />.
    /// </summary>
    internal class SaveFacilityLocationTypeAssociationService : ISaveFacilityLocationTypeAssociationService
    {
        /// <summary>
        /// Named by Constants.LoggerName and used only on the unexpected-exception path, to record
        /// the failure before it is rethrown.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Source of the store that owns the transaction; a store is fetched from it on every call
        /// and never kept in a field.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Performs the insert; it is called between StartTransaction and Commit so its write
        /// belongs to that transaction.
        /// </summary>
        private readonly IAddFacilityLocationTypeAssociationDataAccessService _addFacilityLocationTypeAssociationDataAccessService;
        /// <summary>
        /// Performs the change of an existing association, given the updated association and the
        /// location type id it had before.
        /// </summary>
        private readonly IChangeFacilityLocationTypeAssociationDataAccessService _changeFacilityLocationTypeAssociationDataAccessService;
        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="SaveFacilityLocationTypeAssociationService" />.
        /// </summary>
        /// <param name="logFactoryService">Sets <see cref="ILogFactoryService" />.</param>
        /// <param name="dataStoreFactoryService">Sets <see cref="IProvideDataStoreFactoryService" />.</param>
        /// <param name="addFacilityLocationTypeAssociationDataAccessService">Sets <see cref="IAddFacilityLocationTypeAssociationDataAccessService" />.</param>
        /// <param name="changeFacilityLocationTypeAssociationDataAccessService">Sets <see cref="IChangeFacilityLocationTypeAssociationDataAccessService" />.</param>
        /// <exception cref="ArgumentNullException">
        /// If a required service is <see langword="null" />.
        /// </exception>
        public SaveFacilityLocationTypeAssociationService (
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddFacilityLocationTypeAssociationDataAccessService addFacilityLocationTypeAssociationDataAccessService,
            IChangeFacilityLocationTypeAssociationDataAccessService changeFacilityLocationTypeAssociationDataAccessService)
        {
            // The log factory is checked but not kept: it is used once, at the end of the
            // constructor, to create the logger.
            if (logFactoryService == default)
            {
                throw new ArgumentNullException (nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService
                ?? throw new ArgumentNullException (nameof(dataStoreFactoryService));
            _addFacilityLocationTypeAssociationDataAccessService = addFacilityLocationTypeAssociationDataAccessService
                ?? throw new ArgumentNullException (nameof(addFacilityLocationTypeAssociationDataAccessService));
            _changeFacilityLocationTypeAssociationDataAccessService = changeFacilityLocationTypeAssociationDataAccessService
                ?? throw new ArgumentNullException (nameof(changeFacilityLocationTypeAssociationDataAccessService));
            // Created last, so a null in any other argument throws before a logger is made.
            _logger = logFactoryService.Create (Constants.LoggerName);
        }
        #endregion
        /// <inheritdoc />
        public (bool IsSuccess, Guid? MessageId) AddFacilityLocationTypeAssociation (FacilityLocationTypeAssociation facilityLocationTypeAssociation)
        {
            // A null association throws before any store is fetched, so no transaction is open and
            // nothing needs rolling back.
            if (facilityLocationTypeAssociation == default)
            {
                throw new ArgumentNullException (nameof(facilityLocationTypeAssociation));
            }

            // Fetched outside the try block so every catch handler can reach it to roll back; if
            // this call itself throws, the exception leaves the method without rollback or
            // logging.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService> (DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // The cast gives the default literal a type so the overload taking an
                // AuditTrailSession is chosen; no session is supplied.
                databaseStoreService.StartTransaction ((AuditTrailSession)default);

                _addFacilityLocationTypeAssociationDataAccessService.AddFacilityLocationTypeAssociation (facilityLocationTypeAssociation);

                // Reached only if the add returned without throwing; a success result carries no
                // message id.
                databaseStoreService.Commit ();

                return (IsSuccess: true, MessageId: default);
            }
            catch (DataStoreException)
            {
                // A store failure is reported, not thrown: after rollback the caller gets false
                // plus the general database failure id, and nothing is logged.
                databaseStoreService.Rollback ();

                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback ();

                // Any other exception is rolled back and logged, then the bare throw rethrows it
                // with its original stack trace.
                _logger.Error (exception, "Failure while adding FacilityLocationTypeAssociation.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool IsSuccess, Guid? MessageId)> AddFacilityLocationTypeAssociationAsync (FacilityLocationTypeAssociation facilityLocationTypeAssociation, CancellationToken cancellationToken)
        {
            if (facilityLocationTypeAssociation == default)
            {
                throw new ArgumentNullException (nameof(facilityLocationTypeAssociation));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService> (DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction ((AuditTrailSession)default);

                // Awaited before Commit, so the commit runs only once the asynchronous add has
                // finished; the token is only passed on to the data-access call and is not checked
                // here.
                await _addFacilityLocationTypeAssociationDataAccessService.AddFacilityLocationTypeAssociationAsync (facilityLocationTypeAssociation, cancellationToken);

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

                _logger.Error (exception, "Failure while adding FacilityLocationTypeAssociation async.");
                throw;
            }
        }

        /// <inheritdoc />
        public (bool IsSuccess, Guid? MessageId) UpdateFacilityLocationTypeAssociation (FacilityLocationTypeAssociation facilityLocationTypeAssociation, Guid oldLocationTypeId)
        {
            if (facilityLocationTypeAssociation == default)
            {
                throw new ArgumentNullException (nameof(facilityLocationTypeAssociation));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService> (DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction ((AuditTrailSession)default);

                // The previous location type id travels with the updated association to the
                // data-access call, which receives both values.
                _changeFacilityLocationTypeAssociationDataAccessService.ChangeFacilityLocationTypeAssociation (
                    facilityLocationTypeAssociation,
                    oldLocationTypeId);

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
                // The update methods also map DataStoreConcurrencyException to its own message id;
                // in the add methods this exception has no handler of its own and so reaches the
                // general handler, where it is logged and rethrown.
                databaseStoreService.Rollback ();

                // Example: a write that raises DataStoreConcurrencyException produces (false,
                // ConcurrencyFailure) after rollback.
                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                // Same rollback, log and rethrow path as the add methods, with an update-specific
                // log message.
                databaseStoreService.Rollback ();

                _logger.Error (exception, "Failure while updating FacilityLocationTypeAssociation.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool IsSuccess, Guid? MessageId)> UpdateFacilityLocationTypeAssociationAsync (FacilityLocationTypeAssociation facilityLocationTypeAssociation, Guid oldLocationTypeId, CancellationToken cancellationToken)
        {
            if (facilityLocationTypeAssociation == default)
            {
                throw new ArgumentNullException (nameof(facilityLocationTypeAssociation));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService> (DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction ((AuditTrailSession)default);

                // Awaited before Commit, so the change finishes before the transaction is
                // committed.
                await _changeFacilityLocationTypeAssociationDataAccessService.ChangeFacilityLocationTypeAssociationAsync (facilityLocationTypeAssociation, oldLocationTypeId, cancellationToken);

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
                // Same concurrency mapping as the synchronous update: rollback, then (false,
                // ConcurrencyFailure).
                databaseStoreService.Rollback ();

                return (IsSuccess: false, MessageId: FacilityManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback ();

                _logger.Error (exception, "Failure while updating FacilityLocationTypeAssociation async.");
                throw;
            }
        }
    }
}
