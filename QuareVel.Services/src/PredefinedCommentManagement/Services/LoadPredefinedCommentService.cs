/*
 * Loads predefined comments through a data-access service and pairs each one with its
 * translations, which come from a resource set keyed by the comment's language id, all inside one
 * data store unit of work. Every public method gets a data store service from the factory, starts
 * it, loads the comments, builds one DTO per comment, fills its translation dictionary and then
 * commits. Any exception rolls the unit back and is logged. The list loaders rethrow every
 * failure. The by-id loaders turn a DataStoreException into a failed business result carrying a
 * message id, which the message-id information service maps to text, and rethrow anything else.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;
using QuareVel.Dto;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static QuareVel.Constants;
using static QuareVel.DependencyRegistrationServices;

namespace QuareVel.PredefinedCommentManagement.Services
{
    /// <summary>
    /// Provides methods to load predefined comments.
    /// </summary>
    internal class LoadPredefinedCommentService : ILoadPredefinedCommentListService
    {
        /// <summary>
        /// Created in the constructor from the log factory under the LoggerName constant; the
        /// factory itself is not kept.
        /// </summary>
        private readonly Logger.Contracts.Services.ILogger _logger;
        /// <summary>
        /// Supplies a data store service per call, and each load method starts, commits or rolls
        /// back its own instance.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Returns the resource entries for a language id; their Culture and ResourceText become
        /// each DTO's translation dictionary.
        /// </summary>
        private readonly ILoadResourceSetListService _loadResourceSetListService;

        /// <summary>
        /// Reads the predefined comment entities, filtered either by activity or by a set of ids.
        /// </summary>
        private readonly ILoadPredefinedCommentListDataAccessService _loadPredefinedCommentDataAccessService;


        /// <summary>
        /// All four dependencies are required, and a null one throws ArgumentNullException.
        /// </summary>
        public LoadPredefinedCommentService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadResourceSetListService loadResourceSetListService,
            ILoadPredefinedCommentListDataAccessService loadPredefinedCommentDataAccessService)
        {
            // Checked first because Create is called on it below; the other arguments are checked
            // as they are assigned.
            ArgumentNullException.ThrowIfNull(logFactoryService);

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadResourceSetListService = loadResourceSetListService ?? throw new ArgumentNullException(nameof(loadResourceSetListService));
            _loadPredefinedCommentDataAccessService = loadPredefinedCommentDataAccessService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentDataAccessService));

            _logger = logFactoryService.Create(LoggerName);
        }


        /// <summary>
        /// Load all predefined comments registered.
        /// </summary>
        /// <param name="loadActiveCommentsOnly">A value indicating if only active predefined comments will be loaded.</param>
        /// <returns>A list with all predefined comments.</returns>
        /// <exception cref="ArgumentNullException">Will be thrown if an argument is null.</exception>
        /// <exception cref="Exception">Will be thrown if an unexpected failure occurs.</exception>
        public IEnumerable<DtoPredefinedCommentTranslations> Load(bool loadActiveCommentsOnly)
        {
            // Obtained before the try block, so a failure here is neither rolled back nor logged
            // by this method.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DataStoreConfigurations);

            try
            {
                // Start opens the unit of work that Commit or Rollback below closes, and the loads
                // that follow run inside it.
                dataStoreService.Start();


                // A null comment is kept here: its DTO gets a null PredefinedComment and no
                // translations, because the null-conditional check below skips it.
                IEnumerable<PredefinedComment> predefinedComments = _loadPredefinedCommentDataAccessService.LoadPredefinedComments(loadActiveCommentsOnly);

                // Materialized with ToList so the loop below fills Translations on the same DTO
                // instances that are returned.
                List<DtoPredefinedCommentTranslations> predefinedCommentTranslations = predefinedComments
                    .Select(pc => new DtoPredefinedCommentTranslations() { PredefinedComment = pc })
                    .ToList();

                foreach (var predefinedcommentTranslation in predefinedCommentTranslations)
                {
                    // Comments with a null or empty language id keep their Translations property
                    // untouched. The DTO itself is never null, since it was just created.
                    if (!string.IsNullOrEmpty(predefinedcommentTranslation?.PredefinedComment?.CommentLanguageId))
                    {
                        // Makes one resource lookup per comment, in list order. For example,
                        // entries (en, "Yes") and (de, "Ja") give the dictionary {en: Yes, de:
                        // Ja}. Two entries with the same Culture, or a null Culture, make
                        // ToDictionary throw, which goes to the rollback in the catch.
                        predefinedcommentTranslation.Translations = _loadResourceSetListService
                            .Load(predefinedcommentTranslation.PredefinedComment.CommentLanguageId)
                            .ToDictionary(rt => rt.Culture, rt => rt.ResourceText);
                    }
                }

                // Commit runs only after every translation is built, so a failure in any lookup
                // leaves the unit of work to be rolled back instead.
                dataStoreService.Commit();

                return predefinedCommentTranslations;
            }
            catch (Exception exception)
            {
                // Rollback closes the unit of work started above before logging. The bare throw
                // then rethrows the exception unchanged and keeps its stack trace.
                dataStoreService.Rollback();

                _logger.Error(exception, "Failure while loading complete predefined comment list.");

                throw;
            }
        }

        /// <summary>
        /// Attempts to load all predefined comments registered in an asynchronous operation.
        /// </summary>
        /// <param name="loadActiveCommentsOnly">A value indicating if only active predefined comments will be loaded.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>A list with all predefined comments.</returns>
        /// <exception cref="ArgumentNullException">Will be thrown if an argument is null.</exception>
        /// <exception cref="Exception">Will be thrown if an unexpected failure occurs.</exception>
        public async Task<IEnumerable<DtoPredefinedCommentTranslations>> LoadAsync(bool loadActiveCommentsOnly, CancellationToken cancellationToken)
        {
            // Same unit-of-work pattern as Load, with the data store service again obtained
            // outside the try.
            IProvideDataStoreService databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();

                // The token is passed to both the data-access calls and the resource calls. A
                // cancellation surfaces as an exception and takes the rollback path.
                IEnumerable<PredefinedComment> predefinedComments =
                    await _loadPredefinedCommentDataAccessService.LoadPredefinedCommentsAsync(loadActiveCommentsOnly, cancellationToken);

                // Unlike Load, null comments are dropped here. A missing IsActive is set to false
                // on the loaded entity itself, so callers see a definite activity value.
                List<DtoPredefinedCommentTranslations> predefinedCommentTranslations = predefinedComments
                    .Where(pc => pc != null)
                    .Select(pc =>
                    {
                        if (!pc.IsActive.HasValue)
                        {
                            pc.IsActive = false;
                        }

                        var dtoPredefinedCommentTranslations = new DtoPredefinedCommentTranslations()
                        {
                            PredefinedComment = pc
                        };

                        return dtoPredefinedCommentTranslations;
                    })
                    .ToList();

                // Resource loads are awaited one after another, one call per comment that has a
                // language id.
                foreach (var predefinedcommentTranslation in predefinedCommentTranslations)
                {
                    if (!string.IsNullOrEmpty(predefinedcommentTranslation?.PredefinedComment?.CommentLanguageId))
                    {
                        // Null resource entries are filtered out before the dictionary is built.
                        // Duplicate or null Culture keys still make ToDictionary throw.
                        predefinedcommentTranslation.Translations =
                        (await _loadResourceSetListService
                            .LoadAsync(predefinedcommentTranslation.PredefinedComment.CommentLanguageId, cancellationToken))
                            .Where(rt => rt != null)
                            .ToDictionary(rt => rt.Culture, rt => rt.ResourceText);
                    }
                }

                databaseStoreService.Commit();

                return predefinedCommentTranslations;
            }
            catch (Exception exception)
            {
                // Also reached on cancellation, since this catch takes every exception type.
                databaseStoreService.Rollback();

                _logger.Error(exception, "Failure while loading complete predefined comment list (async).");

                throw;
            }
        }

        /// <summary>
        /// Attempts to load predefined comments registered with given ids.
        /// </summary>
        /// <param name="predefinedCommentIds">A list of ids of predefined comments to load.</param>
        /// <returns>A business result containing predefined comments with given ids.</returns>
        /// <exception cref="ArgumentNullException">Will be thrown if an argument is null.</exception>
        /// <exception cref="Exception">Will be thrown if an unexpected failure occurs.</exception>
        public DtoBusinessResultEntities<DtoPredefinedCommentTranslations> LoadByIds(IEnumerable<Guid> predefinedCommentIds)
        {
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DataStoreConfigurations);

            try
            {
                dataStoreService.Start();


                // Null comments are not filtered here, unlike LoadAsync, and the null-conditional
                // check below leaves such an entry without translations.
                IEnumerable<PredefinedComment> predefinedComments = _loadPredefinedCommentDataAccessService.LoadPredefinedComments(predefinedCommentIds);

                List<DtoPredefinedCommentTranslations> predefinedCommentTranslations = predefinedComments
                    .Select(pc => new DtoPredefinedCommentTranslations() { PredefinedComment = pc })
                    .ToList();

                foreach (var predefinedcommentTranslation in predefinedCommentTranslations)
                {
                    if (!string.IsNullOrEmpty(predefinedcommentTranslation?.PredefinedComment?.CommentLanguageId))
                    {
                        predefinedcommentTranslation.Translations = _loadResourceSetListService
                            .Load(predefinedcommentTranslation.PredefinedComment.CommentLanguageId)
                            .ToDictionary(rt => rt.Culture, rt => rt.ResourceText);
                    }
                }

                dataStoreService.Commit();

                // A true first argument pairs with the filled list, while the data store failure
                // path below passes false with a message id instead.
                return new DtoBusinessResultEntities<DtoPredefinedCommentTranslations>(true, predefinedCommentTranslations);
            }
            catch (DataStore.Contracts.Model.DataStoreException dataStoreException)
            {
                // DataStoreException is caught before the general handler, so data store failures
                // become a failed result instead of an exception. The unit of work is still rolled
                // back first.
                dataStoreService.Rollback();

                _logger.Error(dataStoreException, "Data store failure while loading predefined comments.");

                // The message id lets callers resolve display text through this context's
                // message-id information service.
                return new DtoBusinessResultEntities<DtoPredefinedCommentTranslations>(false, PredefinedCommentManagementMessageIds.PredefinedCommentLoadByIdsDataStoreFailure);
            }
            catch (Exception exception)
            {
                // Every other failure is rolled back, logged and rethrown.
                dataStoreService.Rollback();

                _logger.Error(exception, "Failure while loading predefined comments.");

                throw;
            }
        }

        /// <summary>
        /// Attempts to load predefined comments registered with given ids in an asynchronous operation.
        /// </summary>
        /// <param name="predefinedCommentIds">A list of ids of predefined comments to load.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>A business result containing predefined comments with given ids.</returns>
        /// <exception cref="ArgumentNullException">Will be thrown if an argument is null.</exception>
        /// <exception cref="Exception">Will be thrown if an unexpected failure occurs.</exception>
        public async Task<DtoBusinessResultEntities<DtoPredefinedCommentTranslations>> LoadByIdsAsync(IEnumerable<Guid> predefinedCommentIds, CancellationToken cancellationToken)
        {
            IProvideDataStoreService databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();

                IEnumerable<PredefinedComment> predefinedComments =
                    await _loadPredefinedCommentDataAccessService.LoadPredefinedCommentsAsync(predefinedCommentIds, cancellationToken);

                // This variant neither drops null comments nor defaults IsActive, unlike
                // LoadAsync; only null resource entries are filtered below.
                List<DtoPredefinedCommentTranslations> predefinedCommentTranslations = predefinedComments
                    .Select(pc => new DtoPredefinedCommentTranslations() { PredefinedComment = pc })
                    .ToList();

                foreach (var predefinedcommentTranslation in predefinedCommentTranslations)
                {
                    if (!string.IsNullOrEmpty(predefinedcommentTranslation?.PredefinedComment?.CommentLanguageId))
                    {
                        predefinedcommentTranslation.Translations =
                        (await _loadResourceSetListService
                            .LoadAsync(predefinedcommentTranslation.PredefinedComment.CommentLanguageId, cancellationToken))
                            .Where(rt => rt != null)
                            .ToDictionary(rt => rt.Culture, rt => rt.ResourceText);
                    }
                }

                databaseStoreService.Commit();

                return new DtoBusinessResultEntities<DtoPredefinedCommentTranslations>(true, predefinedCommentTranslations);
            }
            catch (DataStore.Contracts.Model.DataStoreException dataStoreException)
            {
                // Mirrors LoadByIds: data store failures, including those raised by the awaited
                // calls, become a failed result, and other exceptions fall to the general catch.
                databaseStoreService.Rollback();

                _logger.Error(dataStoreException, "Data store failure while loading predefined comments (async).");

                return new DtoBusinessResultEntities<DtoPredefinedCommentTranslations>(false, PredefinedCommentManagementMessageIds.PredefinedCommentLoadByIdsDataStoreFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();

                _logger.Error(exception, "Failure while loading predefined comments (async).");

                throw;
            }
        }
    }
}
