/*
 * Contract that converts users into user flash records and back again.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;

public interface IConvertUserService
{
    /// <summary>
    /// makeUsersTrackingUsers defaults to true, so leaving it out is the same as passing true.
    /// </summary>
    IEnumerable<UserFlashRecord> Convert(IEnumerable<User> users, bool makeUsersTrackingUsers = true);
    IEnumerable<User> Convert(IEnumerable<UserFlashRecord> deviceUsers);
}
