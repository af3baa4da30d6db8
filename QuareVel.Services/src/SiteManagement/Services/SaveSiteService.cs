/*
 * Adds new sites and changes existing ones, each inside its own data store transaction, with
 * synchronous and asynchronous forms of both operations. Every public method starts a transaction,
 * runs the shared prerequisite check, calls the add or change data access service and commits. The
 * check requires a non-empty code that the duplicate check, given the code and the site's Id, does
 * not report. A failed check or a DataStoreException rolls back and returns false with a message
 * id that the caller can turn into text. Any other exception rolls back, is logged and is
 * rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataStore.Contracts.Model;

namespace QuareVel.SiteManagement.Services
{
    internal class SaveSiteService : ISaveSiteService
    {
        #region Fields

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddSiteDataAccessService _addSiteDataAccessService;
        private readonly IChangeSiteDataAccessService _changeSiteDataAccessService;
        /// <summary>
        /// Receives both the code and the site's Id, which lets the same check serve add and
        /// update.
        /// </summary>
        private readonly IVerifyDuplicateSiteCodeDataAccessService _verifyDuplicateSiteCodeDataAccessService;

        #endregion Fields

        #region Construction

        public SaveSiteService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddSiteDataAccessService addSiteDataAccessService,
            IChangeSiteDataAccessService changeSiteDataAccessService,
            IVerifyDuplicateSiteCodeDataAccessService verifyDuplicateSiteCodeDataAccessService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addSiteDataAccessService = addSiteDataAccessService ?? throw new ArgumentNullException(nameof(addSiteDataAccessService));
            _changeSiteDataAccessService = changeSiteDataAccessService ?? throw new ArgumentNullException(nameof(changeSiteDataAccessService));
            _verifyDuplicateSiteCodeDataAccessService = verifyDuplicateSiteCodeDataAccessService ?? throw new ArgumentNullException(nameof(verifyDuplicateSiteCodeDataAccessService));

            // Set up the logger from the log factory
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Construction

        #region Methods

        /// <summary>
        /// Returns (true, null) on success; a failed check's tuple is returned unchanged, so
        /// messageType can be null when the site code is empty.
        /// </summary>
        public (bool success, Guid? messageType) AddSite(Site site)
        {
            if (site == null)
            {
                throw new ArgumentNullException(nameof(site));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            // The check and the insert run in the same transaction, so they are committed or
            // rolled back together.
            try
            {
                // Start transaction operation
                databaseStoreService.StartTransaction();

                // verify prerequisites in data base
                var verifyResult = VerifyStoreSitePrerequisitesInDataStore(site);
                if (!verifyResult.success)
                {
                    // Each early return rolls back first, which ends the transaction begun above
                    // before control leaves the method.
                    databaseStoreService.Rollback();
                    return verifyResult;
                }

                // add new site in data base
                _addSiteDataAccessService.AddSite(site);

                // Finish transaction operation
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                // Data store failures become a status tuple with GeneralDatabaseFailure instead of
                // an exception, and they are not logged.
                databaseStoreService.Rollback();
                return (false, SiteManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // Any other exception is rolled back, logged and rethrown with its original stack
                // trace.
                databaseStoreService.Rollback();
                _logger.Error(exception, "Failure while adding site.");
                throw;
            }
        }

        /// <summary>
        /// Same sequence as AddSite; the token goes to the check and the insert, while the
        /// transaction calls stay synchronous.
        /// </summary>
        public async Task<(bool success, Guid? messageType)> AddSiteAsync(Site site, CancellationToken cancellationToken)
        {
            if (site == null)
            {
                throw new ArgumentNullException(nameof(site));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Start transaction operation
                databaseStoreService.StartTransaction();

                // verify prerequisites in data base
                var verifyResult = await VerifyStoreSitePrerequisitesInDataStoreAsync(site, cancellationToken);
                if (!verifyResult.success)
                {
                    databaseStoreService.Rollback();
                    return verifyResult;
                }

                // add new site in data base
                await _addSiteDataAccessService.AddSiteAsync(site, cancellationToken);

                // Finish transaction operation
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, SiteManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();
                _logger.Error(exception, "Failure while adding site async.");
                throw;
            }
        }

        /// <summary>
        /// Same shape as AddSite, but it writes through the change service and adds a concurrency
        /// outcome.
        /// </summary>
        public (bool success, Guid? messageType) UpdateSite(Site site)
        {
            if (site == null)
            {
                throw new ArgumentNullException(nameof(site));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Start transaction operation
                databaseStoreService.StartTransaction();

                // verify prerequisites in data base
                var verifyResult = VerifyStoreSitePrerequisitesInDataStore(site);
                if (!verifyResult.success)
                {
                    databaseStoreService.Rollback();
                    return verifyResult;
                }

                // change existing site in data base
                _changeSiteDataAccessService.ChangeSite(site);

                // Finish transaction operation
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, SiteManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // A concurrency failure maps to ConcurrencyFailure, which the message service
                // turns into its own text. Catch clauses are tried in order, so this one runs only
                // for an exception that the DataStoreException clause above did not already catch.
                databaseStoreService.Rollback();
                return (false, SiteManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();
                _logger.Error(exception, "Failure while updating site.");
                throw;
            }
        }

        /// <summary>
        /// Mirrors UpdateSite, passing the token to the check and the change call.
        /// </summary>
        public async Task<(bool success, Guid? messageType)> UpdateSiteAsync(Site site, CancellationToken cancellationToken)
        {
            if (site == null)
            {
                throw new ArgumentNullException(nameof(site));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Start transaction operation
                databaseStoreService.StartTransaction();

                // verify prerequisites in data base
                var verifyResult = await VerifyStoreSitePrerequisitesInDataStoreAsync(site, cancellationToken);
                if (!verifyResult.success)
                {
                    databaseStoreService.Rollback();
                    return verifyResult;
                }

                // change existing site in data base
                await _changeSiteDataAccessService.ChangeSiteAsync(site, cancellationToken);

                // Finish transaction operation
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, SiteManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                databaseStoreService.Rollback();
                return (false, SiteManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();
                _logger.Error(exception, "Failure while updating site async.");
                throw;
            }
        }

        /// <summary>
        /// Shared by the add and update paths, it stops at the first rule that fails and returns
        /// that result.
        /// </summary>
        private (bool success, Guid? messageType) VerifyStoreSitePrerequisitesInDataStore(Site site)
        {
            if (site == null)
            {
                throw new ArgumentNullException(nameof(site));
            }

            // A null or empty code fails with no message id and no database query, giving the
            // caller (false, null).
            if (string.IsNullOrEmpty(site.Code))
            {
                return (false, null);
            }

            // The site's Id goes along with the code; a true result, for example for a code
            // already stored, yields (false, SiteSaveFailedSiteCodeDuplicated).
            bool isSiteCodeDuplicate = _verifyDuplicateSiteCodeDataAccessService.IsSiteCodeDuplicate(site.Code,site.Id);
            if (isSiteCodeDuplicate)
            {
                return (false, SiteManagementMessageIds.SiteSaveFailedSiteCodeDuplicated);
            }

            return (true, null);
        }

        /// <summary>
        /// Applies the same rules in the same order as the synchronous check, awaiting only the
        /// duplicate query.
        /// </summary>
        private async Task<(bool success, Guid? messageType)> VerifyStoreSitePrerequisitesInDataStoreAsync(Site site, CancellationToken cancellationToken)
        {
            if (site == null)
            {
                throw new ArgumentNullException(nameof(site));
            }

            if (string.IsNullOrEmpty(site.Code))
            {
                return (false, null);
            }

            bool isSiteCodeDuplicate = await _verifyDuplicateSiteCodeDataAccessService.IsSiteCodeDuplicateAsync(site.Code, site.Id, cancellationToken);
            if (isSiteCodeDuplicate)
            {
                return (false, SiteManagementMessageIds.SiteSaveFailedSiteCodeDuplicated);
            }

            return (true, null);
        }

        #endregion Methods
    }
}
