/*
 * Turns audit trail sessions about user login, logoff and application close into list view items
 * with a readable details text. GetViewItems keeps only the sessions that Filter accepts, flattens
 * them into one record per entry, and builds items in parallel through CreateViewItemFromEntry,
 * which picks a builder by session origin. Login items search the whole input list to recover the
 * login name from earlier sessions, falling back to the user list loaded in the constructor. The
 * builders also write login names and entity names onto the session and entry objects they
 * receive.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using QuareVel.ANNA.Modules.AuditTrail.Models;
using QuareVel.ANNA.Modules.AuditTrail.Resources;
using QuareVel.ANNA.Modules.AuditTrail.Services.Contracts;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.Services.DetailsProviderServices
{
    internal class UserLoginAuditTrailDetailsProviderService :
        IProvideAuditTrailDetailsService
    {
        /// <summary>
        /// Holds the user list used as the last fallback when a login entry's name cannot be found
        /// in the session or in earlier audit data.
        /// </summary>
        private readonly Lazy<IEnumerable<User>> _lazyUsers;

        public UserLoginAuditTrailDetailsProviderService(
            ILoadUserListService loadUserListService)
        {
            if (loadUserListService is null)
            {
                throw new ArgumentNullException(nameof(loadUserListService));
            }

            // The user list is loaded once, here at construction, and the Lazy only hands back
            // that already obtained result.
            var users = loadUserListService.Load(false);
            _lazyUsers = new Lazy<IEnumerable<User>>(() => users);
        }

        /// <summary>
        /// Accepts logoff and application-closed sessions by origin alone, but login sessions only
        /// when every entry is an Update of the User entity; a login session with no entries also
        /// passes, because All is true on an empty sequence.
        /// </summary>
        public Func<DtoAuditTrailInformation, bool> Filter =>
            dto => dto is not null && (
                dto.Session.Origin == AuditTrailSignatures.SessionOriginApplicationClosed ||
                dto.Session.Origin == AuditTrailSignatures.SessionOriginUserLogoff ||
                (dto.Session.Origin == AuditTrailSignatures.SessionOriginUserLogin &&
                 dto.Entries.All(
                     e => e.Operation == AuditTrailOperation.Update &&
                          string.Equals(e.EntityName, nameof(User)))));

        public IEnumerable<AuditTrailListViewItemModel> GetViewItems(
            IEnumerable<DtoAuditTrailInformation> auditTrailData)
        {
            // The input is materialized once because it is enumerated again for each login item
            // when searching earlier sessions.
            var auditTrailDataList = auditTrailData.ToList();

            // Each record pairs an entry with its owning session and a list copy of its fields, so
            // the parallel step gets everything it needs from a single object.
            var allEntries = auditTrailDataList
                .Where(Filter)
                .SelectMany(dto => dto?.Entries.Select(
                    e => new
                    {
                        Session = dto.Session,
                        Entry = e,
                        Fields = e.Fields.ToList()
                    }))
                .ToList();

            // A ConcurrentBag takes adds from the parallel loop, so the returned items come in no
            // defined order.
            var viewItems = new ConcurrentBag<AuditTrailListViewItemModel>();

            Parallel.ForEach(allEntries, entry =>
            {
                if (entry == null)
                    return;

                var viewItem = CreateViewItemFromEntry(
                    auditTrailDataList,
                    entry.Session,
                    entry.Entry,
                    entry.Fields);

                if (viewItem != null)
                {
                    viewItems.Add(viewItem);
                }
            });

            return viewItems;
        }

        /// <summary>
        /// Returns null for an origin that is none of the three handled ones, and GetViewItems then
        /// drops the entry.
        /// </summary>
        private AuditTrailListViewItemModel CreateViewItemFromEntry(
            IEnumerable<DtoAuditTrailInformation> auditTrailData,
            AuditTrailSession session,
            AuditTrailDataEntry entry,
            List<AuditTrailEntityField> fields)
        {
            if (session.Origin == AuditTrailSignatures.SessionOriginUserLogin)
            {
                return CreateViewItemUserLogin(
                    auditTrailData,
                    session,
                    entry,
                    fields);
            }

            if (session.Origin == AuditTrailSignatures.SessionOriginUserLogoff)
            {
                return CreateViewItemUserLogoff(session, entry, fields);
            }

            if (session.Origin == AuditTrailSignatures.SessionOriginApplicationClosed)
            {
                return CreateViewItemApplicationClosed(session, entry, fields);
            }

            return null;
        }

        private AuditTrailListViewItemModel CreateViewItemUserLogin(
            IEnumerable<DtoAuditTrailInformation> auditTrailData,
            AuditTrailSession session,
            AuditTrailDataEntry entry,
            List<AuditTrailEntityField> fields)
        {
            string details = null;
            // The login name starts from the session and is replaced only by a non-empty name
            // found in the audit data.
            string currentLoginName = session.UserLoginName;

            // The "@WhereId" field holds the user id that later lookups match against.
            var userId = fields?.FirstOrDefault(
                             f => string.Equals(f?.Name, "@WhereId"))?.Value;

            if (userId != null)
            {
                // Looks at sessions strictly earlier than this one, keeps User entries that carry
                // both "@LoginName" and the same "@WhereId" value, and takes the login name from
                // the latest of them; with sessions at times 1 and 3 both matching and this one at
                // 5, the name from time 3 wins.
                var loginNameFromAudit = auditTrailData
                    .Where(dto => dto is not null &&
                                  dto.Session.Timestamp < session.Timestamp)
                    .SelectMany(dto => dto.Entries.Select(e => new { Entry = e, Timestamp = dto.Session.Timestamp }))
                    .Where(dto => string.Equals(dto?.Entry.EntityName, nameof(User)) &&
                                  dto.Entry.Fields.Any(f => string.Equals(f.Name, "@LoginName")) &&
                                  dto.Entry.Fields.Any(
                                      f => string.Equals(f.Name, "@WhereId") && string.Equals(f.Value, userId)))
                    .MaxBy(dto => dto.Timestamp)?.Entry?
                    .Fields.FirstOrDefault(f => string.Equals(f.Name, "@LoginName"))?.Value;

                if (!string.IsNullOrEmpty(loginNameFromAudit))
                {
                    currentLoginName = loginNameFromAudit;
                }
            }

            // Falls back to the loaded user list only when neither the session nor the audit data
            // supplied a name; the id value is stripped of quotes before being parsed as a Guid.
            if (string.IsNullOrEmpty(currentLoginName))
            {
                if (Guid.TryParse(userId?.Trim('"'), out var uId))
                {
                    currentLoginName = _lazyUsers.Value
                        .FirstOrDefault(u => u?.Id == uId)?.LoginName ?? null;
                }
            }

            // Field values may carry surrounding quotes, so they are removed from the name that is
            // shown.
            currentLoginName = currentLoginName?.Trim('"');

            // The status is read from the text of the "@FailedLogins" and "@LockTimestamp" values:
            // both "null" means success, a non-"null" failed count with a "null" lock means
            // failure, and any non-"null" lock means blocked. A missing field yields a null value,
            // which does not equal "null", so a missing "@FailedLogins" with a "null" lock counts
            // as unsuccessful.
            if (string.Equals(fields?.FirstOrDefault(f => string.Equals(f?.Name, "@FailedLogins"))?.Value, "null") &&
                string.Equals(fields?.FirstOrDefault(f => string.Equals(f?.Name, "@LockTimestamp"))?.Value, "null"))
            {
                details = StringResources.UserLoginAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_SuccessfulLogin;
            }
            else if (!string.Equals(fields?.FirstOrDefault(f => string.Equals(f?.Name, "@FailedLogins"))?.Value, "null") &&
                     string.Equals(fields?.FirstOrDefault(f => string.Equals(f?.Name, "@LockTimestamp"))?.Value, "null"))
            {
                details = StringResources.UserLoginAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_UnsuccessfulLogin;
            }
            else if (!string.Equals(fields?.FirstOrDefault(f => string.Equals(f?.Name, "@LockTimestamp"))?.Value, "null"))
            {
                details = StringResources.UserLoginAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_UserBlocked;
            }

            // The resolved name is stored on the session given to the item, which may be null if
            // nothing was found.
            session.UserLoginName = currentLoginName;

            var item = new AuditTrailListViewItemModel()
            {
                Session = session,
                DataEntry = entry,
                Fields = fields,
                Details = details
            };
            return item;
        }

        private AuditTrailListViewItemModel CreateViewItemUserLogoff(
            AuditTrailSession session,
            AuditTrailDataEntry entry,
            List<AuditTrailEntityField> fields)
        {
            var details = StringResources.UserLoginAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_SuccessfulLogoff;

            // The entry's entity name is overwritten with a display text, which changes the entry
            // object that was passed in.
            entry.EntityName = StringResources.Login_Logoff_WindowHeaderButton_Content;

            var item = new AuditTrailListViewItemModel()
            {
                Session = session,
                DataEntry = entry,
                Fields = fields,
                Details = details
            };
            return item;
        }

        private AuditTrailListViewItemModel CreateViewItemApplicationClosed(
            AuditTrailSession session,
            AuditTrailDataEntry entry,
            List<AuditTrailEntityField> fields)
        {
            var details = StringResources.UserLoginAuditTrailDetailsProviderService_AuditTrailListViewItemModel_Details_ApplicationClosed;

            entry.EntityName =
                StringResources.AuditTrail_ApplicationClose_AuditTrailViewItem_EntityName;

            // A close with no logged-in user gets a placeholder name, so the list never shows an
            // empty user column for it.
            if (string.IsNullOrEmpty(session.UserLoginName))
            {
                session.UserLoginName = StringResources
                    .AuditTrail_ApplicationClose_NoUserLoggedIn_SessionLoginName;
            }

            var item = new AuditTrailListViewItemModel()
            {
                Session = session,
                DataEntry = entry,
                Fields = fields,
                Details = details
            };
            return item;
        }
    }
}
