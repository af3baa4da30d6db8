/*
 * Merges free-text comments and patient status entries into one list of UI comment records. Each
 * author's display name is resolved through the injected user information service. Free-text items
 * come first and status items follow, each group in input order. No sorting by date takes place.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using QuareVel.CommentManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.PatientManagement.Model;
using QuareVel.UserInterface.Model.Data.CommentManagement;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.CommentManagement.Services
{
    public class SimpleCommentsCollectionService : ICollectCommentsService
    {
        private readonly IExtractUserInformationService _userInformationExtractionService;

        /// <summary>
        /// The user information service is required because every entry that has a User needs it to
        /// resolve a display name.
        /// </summary>
        public SimpleCommentsCollectionService([NotNull] IExtractUserInformationService userInformationExtractionService)
        {
            if (userInformationExtractionService == null)
                throw new ArgumentNullException("userInformationExtractionService");
            _userInformationExtractionService = userInformationExtractionService;
        }

        /// <summary>
        /// The two conversions run one after the other on thread-pool threads, and each is awaited
        /// before the next starts. A null or empty input sequence contributes nothing instead of
        /// throwing.
        /// </summary>
        public virtual async Task<IEnumerable<UiCommentData>> CollectAsync(string culture, IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations, IEnumerable<FreeTextComment> freeTextComments, IEnumerable<PatientStatusInformation> patientStatusInformation)
        {
            var commentList = new List<UiCommentData>();

            var uiFreeTextComments = await Task.Run(() => CreateFromFreeTextComments(freeTextComments));
            var uiPatientStatusComments = await Task.Run(() => CreateFromPatientStatus(patientStatusInformation));

            // Both helpers return a list even for null input, so these checks only skip results
            // that are empty.
            if (uiFreeTextComments?.Any() == true)
            {
                commentList.AddRange(uiFreeTextComments);
            }
            if ((uiPatientStatusComments != null) && uiPatientStatusComments.Any())
            {
                commentList.AddRange(uiPatientStatusComments);
            }
            return commentList;
        }
        
        [NotNull]
        protected List<UiCommentData> CreateFromFreeTextComments([CanBeNull] IEnumerable<FreeTextComment> freeTextComments)
        {
            // An array argument is reused, and any other sequence is materialized once so it is
            // enumerated only a single time. Null stays null and leads to the empty list below.
            var freeTextCommentArray = freeTextComments as FreeTextComment[] ?? freeTextComments?.ToArray();

            if (freeTextCommentArray?.Any() != true)
            {
                return new List<UiCommentData>();
            }

            // UserId is copied regardless, but UserName is resolved only when the comment carries
            // a User, so an entry can have an id but no name.
            return freeTextCommentArray?.Select(c => new UiCommentData
            {
                Id = c.Id,
                Type = UiCommentDataType.FreeText,
                Comment = c.Text,
                Date = c.CreationDate,
                UserId = c.UserAccountId,
                UserName = c.User != null ? _userInformationExtractionService.GetName(c.User) : null
            }).ToList();
        }

        [NotNull]
        protected List<UiCommentData> CreateFromPatientStatus([CanBeNull] IEnumerable<PatientStatusInformation> patientStatusInformation)
        {
            // Follows the same materialization and null handling as the free-text helper.
            var patientStatusInformationArray = patientStatusInformation as PatientStatusInformation[] ?? patientStatusInformation?.ToArray();

            if (patientStatusInformationArray?.Any() != true)
            {
                return new List<UiCommentData>();
            }

            // Status entries map StatusCreationDate to Date and use the same rule as free text for
            // resolving the author's name.
            return patientStatusInformationArray?.Select(c => new UiCommentData
            {
                Id = c.Id,
                Type = UiCommentDataType.PatientStatus,
                Comment = c.Comment,
                Date = c.StatusCreationDate,
                UserId = c.UserAccountId,
                UserName = c.User != null ? _userInformationExtractionService.GetName(c.User) : null
            }).ToList();
        }
    }
}
