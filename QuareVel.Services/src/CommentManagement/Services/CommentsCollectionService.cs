/*
 * Builds one flat list of UI comment rows from three sources: free-text comments, predefined
 * comment associations and patient status information. The free-text and patient-status rows come
 * from base-class helpers run on the thread pool. Predefined rows are resolved here: their
 * translation names are loaded in one batch by comment id, then each name is translated for the
 * requested culture. Rows are concatenated in a fixed order: free text, then predefined, then
 * patient status.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.DataLayer.Contracts.Services.CommentManagement;
using QuareVel.Infrastructure.Annotations;
using QuareVel.PatientManagement.Model;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.UserInterface.Model.Data.CommentManagement;
using QuareVel.UserManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuareVel.CommentManagement.Services
{
    public class CommentsCollectionService : SimpleCommentsCollectionService
    {
        /// <summary>
        /// Kept here as well as passed to the base constructor, because the predefined-comment rows
        /// below need it to format user names.
        /// </summary>
        private readonly IExtractUserInformationService                  _userInformationExtractionService;
        private readonly ILoadPredefinedCommentDataAccessService         _loadPredefinedCommentsDataAccessService;
        private readonly IResourceTranslationLoadingService              _resourceTranslationLoadingService;

        public CommentsCollectionService([NotNull] IExtractUserInformationService userInformationExtractionService,
                                         [NotNull] ILoadPredefinedCommentDataAccessService loadPredefinedCommentsDataAccessService,
                                         [NotNull] IResourceTranslationLoadingService resourceTranslationLoadingService)
        : base(userInformationExtractionService)
        {
            // All three dependencies are required; the first one is checked only after the base
            // constructor has already received it.
            if(userInformationExtractionService == null)
            {
                throw new ArgumentNullException(nameof(userInformationExtractionService));
            }
            if(loadPredefinedCommentsDataAccessService == null)
            {
                throw new ArgumentNullException(nameof(loadPredefinedCommentsDataAccessService));
            }
            if(resourceTranslationLoadingService == null)
            {
                throw new ArgumentNullException(nameof(resourceTranslationLoadingService));
            }

            this._userInformationExtractionService = userInformationExtractionService;
            this._loadPredefinedCommentsDataAccessService = loadPredefinedCommentsDataAccessService;
            this._resourceTranslationLoadingService = resourceTranslationLoadingService;
        }

        public override async Task<IEnumerable<UiCommentData>> CollectAsync(string culture, IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations, IEnumerable<FreeTextComment> freeTextComments, IEnumerable<PatientStatusInformation> patientStatusInformation)
        {
            // Materialises the associations once so the private helper, which reuses an array as
            // it is, does not enumerate the source again; a null input stays null.
            var commentAssociations = predefinedCommentAssociations as PredefinedCommentAssociation[] ?? predefinedCommentAssociations?.ToArray();
            var commentList         = new List<UiCommentData>();

            // Create items
            var uiFreeTextComments       = await Task.Run(() => this.CreateFromFreeTextComments(freeTextComments));
            // Each source is awaited before the next one starts, so the three builds run one after
            // another, not concurrently.
            var uiPredefinedComments     = await this.CreateFromPredefinedCommentAssociationsAsync(commentAssociations, culture);
            var uiPatientStatusInformation = await Task.Run(() => this.CreateFromPatientStatus(patientStatusInformation));

            // Add items
            if(uiFreeTextComments?.Any() == true)      commentList.AddRange(uiFreeTextComments);
            // A null or empty result from any builder is skipped, so the returned list may be
            // empty but is never null.
            if(uiPredefinedComments?.Any() == true)    commentList.AddRange(uiPredefinedComments);
            if(uiPatientStatusInformation?.Any() == true) commentList.AddRange(uiPatientStatusInformation);

            return commentList;
        }

        [NotNull]
        private async Task<List<UiCommentData>> CreateFromPredefinedCommentAssociationsAsync([CanBeNull] IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations, string culture)
        {
            var commentAssociations = predefinedCommentAssociations as PredefinedCommentAssociation[] ?? predefinedCommentAssociations?.ToArray();

            // Null or empty input yields an empty list without a data-access call, which keeps the
            // NotNull contract on this method.
            if((commentAssociations == null) || !commentAssociations.Any())
            {
                return new List<UiCommentData>();
            }

            // Ids are passed lazily and may repeat when several associations point at the same
            // predefined comment.
            var predefinedCommentIds          = commentAssociations.Select(c => c.PredefinedCommentId);
            var predefinedCommentsTranslationsNames = await this._loadPredefinedCommentsDataAccessService.LoadTranslationNamesAsync(predefinedCommentIds);

            // Each association becomes one row with its association id, creation date and user id,
            // and the text comes from the CommentList resource under the name whose Item1 matches
            // the association's comment id. Example: comment id C with loaded pairs (C, nameC)
            // gives Load("CommentList", nameC, culture); if no pair matches, an empty key is
            // passed instead. The first matching pair wins, and UserName stays null when the
            // association has no user.
            return commentAssociations.Select(c => new UiCommentData
                                       {
                                           Id               = c.AssociationId,
                                           Type             = UiCommentDataType.Predefined,
                                           Comment          = this._resourceTranslationLoadingService.Load("CommentList", predefinedCommentsTranslationsNames.FirstOrDefault(pn => pn.Item1 == c.PredefinedCommentId)?.Item2 ?? string.Empty, culture),
                                           Date             = c.CreationDate,
                                           UserId           = c.UserAccountId,
                                           UserName         = c.User != null ? this._userInformationExtractionService.GetName(c.User) : null
                                       }).ToList();
        }
    }
}
