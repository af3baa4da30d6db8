/*
 * Turns free-text comments and patient status entries into one list of UI comment rows, each
 * tagged with its source type and its author's name. Collect and CollectAsync first gather the
 * distinct user ids referenced by both sources. They load those users in one batch and pass the
 * result to the two protected builders. The builders match each entry to a loaded user by id and
 * ask the user information service for the display name. Free-text rows always come before patient
 * status rows in the returned list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.CommentManagement.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.TestViewer.Contracts.Services.CommentManagement;
using QuareVel.TestViewer.Dto.CommentManagement;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.TestViewer.Services.CommentManagement
{
    /// <summary>
    /// Holds no state besides the two injected services, so one instance can serve repeated calls.
    /// </summary>
    internal class SimpleCommentsCollectionService : ICollectCommentsService
    {
        private readonly IExtractUserInformationService _userInformationExtractionService;
        private readonly ILoadUserListService           _userListLoadService;

        public SimpleCommentsCollectionService
        (
            IExtractUserInformationService userInformationExtractionService,
            ILoadUserListService           userListLoadService
        )
        {
            // Both dependencies are required, so a null one fails construction at once rather than
            // on the first collect call.
            _userInformationExtractionService = userInformationExtractionService ?? throw new ArgumentNullException(nameof(userInformationExtractionService));
            _userListLoadService              = userListLoadService              ?? throw new ArgumentNullException(nameof(userListLoadService));
        }

        public virtual IEnumerable<UiCommentData> Collect
        (
            string                                     culture,
            IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations,
            IEnumerable<FreeTextComment>               freeTextComments,
            IEnumerable<PatientStatusInformation>      patientStatusInformation
        )
        {
            var commentList = new List<UiCommentData>();

            // Ensure non-null lists
            var freeTextCommentsList = (freeTextComments   ?? Enumerable.Empty<FreeTextComment>()).ToList();
            // Materialising with ToList lets the same lists be read for the id query and again by
            // the builders without re-enumerating the callers' sequences.
            var pStatusInfoList      = (patientStatusInformation ?? Enumerable.Empty<PatientStatusInformation>()).ToList();

            // Null entries and entries without a user id drop out in the Where, and Cast unboxes
            // the remaining Guid? values to Guid. For example, free-text ids A, null, A and status
            // id B give the list A, B.
            var userIds = freeTextCommentsList
                .Select(ftc => ftc?.UserAccountId)
                .Union(pStatusInfoList.Select(psi => psi?.UserAccountId))
                .Where(id => id.HasValue)!
                .Cast<Guid>()
                .Distinct()
                .ToList();

            // Stays null when loading fails, in which case every row is built with a null user
            // name instead of the call failing.
            List<User> loadedUsers = null;

            var usersResult = _userListLoadService.LoadByIds(userIds);

            if (usersResult.IsOperationSuccessful)
            {
                loadedUsers = usersResult.Entities.ToList();
            }

            var freeTextCommentsUiData = CreateFromFreeTextComments(freeTextCommentsList, loadedUsers);
            var patientStatusUiData    = CreateFromPatientStatus(pStatusInfoList, loadedUsers);

            // Free-text rows are added first, so they precede patient status rows whatever their
            // dates.
            if (freeTextCommentsUiData.Any())
                commentList.AddRange(freeTextCommentsUiData);

            if (patientStatusUiData.Any())
                commentList.AddRange(patientStatusUiData);

            return commentList;
        }

        /// <summary>
        /// Follows the same flow as Collect, but the user load is awaited and cannot be cancelled
        /// because CancellationToken.None is passed.
        /// </summary>
        public virtual async Task<IEnumerable<UiCommentData>> CollectAsync
        (
            string                                     culture,
            IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations,
            IEnumerable<FreeTextComment>               freeTextComments,
            IEnumerable<PatientStatusInformation>      patientStatusInformation
        )
        {
            var commentList = new List<UiCommentData>();

            // Normalise nullable lists
            var freeTextCommentsList = (freeTextComments        ?? Enumerable.Empty<FreeTextComment>()).ToList();
            var patientStatusInformationList = (patientStatusInformation ?? Enumerable.Empty<PatientStatusInformation>()).ToList();

            // Gather all user ids from the two comment sources
            var userIds = freeTextCommentsList
                .Select(ftc => ftc?.UserAccountId)
                .Union(patientStatusInformationList.Select(psi => psi?.UserAccountId))
                .Where(id => id.HasValue)!
                .Cast<Guid>()
                .Distinct()
                .ToList();

            List<User> loadedUsers = null;

            var usersResult = await _userListLoadService.LoadByIdsAsync(userIds, CancellationToken.None);
            if (usersResult.IsOperationSuccessful)
            {
                loadedUsers = usersResult.Entities.ToList();
            }

            // Each builder runs on the thread pool, and the second starts only after the first is
            // awaited, so the two never run concurrently.
            var uiFreeTextComments = await Task.Run(() =>
                CreateFromFreeTextComments(freeTextCommentsList, loadedUsers));

            var uiPatientStatusInfo = await Task.Run(() =>
                CreateFromPatientStatus(patientStatusInformationList, loadedUsers));

            // Free-text rows are again added before patient status rows.
            if (uiFreeTextComments?.Any() == true)
            {
                commentList.AddRange(uiFreeTextComments);
            }

            if (uiPatientStatusInfo is not null && uiPatientStatusInfo.Any())
            {
                commentList.AddRange(uiPatientStatusInfo);
            }

            return commentList;
        }

        /// <summary>
        /// Returns an empty list for a null or empty input, and null entries are skipped, so the
        /// result can be shorter than the input.
        /// </summary>
        protected List<UiCommentData> CreateFromFreeTextComments
        (
            IEnumerable<FreeTextComment> freeTextComments,
            IEnumerable<User>            users
        )
        {
            var freeTextCommentsList = (freeTextComments ?? Enumerable.Empty<FreeTextComment>()).ToList();

            if (!freeTextCommentsList.Any())
            {
                return new List<UiCommentData>();
            }

            return freeTextCommentsList
                .Where(c => c is not null)
                .Select(c =>
                {
                    // Linear search over the loaded users for each comment. A comment without a
                    // user id, a null user list or an id with no loaded user all give a null user.
                    var user     = users?.FirstOrDefault(u => c.UserAccountId.HasValue && u?.Id == c.UserAccountId);
                    var userName = user is not null ? _userInformationExtractionService.GetName(user) : null;

                    // Date holds the creation date formatted with the installed UI culture, or an
                    // empty string when there is none, while DateTime keeps the raw nullable
                    // value.
                    return new UiCommentData
                    {
                        Id = c.Id,
                        Type = UiCommentDataType.FreeText,
                        Comment = c.Text,
                        Date = c.CreationDate != null ? c.CreationDate.Value.ToString(CultureInfo.InstalledUICulture) : string.Empty,
                        DateTime = c.CreationDate,
                        UserId = c.UserAccountId,
                        UserName = userName
                        ,
                        PhotoRawData = c.PhotoRawData
                    };
                })
                .ToList();
        }

        /// <summary>
        /// Mirrors CreateFromFreeTextComments for status entries, taking Comment and
        /// StatusCreationDate in place of Text and CreationDate and setting no photo data.
        /// </summary>
        protected List<UiCommentData> CreateFromPatientStatus
        (
            IEnumerable<PatientStatusInformation> patientStatusInformation,
            IEnumerable<User>                     users
        )
        {
            var statusInformationList = (patientStatusInformation ?? Enumerable.Empty<PatientStatusInformation>()).ToList();

            if (!statusInformationList.Any())
            {
                return new List<UiCommentData>();
            }

            return statusInformationList
                .Where(c => c is not null)
                .Select(c =>
                {
                    // Uses the same user lookup as for free-text comments, so unmatched or missing
                    // ids leave UserName null.
                    var user     = users?.FirstOrDefault(u => c.UserAccountId.HasValue && u?.Id == c.UserAccountId);
                    var userName = user is not null ? _userInformationExtractionService.GetName(user) : null;

                    return new UiCommentData
                    {
                        Id = c.Id,
                        Type = UiCommentDataType.PatientStatus,
                        Comment = c.Comment,
                        Date = c.StatusCreationDate != null ? c.StatusCreationDate.Value.ToString(CultureInfo.InstalledUICulture) : string.Empty,
                        DateTime = c.StatusCreationDate,
                        UserId = c.UserAccountId,
                        UserName = userName
                    };
                })
                .ToList();
        }
    }
}
