/*
 * Contract that converts profile access permission associations into user profile flash records
 * and back; the element type of the argument selects which Convert overload runs.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;

public interface IConvertUserProfileService
{
    IEnumerable<UserProfileFlashRecord> Convert(IEnumerable<ProfileAccessPermissionAssociation> userProfilePermissions);
    IEnumerable<ProfileAccessPermissionAssociation> Convert(IEnumerable<UserProfileFlashRecord> deviceUserProfiles);
}
