/*
 * Translates user accounts into device flash records and back. Each public overload checks its
 * sequence for null and then hands each element to a matching private overload, which maps one
 * object field by field; the results go into a new list. Outbound users are sorted first and can
 * be given the work-list flag. Inbound records without a login name are dropped. Passwords move
 * only when present, and the record's creation date is read from Created on the way out but
 * written into Modified on the way back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement
{
    /// <inheritdoc cref="IConvertUserService" />
    internal class UserConverterService : IConvertUserService
    {
        /// <inheritdoc cref="IConvertUserService.Convert(IEnumerable{User}, bool)" />
        public IEnumerable<UserFlashRecord> Convert(IEnumerable<User> users, bool makeUsersTrackingUsers = false)
        {
            if (users == null)
            {
                throw new ArgumentNullException(nameof(users));
            }

            var deviceUserAccounts = new List<UserFlashRecord>();
            // Nulls are removed before sorting, so the key selectors never see null. Users sort by
            // OrderNumber, then LoginName: entries (1, "b"), (1, "a"), (0, "z") come out as "z",
            // "a", "b". ToList fixes that order before conversion starts.
            var orderedUsers = users.Where((u) => u != null).OrderBy((u) => u.OrderNumber).ThenBy((u) => u.LoginName).ToList();
            foreach (var user in orderedUsers)
            {
                if (user is null) continue;

                var deviceUserAccount = Convert(user, makeUsersTrackingUsers);
                deviceUserAccounts.Add(deviceUserAccount);
            }

            return deviceUserAccounts;
        }


        /// <inheritdoc cref="IConvertUserService.Convert(IEnumerable{UserFlashRecord})" />
        public IEnumerable<User> Convert(IEnumerable<UserFlashRecord> deviceUsers)
        {
            if (deviceUsers == null)
            {
                throw new ArgumentNullException(nameof(deviceUsers));
            }

            var users = new List<User>();
            foreach (var deviceUser in deviceUsers)
            {
                // The per-record overload returns null for a record with no login name, and such
                // records are left out here, so the result can be shorter than the input.
                var user = Convert(deviceUser);
                if (user != null)
                {
                    users.Add(user);
                }
            }
            
            return users;
        }


        private UserFlashRecord Convert(User user, bool makeUsersTrackingUsers = false)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // Every record built here is marked RecordIsValidAndNotTransferred. PasswordSalt is
            // copied even when no password follows.
            var deviceUser = new UserFlashRecord
            {
                PrimaryRecordId = user.Id,
                LoginName = user.LoginName,
                Forename = user.Forename,
                Surname = user.Surname,
                LoginId = user.LoginId,
                Language = user.Language,
                PasswordSalt = user.PasswordSalt,
                ProfileId = user.ProfileId,
                FacilityId = user.FacilityId,
                ObsoletionState = (ushort)FlashDataValue.RecordIsValidAndNotTransferred,
                CreationDate = user.Created
            };
            if (makeUsersTrackingUsers)
            {
                // A missing Flags value counts as no flags, so the result is then exactly
                // IncludedInWorkList. Existing flags are kept, and OR leaves the bit unchanged if
                // it is already set. The combined value is narrowed to short for the record's
                // field.
                var flags = user.Flags.HasValue ? (User.UserFlags)user.Flags.Value : default(User.UserFlags);
                deviceUser.Flags = (short)(flags | User.UserFlags.IncludedInWorkList);
            }
            else
            {
                // Flags are copied unchanged, including null.
                deviceUser.Flags = user.Flags;
            }
            
            // A null or empty password is not copied, so the record keeps the Password value it
            // was created with.
            if (!String.IsNullOrEmpty(user.Password))
            {
                deviceUser.Password = user.Password;
            }
            
            return deviceUser;
        }

        private User Convert(UserFlashRecord userFlashRecord)
        {
            if (userFlashRecord == null)
            {
                throw new ArgumentNullException(nameof(userFlashRecord));
            }

            // A record without a login name yields null instead of a user, and the collection
            // overload filters those out.
            if (String.IsNullOrEmpty(userFlashRecord.LoginName))
            {
                return null;
            }
            
            // A missing PrimaryRecordId becomes Guid.Empty. A missing CreationDate becomes
            // DateTime.MinValue and is stored in Modified, not Created.
            var user = new User
            {
                Id = userFlashRecord.PrimaryRecordId ?? Guid.Empty,
                LoginName = userFlashRecord.LoginName,
                Forename = userFlashRecord.Forename,
                Surname = userFlashRecord.Surname,
                LoginId = userFlashRecord.LoginId,
                Language = userFlashRecord.Language,
                ProfileId = userFlashRecord.ProfileId,
                Flags = userFlashRecord.Flags,
                FacilityId = userFlashRecord.FacilityId,
                Modified = userFlashRecord.CreationDate ?? DateTime.MinValue
            };
            // Password and PasswordSalt are taken together and only when a password is present. A
            // record with a salt but no password therefore leaves both unset on the user.
            if (!String.IsNullOrEmpty(userFlashRecord.Password))
            {
                user.Password = userFlashRecord.Password;
                user.PasswordSalt = userFlashRecord.PasswordSalt;
            }

            return user;
        }

    }
}
