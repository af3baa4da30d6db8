/*
 * Builds one flat list of UI comment entries from three sources: predefined comment associations,
 * free-text comments and patient status records. Both Collect and CollectAsync gather every user
 * account id across the three inputs and load those users in one batch. They then convert each
 * source with the loaded users and append the results in a fixed order: free text, then
 * predefined, then patient status. Predefined comments are turned into text by fetching their
 * translations in a single batch per call, picked by culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.CommentManagement.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.TestViewer.Dto.CommentManagement;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.TestViewer.Services.CommentManagement
{
    /// <summary>
    /// The free-text and patient-status conversions called below are not defined in this class, so
    /// they come from the base class; this class adds the predefined-comment conversion and its own
    /// collection flow.
    /// </summary>
    internal class CommentsCollectionService : SimpleCommentsCollectionService
    {
        /// <summary>
        /// Used only to turn a loaded User into the display name shown on a predefined comment.
        /// </summary>
        private readonly IExtractUserInformationService _userInformationExtractionService;
        private readonly ILoadUserListService           _userListLoadService;
        /// <summary>
        /// Resolves predefined comment ids to entities carrying their per-culture translations.
        /// </summary>
        private readonly ILoadPredefinedCommentListService _loadPredefinedCommentsDataAccessService;

        public CommentsCollectionService(IExtractUserInformationService userInformationExtractionService,
                                         ILoadUserListService userListLoadService,
                                         ILoadPredefinedCommentListService loadPredefinedCommentsDataAccessService) : base(userInformationExtractionService, userListLoadService)
        {
            // These checks run after the base constructor has already received the same two
            // services, so a null argument reaches the base before this throw.
            _userInformationExtractionService          = userInformationExtractionService ?? throw new ArgumentNullException(nameof(userInformationExtractionService));
            _userListLoadService                       = userListLoadService              ?? throw new ArgumentNullException(nameof(userListLoadService));
            _loadPredefinedCommentsDataAccessService   = loadPredefinedCommentsDataAccessService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentsDataAccessService));
        }

        /// <summary>
        /// Null input sequences are treated as empty, so the method returns an empty list rather
        /// than throwing when no comments of a kind exist.
        /// </summary>
        public override IEnumerable<UiCommentData> Collect(string culture, IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations, IEnumerable<FreeTextComment> freeTextComments, IEnumerable<PatientStatusInformation> patientStatusInformation)
        {
            var comments                  = new List<UiCommentData>();
            // Each input is materialised once so the id gathering and the conversions below
            // enumerate the same snapshot.
            var predefinedCommentAssociationsList = predefinedCommentAssociations?.ToList() ??
                                                        new List<PredefinedCommentAssociation>();

            var freeTextCommentsList      = freeTextComments?.ToList() ??
                                                        new List<FreeTextComment>();

            var patientStatusInformationList = patientStatusInformation?.ToList() ??
                                                        new List<PatientStatusInformation>();

            // Only the first source drops null elements explicitly; null entries in the other two
            // yield null ids through the null-conditional access, which the HasValue filter then
            // removes before the cast to Guid. For example, ids A, null and A across the sources
            // end as the single-element list [A].
            var guidList                       = predefinedCommentAssociationsList.Where(c => c != null && c.UserAccountId.HasValue)
                                                                                  .Select(c => c.UserAccountId)
                                                                                  .Union(freeTextCommentsList.Select(ftc => ftc?.UserAccountId))
                                                                                  .Union(patientStatusInformationList.Select(psi => psi?.UserAccountId))
                                                                                  .Where(id => id.HasValue && !id.Equals(null))
                                                                                  .Cast<Guid>()
                                                                                  .Distinct()
                                                                                  .ToList();

            // A failed load leaves this null rather than empty, and the conversions accept that;
            // predefined entries then get a null UserName.
            List<User> loadedUsers             = null;
            var loadUsersResult                = _userListLoadService.LoadByIds(guidList);
            if (loadUsersResult.IsOperationSuccessful)
            {
                loadedUsers                    = loadUsersResult.Entities.ToList();
            }

            // All three conversions share the same user list, so each source is resolved against
            // one batch lookup rather than querying users per comment.
            var uiFreeTextComments             = CreateFromFreeTextComments(freeTextCommentsList, loadedUsers);
            var uiPredefinedComments           = CreateFromPredefinedCommentAssociations(predefinedCommentAssociationsList, culture, loadedUsers);
            var uiPatientStatusComments        = CreateFromPatientStatus(patientStatusInformationList, loadedUsers);
            // The append order fixes the output order; callers receive the groups in sequence, not
            // merged by date.
            if (uiFreeTextComments.Any())
            {
                comments.AddRange(uiFreeTextComments);
            }

            if (uiPredefinedComments.Any())
            {
                comments.AddRange(uiPredefinedComments);
            }

            if (uiPatientStatusComments.Any())
            {
                comments.AddRange(uiPatientStatusComments);
            }

            return comments;
        }

        /// <summary>
        /// Same flow as Collect, except the predefined translations are loaded asynchronously and
        /// the other two conversions run on the thread pool. The user load stays synchronous.
        /// </summary>
        public override async Task<IEnumerable<UiCommentData>> CollectAsync(string culture, IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations, IEnumerable<FreeTextComment> freeTextComments, IEnumerable<PatientStatusInformation> patientStatusInformation)
        {
            var commentList                    = new List<UiCommentData>();
            var predefinedCommentAssociationsList = predefinedCommentAssociations?.ToList() ??
                                                        new List<PredefinedCommentAssociation>();

            var freeTextCommentsList           = freeTextComments?.ToList() ??
                                                        new List<FreeTextComment>();

            var patientStatusInformationList   = patientStatusInformation?.ToList() ??
                                                        new List<PatientStatusInformation>();

            var guidList                       = predefinedCommentAssociationsList.Where(c => c != null && c.UserAccountId.HasValue)
                                                                                  .Select(c => c.UserAccountId)
                                                                                  .Union(freeTextCommentsList.Select(ftc => ftc?.UserAccountId))
                                                                                  .Union(patientStatusInformationList.Select(psi => psi?.UserAccountId))
                                                                                  .Where(id => id.HasValue && !id.Equals(null))
                                                                                  .Cast<Guid>()
                                                                                  .Distinct()
                                                                                  .ToList();

            List<User> loadedUsers                   = null;
            // This call blocks the calling thread even inside the async method, since only a
            // synchronous loader is used here.
            var loadUsersResult                      = _userListLoadService.LoadByIds(guidList);
            if (loadUsersResult.IsOperationSuccessful)
            {
                loadedUsers                          = loadUsersResult.Entities.ToList();
            }

            // Task.Run only moves the synchronous conversion off the caller's thread. The three
            // awaits run one after another, not in parallel.
            var uiFreeTextComments                   = await Task.Run(() => CreateFromFreeTextComments(freeTextCommentsList, loadedUsers));
            // The predefined conversion awaits its own data access instead of being wrapped in
            // Task.Run.
            var uiPredefinedComments                 = await CreateFromPredefinedCommentAssociationsAsync(predefinedCommentAssociationsList, culture, loadedUsers);
            var uiPatientStatusComments              = await Task.Run(() => CreateFromPatientStatus(patientStatusInformationList, loadedUsers));
            // These checks also tolerate a null result from the conversions, unlike the unguarded
            // Any calls in Collect.
            if (uiFreeTextComments?.Any() == true)
            {
                commentList.AddRange(uiFreeTextComments);
            }

            if (uiPredefinedComments?.Any() == true)
            {
                commentList.AddRange(uiPredefinedComments);
            }

            if (uiPatientStatusComments != null && uiPatientStatusComments.Any())
            {
                commentList.AddRange(uiPatientStatusComments);
            }

            return commentList;
        }
        
        /// <summary>
        /// Maps each non-null association to a predefined UI entry. It does one batch translation
        /// lookup per call, then a per-association linear search over the loaded users and
        /// comments.
        /// </summary>
        private List<UiCommentData> CreateFromPredefinedCommentAssociations(IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations, string culture, IEnumerable<User> users)
        {
            // An array input is reused as is; any other sequence is copied once, so it is not
            // enumerated repeatedly below.
            var commentAssociations = predefinedCommentAssociations as PredefinedCommentAssociation[] ??
                                      predefinedCommentAssociations?.ToArray();
            // Returning early on empty input also skips the data-access call entirely.
            if (commentAssociations == null || !commentAssociations.Any())
            {
                return new List<UiCommentData>();
            }

            // Duplicate comment ids are collapsed before loading. For example, associations with
            // ids 5, 5 and 7 request only {5, 7}, yet all three associations still produce
            // entries. The query is lazy and is enumerated by the load service.
            var translationIds                 = commentAssociations
                                                     .Where(c => c != null)
                                                     .Select(c => c.PredefinedCommentId)
                                                     .Distinct();

            // The result's Entities are used without checking whether the operation succeeded.
            var result                         = _loadPredefinedCommentsDataAccessService.LoadByIds(translationIds);
            var predefinedCommentsTranslationsNames = result.Entities;

            // Null associations are skipped here as well, so the output can be shorter than the
            // input.
            var list                           = commentAssociations
                                                    .Where(c => c != null)
                                                    .Select(c =>
                                                     {
                                                         // When loadedUsers is null or holds no match, user
                                                         // stays null and UserName is set to null rather than
                                                         // throwing.
                                                         var user = users?.FirstOrDefault(u => u?.Id == c.UserAccountId);
                                                         // Comment is the translation for the requested
                                                         // culture, falling back to the "en" key when culture
                                                         // is null, and becomes an empty string when no
                                                         // loaded entity matches the id. Date is formatted
                                                         // with the operating system's installed UI culture,
                                                         // not the culture argument. DateTime keeps the raw
                                                         // value for sorting or re-formatting.
                                                         return new UiCommentData
                                                         {
                                                             Id = c.AssociationId,
                                                             Type = UiCommentDataType.Predefined,
                                                             Comment = predefinedCommentsTranslationsNames.Where(pn => pn.PredefinedComment != null)
                                                                                                          ?.FirstOrDefault(pn => pn.PredefinedComment.Id == c.PredefinedCommentId)
                                                                                                          ?.Translations?[culture ?? "en"] ?? string.Empty,
                                                             Date = c.CreationDate.ToString(CultureInfo.InstalledUICulture),
                                                             DateTime = c.CreationDate,
                                                             UserId = c.UserAccountId,
                                                             UserName = user != null ? _userInformationExtractionService.GetName(user) : null
                                                         };
                                                     })
                                                    .ToList();

            return list;
        }
        
        
        /// <summary>
        /// Async twin of CreateFromPredefinedCommentAssociations with identical mapping rules. Only
        /// the translation load differs.
        /// </summary>
        private async Task<List<UiCommentData>> CreateFromPredefinedCommentAssociationsAsync(IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations, string culture, IEnumerable<User> users)
        {
            var commentAssociations            = predefinedCommentAssociations as PredefinedCommentAssociation[] ??
                                                 predefinedCommentAssociations?.ToArray();

            if (commentAssociations == null || !commentAssociations.Any())
            {
                return new List<UiCommentData>();
            }

            var translationIds                 = commentAssociations
                                                     .Where(c => c != null)
                                                     .Select(c => c.PredefinedCommentId)
                                                     .Distinct();

            // Passing CancellationToken.None means this load cannot be cancelled by the caller of
            // CollectAsync.
            var result                         = await _loadPredefinedCommentsDataAccessService.LoadByIdsAsync(translationIds, CancellationToken.None);
            var predefinedCommentsTranslationsNames = result.Entities;

            // Keep this projection in step with the synchronous version, since both produce
            // entries that callers combine into the same kind of list.
            var list                           = commentAssociations
                                                    .Where(c => c != null)
                                                    .Select(c =>
                                                     {
                                                         var user = users?.FirstOrDefault(u => u?.Id == c.UserAccountId);
                                                         return new UiCommentData
                                                         {
                                                             Id = c.AssociationId,
                                                             Type = UiCommentDataType.Predefined,
                                                             Comment = predefinedCommentsTranslationsNames.Where(pn => pn.PredefinedComment != null)
                                                                                                          ?.FirstOrDefault(pn => pn.PredefinedComment.Id == c.PredefinedCommentId)
                                                                                                          ?.Translations?[culture ?? "en"] ?? string.Empty,
                                                             Date = c.CreationDate.ToString(CultureInfo.InstalledUICulture),
                                                             DateTime = c.CreationDate,
                                                             UserId = c.UserAccountId,
                                                             UserName = user != null ? _userInformationExtractionService.GetName(user) : null
                                                         };
                                                     })
                                                    .ToList();

            return list;
        }
    }
}
