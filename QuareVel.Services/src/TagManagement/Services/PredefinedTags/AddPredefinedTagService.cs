/*
 * Adds a predefined tag inside a data-store transaction, with one synchronous and one asynchronous
 * entry point. Each call gets a data-store service, starts a transaction, hands the tag to the
 * data-access layer, then commits in finally on success or rolls back on failure. A
 * DataStoreException becomes a failure result carrying
 * TagManagementMessageIds.GeneralDatabaseFailure and is not logged. Any other exception is logged
 * and rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTags;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Services.PredefinedTags
{
    internal class AddPredefinedTagService : IAddPredefinedTagService
    {
        /// <summary>
        /// Created from the factory under Constants.LoggerName, so entries share the tag-management
        /// logger name.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddPredefinedTagDataAccessService _addPredefinedTagDataAccessService;

        /// <summary>
        /// logFactoryService is checked explicitly because it is used only to create the logger,
        /// not stored.
        /// </summary>
        public AddPredefinedTagService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IAddPredefinedTagDataAccessService addPredefinedTagDataAccessService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addPredefinedTagDataAccessService = addPredefinedTagDataAccessService ?? throw new ArgumentNullException(nameof(addPredefinedTagDataAccessService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }


        public DtoBusinessEntity Add(PredefinedTag predefinedTag)
        {
            if (predefinedTag == null) throw new ArgumentNullException(nameof(predefinedTag));

            // Fetched per call under DependencyRegistrationServices.DataStoreConfigurations. It
            // sits outside the try, so a failure here propagates with no commit or rollback.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            // Decides in the finally block whether to commit or roll back; it is true unless an
            // exception was caught.
            var isSuccessfully = true;

            try
            {                
                // The transaction starts inside the try, so any failure from here on reaches the
                // finally block.
                databaseStoreService.StartTransaction(null);

                _addPredefinedTagDataAccessService.Add(predefinedTag);               
            }
            catch (DataStoreException ex)
            {
                isSuccessfully = false;
                // The finally block still runs before this result is returned, so the rollback
                // happens first and the caller sees a completed failure.
                return new DtoBusinessEntity(false, TagManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                // Any other exception is logged and rethrown, and the flag is cleared, so the
                // finally block rolls back.
                isSuccessfully = false;
                _logger.Error(ex, "Failure while adding predefined tag.");
                throw;
            }
            finally
            {
                if (isSuccessfully)
                {
                    // If Commit throws, that exception leaves Add from the finally block, and the
                    // success result below is never returned.
                    databaseStoreService.Commit();
                }
                else
                {
                    databaseStoreService.Rollback();
                }
            }

            // Reached only after the finally block has committed.
            return new DtoBusinessEntity(true);
        }

        /// <summary>
        /// Mirrors Add, but awaits the data-access call. Commit or rollback runs after the awaited
        /// work finishes or faults.
        /// </summary>
        public async Task<DtoBusinessEntity> AddAsync(PredefinedTag predefinedTag, CancellationToken cancellationToken)
        {
            if (predefinedTag == null) throw new ArgumentNullException(nameof(predefinedTag));

            // Obtained before the try, like in Add, so failures here skip the transaction
            // handling.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            var isSuccessfully = true;

            try
            {                
                databaseStoreService.StartTransaction(null);

                // A cancellation surfaces here as a non-data-store exception, so it is logged and
                // rethrown, and the transaction is rolled back.
                await _addPredefinedTagDataAccessService.AddAsync(predefinedTag, cancellationToken);                
            }
            catch (DataStoreException ex)
            {
                isSuccessfully = false;
                // Returned after the finally block has rolled back, just as in the synchronous
                // path.
                return new DtoBusinessEntity(false, TagManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                isSuccessfully = false;
                _logger.Error(ex, "Failure while adding predefined tag (async)");
                throw;
            }
            finally
            {
                if (isSuccessfully)
                {
                    databaseStoreService.Commit();
                }
                else
                {
                    databaseStoreService.Rollback();
                }
            }

            // Only reached once the commit in finally has completed.
            return new DtoBusinessEntity(true);
        }
    }
}
