/*
 * Loads predefined tags through the data-access layer, either all of them or one by ID, in
 * synchronous and asynchronous forms. All four methods follow the same pattern: get a data-store
 * service, start a transaction, load, and wrap the result in a success DTO. A finally block then
 * commits or rolls back based on a local flag. A DataStoreException is turned into a failure DTO
 * with TagManagementMessageIds.GeneralDatabaseFailure and no log entry. Other exceptions are
 * logged with a method-specific message and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTags;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using QuareVel.TagManagement.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.TagManagement.Services.PredefinedTags
{
    internal class LoadPredefinedTagsService : ILoadPredefinedTagService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Data-access loader; this service adds transaction handling and DTO wrapping around it.
        /// </summary>
        private readonly ILoadPredefinedTagDataAccessService _loadPredefinedTagService;

        /// <summary>
        /// Validates each dependency; the log factory is used only once, to create the logger.
        /// </summary>
        public LoadPredefinedTagsService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadPredefinedTagDataAccessService loadPredefinedTagService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadPredefinedTagService = loadPredefinedTagService ?? throw new ArgumentNullException(nameof(loadPredefinedTagService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Returns a collection result; the single-tag overload below returns a single-entity
        /// result type.
        /// </summary>
        public DtoBusinessResultEntities<PredefinedTag> Load()
        {
            // Resolved per call and outside the try, so a failure here is not wrapped in a failure
            // DTO and no rollback runs.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            // Stays true unless a DataStoreException is caught, and the finally block reads it to
            // choose commit or rollback.
            var isSuccessfully = true;

            try
            {
                IEnumerable<PredefinedTag> returnValue;

                // Started inside the try so the finally block covers it.
                databaseStoreService.StartTransaction(null);

                // The loaded sequence is handed to the DTO as returned by the data-access layer,
                // with no copying or filtering here.
                returnValue = _loadPredefinedTagService.Load();

                // The return value is built first, then finally commits, then the caller receives
                // it.
                return new DtoBusinessResultEntities<PredefinedTag>(true, returnValue);
            }
            catch (DataStoreException ex)
            {
                isSuccessfully = false;
                // Failure results carry only the message ID and no entities. The rollback in
                // finally runs before this value reaches the caller.
                return new DtoBusinessResultEntities<PredefinedTag>(false, TagManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                // Logged here and rethrown with throw, which keeps the original stack trace.
                _logger.Error(ex, "Failure while loading predefined tags.");
                throw;
            }
            finally
            {
                // Picks commit or rollback from the flag after every path through the try and
                // catch blocks.
                if (isSuccessfully)
                {
                    databaseStoreService.Commit();
                }
                else
                {
                    databaseStoreService.Rollback();
                }
            }
        }

        /// <summary>
        /// Asynchronous twin of Load(). The transaction spans the awaited data-access call and is
        /// closed in finally once that await completes or faults.
        /// </summary>
        public async Task<DtoBusinessResultEntities<PredefinedTag>> LoadAsync(CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            var isSuccessfully = true;

            try
            {
                IEnumerable<PredefinedTag> returnValue;

                databaseStoreService.StartTransaction(null);

                // The cancellation token is passed straight to the data-access layer. Cancellation
                // surfaces from this await as a non-data-store exception and goes to the general
                // catch.
                returnValue = await _loadPredefinedTagService.LoadAsync(cancellationToken);

                return new DtoBusinessResultEntities<PredefinedTag>(true, returnValue);
            }
            catch (DataStoreException ex)
            {
                isSuccessfully = false;
                return new DtoBusinessResultEntities<PredefinedTag>(false, TagManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading predefined tags (async).");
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
        }

        /// <summary>
        /// Single-tag variant, keyed by ID.
        /// </summary>
        public DtoBusinessResultEntity<PredefinedTag> Load(Guid id)
        {
            // Guid.Empty is rejected before any data-store work, so an empty ID never opens a
            // transaction.
            if (id == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(id));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            var isSuccessfully = true;

            try
            {
                PredefinedTag returnValue;

                databaseStoreService.StartTransaction(null);

                // Whatever the data-access layer returns for this ID is wrapped as a successful
                // result without further checks.
                returnValue = _loadPredefinedTagService.Load(id);

                return new DtoBusinessResultEntity<PredefinedTag>(true, returnValue);
            }
            catch (DataStoreException ex)
            {
                isSuccessfully = false;
                return new DtoBusinessResultEntity<PredefinedTag>(false, TagManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                // The ID is included in the log message so the failing lookup can be traced.
                _logger.Error(ex, $"Failure while loading predefined tag by ID {id}.");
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
        }

        /// <summary>
        /// Asynchronous single-tag variant; it applies the same Guid.Empty check and transaction
        /// pattern as Load(Guid).
        /// </summary>
        public async Task<DtoBusinessResultEntity<PredefinedTag>> LoadAsync(Guid id, CancellationToken cancellationToken)
        {
            if (id == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(id));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            var isSuccessfully = true;

            try
            {
                PredefinedTag returnValue;

                databaseStoreService.StartTransaction(null);

                // Cancellation raised from this await is logged and rethrown by the general catch.
                returnValue = await _loadPredefinedTagService.LoadAsync(id, cancellationToken);

                return new DtoBusinessResultEntity<PredefinedTag>(true, returnValue);
            }
            catch (DataStoreException ex)
            {
                isSuccessfully = false;
                return new DtoBusinessResultEntity<PredefinedTag>(false, TagManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while loading predefined tag by ID {id} (async).");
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
        }
    }
}
