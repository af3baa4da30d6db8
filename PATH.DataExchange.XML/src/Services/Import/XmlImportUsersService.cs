/*
 * Imports the users of an XML record into user management, one user at a time. The existing users
 * are loaded once, and their ids and login names go into two sets. A record user is skipped if its
 * id is not a GUID, if its id or login name is already known, or if it has no login name. A new
 * user gets the setting's default profile and password, must change the password and is active.
 * Any user that is not saved is logged and reported to the messaging service as skipped, whatever
 * the reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.DataExchange.XML;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Handles import of users (screeners) from XML resource. An imported user gets the preset's
    /// default profile and password; a known user or login name is not imported again.
    /// </summary>
    internal class XmlImportUsersService : IXmlImportUsersService
    {
        private readonly ILogger _logger;
        private readonly ILoadUserListService _loadUserListService;
        private readonly ISaveUserService _saveUserService;

        public XmlImportUsersService(ILogFactoryService logFactoryService,
            ILoadUserListService loadUserListService,
            ISaveUserService saveUserService)
        {
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _loadUserListService = loadUserListService ?? throw new ArgumentNullException(nameof(loadUserListService));
            _saveUserService = saveUserService ?? throw new ArgumentNullException(nameof(saveUserService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public void Import(XiMpLe record, XmlConfigurationSetting setting, IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            // The existing users are loaded once per call, and the lookups below use only the two
            // sets built from them.
            var users = _loadUserListService.Load(false).ToList();
            var userIds = new HashSet<Guid>(users.Select(u => u.Id));
            // Login names compare case-insensitively, so "admin" in the record matches a stored
            // "ADMIN". Stored users without a login name are left out of the set.
            var loginNames = new HashSet<string>(users.Select(u => u.LoginName).Where(n => n != null), StringComparer.OrdinalIgnoreCase);
            // A record without a user list imports nothing.
            foreach (var importUser in record.Users ?? Array.Empty<UserType>())
            {
                // Every path except a successful save leaves this true, and the finally block then
                // reports the user as skipped. That covers a bad id, a known user, a missing login
                // name, a refused save and an exception. The continue statements still pass
                // through the finally block.
                var skipped = true;
                var id = importUser.Id;
                try
                {
                    if (!Guid.TryParse(id, out var userId))
                    {
                        _logger.Error($"Skipping user with invalid internal ID '{id}'.");
                        continue;
                    }

                    if (userIds.Contains(userId) || importUser.LoginName == null || loginNames.Contains(importUser.LoginName))
                    {
                        continue;
                    }

                    // Profile and password come from the setting, not from the record. The user is
                    // marked as needing a password change and is created active.
                    var user = new User
                    {
                        Id = userId,
                        LoginId = importUser.LoginId,
                        LoginName = importUser.LoginName,
                        Forename = importUser.Forename,
                        Surname = importUser.Surname,
                        Language = importUser.Language,
                        ProfileId = setting.DefaultUserProfileId,
                        Password = setting.DefaultUserPassword,
                        IsPasswordChangeRequired = true,
                        IsActive = true,
                        Created = importUser.Created,
                        Modified = importUser.Modified
                    };

                    var (success, errorMessageId) = _saveUserService.AddUser(user, false);
                    if (success)
                    {
                        // Recording the saved user here means a later entry in the same record
                        // with this id or login name is skipped.
                        userIds.Add(userId);
                        loginNames.Add(importUser.LoginName);
                        skipped = false;
                    }
                    else
                    {
                        _logger.Error($"Could not save user '{id}'. Error code: {errorMessageId}.");
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Failure while importing user '{id}'.");
                    messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
                }
                finally
                {
                    if (skipped)
                    {
                        _logger.Warning($"Skipped import of user {id}");
                        // If the resource text is null, the "{0}" fallback makes the message just
                        // the id.
                        messagingService.Add(XmlDataExchangeMessageCategory.ImportUserSkipped,
                            string.Format(XmlResources.Xml_SkippedUser ?? "{0}", id));
                    }
                }
            }
        }
    }
}
