using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.SiteManagement.Services
{
    /// <summary>
    /// Deletes a site inside one transaction, refusing when any facility, user or instrument still
    /// refers to it, and reports refusals and database failures as message ids rather than
    /// exceptions.
    /// </summary>
    internal class DeleteSiteService : IDeleteSiteService
    {
        #region Fields

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IDeleteSiteDataAccessService _deleteSiteDataAccessService;
        private readonly IVerifySiteUsedByFacilityDataAccessService _verifySiteUsedByFacilityDataAccessService;
        private readonly IVerifySiteUsedByUserDataAccessService _verifySiteUsedByUserDataAccessService;
        private readonly IVerifySiteUsedByInstrumentDataAccessService _verifySiteUsedByInstrumentDataAccessService;

        #endregion Fields

        #region Construction

        public DeleteSiteService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IDeleteSiteDataAccessService deleteSiteDataAccessService,
            IVerifySiteUsedByFacilityDataAccessService verifySiteUsedByFacilityDataAccessService,
            IVerifySiteUsedByUserDataAccessService verifySiteUsedByUserDataAccessService,
            IVerifySiteUsedByInstrumentDataAccessService verifySiteUsedByInstrumentDataAccessService)
        {
            // The log factory is checked by hand because it is only used to create the logger at
            // the end of the constructor, not stored.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deleteSiteDataAccessService = deleteSiteDataAccessService ?? throw new ArgumentNullException(nameof(deleteSiteDataAccessService));
            _verifySiteUsedByFacilityDataAccessService = verifySiteUsedByFacilityDataAccessService ?? throw new ArgumentNullException(nameof(verifySiteUsedByFacilityDataAccessService));
            _verifySiteUsedByUserDataAccessService = verifySiteUsedByUserDataAccessService ?? throw new ArgumentNullException(nameof(verifySiteUsedByUserDataAccessService));
            _verifySiteUsedByInstrumentDataAccessService = verifySiteUsedByInstrumentDataAccessService ?? throw new ArgumentNullException(nameof(verifySiteUsedByInstrumentDataAccessService));

            // Set up the logger from the log factory
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Construction

        #region Methods
        /// <summary>
        /// Delete the site with the specified ID from the database.
        /// </summary>
        /// <param name="siteId">The ID of the site to delete.</param>
        /// <remarks>
        /// <para>This method is an compound action because it involves more the one data set, if one action fails the complete action is invalid</para>
        /// <para>A transaction is needed</para>
        /// <para>All data access services accessed within this method need a transaction</para>
        /// <para>Be sure the data store is not started or running before calling this method.</para>
        /// <para>After the method returns the data store is not started.</para>
        /// </remarks>
        public (bool success, Guid? messageType) DeleteSite(Guid siteId)
        {
            // An empty id is a caller error and throws before any data store is fetched, so no
            // transaction is opened for it.
            if (siteId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(siteId));
            }

            // A store is fetched per call; every exit path below ends in Commit or Rollback, so
            // the store is not left started.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Start transaction operation
                databaseStoreService.StartTransaction();

                // verify prerequisites in data base
                var verifyResult = VerifyDeleteSitePrerequisitesInDataStore(siteId);
                // A refusal is a normal outcome: the transaction is rolled back and the message id
                // from the check is returned unchanged to the caller.
                if (!verifyResult.success)
                {
                    databaseStoreService.Rollback();
                    return verifyResult;
                }

                // perform action
                _deleteSiteDataAccessService.DeleteSite(siteId);

                // Finish transaction operation
                databaseStoreService.Commit();
                // A null message id together with success true means the site was deleted.
                return (true, null);
            }
            catch (DataStore.Contracts.Model.DataStoreException)
            {
                // Data store failures are turned into a general database failure result instead of
                // propagating, and they are not logged here.
                databaseStoreService.Rollback();
                return (false, SiteManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // Any other exception is rolled back and logged with the site id, then rethrown so
                // the caller still sees the original failure.
                databaseStoreService.Rollback();
                _logger.Error(exception, $"Failure while deleting site with ID: {siteId}.");
                throw;
            }
        }

        /// <summary>
        /// Asynchronously delete the site with the specified ID from the database.
        /// </summary>
        /// <param name="siteId">The ID of the site to delete.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <remarks>
        /// <para>This method is an compound action because it involves more the one data set, if one action fails the complete action is invalid</para>
        /// <para>A transaction is needed</para>
        /// <para>All data access services accessed within this method need a transaction</para>
        /// <para>Be sure the data store is not started or running before calling this method.</para>
        /// <para>After the method returns the data store is not started.</para>
        /// </remarks>
        public async Task<(bool success, Guid? messageId)> DeleteSiteAsync(Guid siteId, CancellationToken cancellationToken)
        {
            // Same rule as the synchronous version: an empty id throws before a transaction is
            // started.
            if (siteId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(siteId));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Start transaction operation
                databaseStoreService.StartTransaction();

                // verify prerequisites in data base
                var verifyResult = await VerifyDeleteSitePrerequisitesInDataStoreAsync(siteId, cancellationToken);
                // On refusal the transaction is rolled back before returning, so the checks never
                // leave an open transaction behind.
                if (!verifyResult.success)
                {
                    databaseStoreService.Rollback();
                    return verifyResult;
                }

                // perform action
                await _deleteSiteDataAccessService.DeleteSiteAsync(siteId, cancellationToken);

                // Finish transaction operation
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStore.Contracts.Model.DataStoreException)
            {
                // The cancellation token can raise an exception from the awaited calls; only data
                // store exceptions become a result, anything else is logged and rethrown.
                databaseStoreService.Rollback();
                return (false, SiteManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();
                _logger.Error(exception, $"Failure while deleting site with ID: {siteId}. async");
                throw;
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction. The checks run in a fixed order, facility, then
        /// user, then instrument, and the first match decides the message id, so a site used by
        /// several kinds reports only the facility case.
        /// </summary>
        private (bool success, Guid? messageType) VerifyDeleteSitePrerequisitesInDataStore(Guid siteId)
        {
            bool siteUsedByFacility = _verifySiteUsedByFacilityDataAccessService.IsSiteUsedByAnyFacility(siteId);
            if (siteUsedByFacility)
            {
                // site can not deleted because it is used by a facility
                return (false, SiteManagementMessageIds.DeleteSiteFailedSiteInUseByFacility);
            }

            bool siteUsedByUser = _verifySiteUsedByUserDataAccessService.IsSiteUsedByAnyUser(siteId);
            if (siteUsedByUser)
            {
                // site can not deleted because it is used by a user
                return (false, SiteManagementMessageIds.DeleteSiteFailedSiteInUseByUser);
            }

            bool siteUsedByInstrument = _verifySiteUsedByInstrumentDataAccessService.IsSiteUsedByAnyInstrument(siteId);
            if (siteUsedByInstrument)
            {
                // site can not deleted because it is used by a instrument
                return (false, SiteManagementMessageIds.DeleteSiteFailedSiteInUseByInstrument);
            }

            return (true, null);
        }

        /// <summary>
        /// Async twin of the check above with the same order and first-match rule; keep both in
        /// step when adding a new usage check.
        /// </summary>
        private async Task<(bool success, Guid? messageType)> VerifyDeleteSitePrerequisitesInDataStoreAsync(Guid siteId, CancellationToken cancellationToken)
        {
            bool siteUsedByFacility = await _verifySiteUsedByFacilityDataAccessService.IsSiteUsedByAnyFacilityAsync(siteId, cancellationToken);
            if (siteUsedByFacility)
            {
                // site can not deleted because it is used by a facility
                return (false, SiteManagementMessageIds.DeleteSiteFailedSiteInUseByFacility);
            }

            bool siteUsedByUser = await _verifySiteUsedByUserDataAccessService.IsSiteUsedByAnyUserAsync(siteId, cancellationToken);
            if (siteUsedByUser)
            {
                // site can not deleted because it is used by a user
                return (false, SiteManagementMessageIds.DeleteSiteFailedSiteInUseByUser);
            }

            bool siteUsedByInstrument = await _verifySiteUsedByInstrumentDataAccessService.IsSiteUsedByAnyInstrumentAsync(siteId, cancellationToken);
            if (siteUsedByInstrument)
            {
                // site can not deleted because it is used by a instrument
                return (false, SiteManagementMessageIds.DeleteSiteFailedSiteInUseByInstrument);
            }

            return (true, null);
        }

        #endregion Methods
    }
}
