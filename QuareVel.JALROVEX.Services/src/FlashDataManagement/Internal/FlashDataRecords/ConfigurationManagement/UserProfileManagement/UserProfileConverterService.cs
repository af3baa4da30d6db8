/*
 * Builds one user profile flash record for each distinct profile found in a list of
 * profile-to-permission rows. Only rows whose access flag is set contribute their platform
 * permission id; each id is mapped to a firmware permission through a fixed table, duplicates are
 * dropped, the inverted permissions are toggled, and the result is written into the record's
 * indexed slots starting at 0. Converting flash records back to rows throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;
using QuareVel.InstrumentManagement.Model.Platform.AccuScreen;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;

/// <summary>
/// Provides the functionality to convert user profile's instances to flash data records.
/// </summary>
internal class UserProfileConverterService : IConvertUserProfileService
{
    #region Public Methods

    /// <summary>
    /// Converts the users profiles to flash data records.
    /// </summary>
    /// <param name="userProfilePermissions">The users profiles.</param>
    /// <returns>Returns the flash data records.</returns>
    public IEnumerable<UserProfileFlashRecord> Convert(IEnumerable<ProfileAccessPermissionAssociation> userProfilePermissions)
    {
        if (userProfilePermissions == null)
        {
            throw new ArgumentNullException(nameof(userProfilePermissions));
        }

        var result = new List<UserProfileFlashRecord>();

        // Materializing once matters because the array is scanned again for every profile below.
        var permissionsAssociation = userProfilePermissions as ProfileAccessPermissionAssociation[] ??
                                     userProfilePermissions.ToArray();

        // Profiles come out in the order they first appear, and a profile whose rows all have the
        // flag unset still gets a record.
        var userProfiles = permissionsAssociation.Where(uap => uap != null).Select(uap => uap.ProfileId).Distinct()
            .ToList();

        foreach (var userProfileId in userProfiles)
        {
            // Rescans all rows for each profile, so the work grows with profiles times rows; rows
            // whose flag is false are left out here.
            var grantedAccessPermissions = permissionsAssociation
                .Where(uap => uap != null && uap.ProfileId == userProfileId && uap.AccessPermissionFlag)
                .Select(x => x.AccessPermissionId).ToList();

            // An empty permission list is valid here and yields a record holding only the inverted
            // permissions, for example ADD_PAT, CAMERA_PHOTO and CAMERA_SCAN when nothing was
            // granted.
            var userProfileFlashRecord = Convert(userProfileId, grantedAccessPermissions);

            result.Add(userProfileFlashRecord);
        }

        return result;
    }

    /// <summary>
    /// Convert the user profile flash records to user profiles
    /// </summary>
    /// <param name="deviceUserProfiles">The user profile flash records.</param>
    /// <returns>Returns the user profiles.</returns>
    public IEnumerable<ProfileAccessPermissionAssociation> Convert(
        IEnumerable<UserProfileFlashRecord> deviceUserProfiles) => throw new NotSupportedException();

    #endregion
    #region Private Methods

    /// <summary>
    /// Converts a user profile to user profile flash record.
    /// </summary>
    /// <param name="userProfileId">The user profile Id</param>
    /// <param name="grantedAccessPermissions">The list of permissions.</param>
    /// <returns>Returns the user profile flash record.</returns>
    /// <exception cref="ArgumentNullException">The granted access permissions are required.</exception>
    private UserProfileFlashRecord Convert(Guid userProfileId, IEnumerable<Guid> grantedAccessPermissions)
    {
        if (grantedAccessPermissions == null)
        {
            // The exception carries no parameter name; the public overload always passes a
            // non-null list.
            throw new ArgumentNullException();
        }

        // Reuses the input when it is already an array.
        var permissions = grantedAccessPermissions as Guid[] ?? grantedAccessPermissions.ToArray();
        var grantedFirmwareAccessPermissions = new List<Guid>();

        // Platform permissions with no firmware counterpart are dropped. Several platforms map to
        // the same firmware permission, so each firmware permission is added only once even when
        // a profile carries permissions from more than one platform.
        foreach (var platformPermission in permissions)
        {
            // Returns null for any platform permission that has no entry in the map.
            var firmwarePermission = GetFirmwarePermission(platformPermission);
            // The list is checked before adding, which is what keeps it free of duplicates.
            if (firmwarePermission != null && !grantedFirmwareAccessPermissions.Contains((Guid)firmwarePermission))
            {
                grantedFirmwareAccessPermissions.Add((Guid)firmwarePermission);
            }
        }

        // Inverted permissions are stored as their opposite: a granted one is removed and a
        // missing one is added. For example, a profile granted ADD_PAT but not CAMERA_PHOTO or
        // CAMERA_SCAN ends up without ADD_PAT and with both camera entries. Remove takes out only
        // the first occurrence, which suffices because the list above holds no duplicates.
        foreach (var invertedPermission in _firmwareInvertedPermissions)
        {
            // Inverted permissions are visited in the set's enumeration order, so any of them that
            // get added are appended in that order.
            if (grantedFirmwareAccessPermissions.Contains(invertedPermission))
            {
                // List.Remove shifts the later entries down, so the remaining permissions keep
                // their relative order.
                grantedFirmwareAccessPermissions.Remove(invertedPermission);
            }
            else
            {
                grantedFirmwareAccessPermissions.Add(invertedPermission);
            }
        }
        var userProfileFlashRecord = new UserProfileFlashRecord()
        {
            PrimaryRecordId = userProfileId,
        };
        // Slots are filled contiguously from 0: the mapped permissions in order of first
        // appearance, followed by any inverted permissions that were added.
        for (var i = 0; i < grantedFirmwareAccessPermissions.Count; i++)
        {
            var grantedAccessPermission = grantedFirmwareAccessPermissions[i];
            userProfileFlashRecord[i] = grantedAccessPermission;
        }

        return userProfileFlashRecord;
    }

    /// <summary>
    /// Accepts a nullable value and treats null like an unmapped permission.
    /// </summary>
    private Guid? GetFirmwarePermission(Guid? platformSpecificPermission)
    {
        if (platformSpecificPermission == null) return null;
        // A platform permission missing from the map, for example one that has no firmware
        // equivalent, yields null and is skipped by the caller.
        if (!_softwareFirmwarePermissionMap.TryGetValue(platformSpecificPermission.Value, out var firmwarePermission)) return null;
        return firmwarePermission;
    }

    /// <summary>
    /// The map is many-to-one: for example, the edit-patients permission of AccuScreen, Algo7i,
    /// Sentiero and QScreen all map to EDIT_PAT. Each key must be unique, because the collection
    /// initializer calls Add and throws ArgumentException on a repeated key when the service is
    /// constructed.
    /// </summary>
    private readonly Dictionary<Guid, Guid> _softwareFirmwarePermissionMap = new()
    {
        {AccuScreenPermissions.AccuScreenEditPatients, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_PAT},
        {AccuScreenPermissions.AccuScreenDeletePatients, FirmwareUserPermissions.GUID_USER_RIGHT_DELETE_PAT},
        {AccuScreenPermissions.AccuScreenExecuteQuickTests, FirmwareUserPermissions.GUID_USER_RIGHT_QUICKTEST},
        {AccuScreenPermissions.AccuScreenExecuteBasicAndEnhancedTests, FirmwareUserPermissions.GUID_USER_RIGHT_ALL_TESTS},
        {Algo7iPermissions.Algo7iAddPatients, FirmwareUserPermissions.GUID_USER_RIGHT_ADD_PAT},
        {Algo7iPermissions.Algo7iEditPatients, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_PAT},
        {Algo7iPermissions.Algo7iDeletePatients, FirmwareUserPermissions.GUID_USER_RIGHT_DELETE_PAT},
        {Algo7iPermissions.Algo7iEditPatientWithoutTests, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_EMPTYPAT},
        {Algo7iPermissions.Algo7iEditTodoList, FirmwareUserPermissions.GUID_USER_RIGHT_TODO_LIST},
        {Algo7iPermissions.Algo7iEnableSpeedScreen, FirmwareUserPermissions.GUID_USER_RIGHT_SPEED_SCREEN},
        {Algo7iPermissions.Algo7iSelectProtocol, FirmwareUserPermissions.GUID_USER_RIGHT_SELECT_PROTOCOL},
        {Algo7iPermissions.Algo7iExecuteBasicAndEnhancedTests, FirmwareUserPermissions.GUID_USER_RIGHT_ALL_TESTS},
        {Algo7iPermissions.Algo7iEditSettings, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_SETTINGS},
        {Algo7iPermissions.Algo7iExecuteModemTransfer, FirmwareUserPermissions.GUID_USER_RIGHT_MODEM_TRANSFER},
        {SentieroPermissions.SentieroAddPatients, FirmwareUserPermissions.GUID_USER_RIGHT_ADD_PAT},
        {SentieroPermissions.SentieroEditPatients, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_PAT},
        {SentieroPermissions.SentieroEditPatientWithoutTests, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_EMPTYPAT},
        {SentieroPermissions.SentieroDeletePatients, FirmwareUserPermissions.GUID_USER_RIGHT_DELETE_PAT},
        {SentieroPermissions.SentieroDeleteTests, FirmwareUserPermissions.GUID_USER_RIGHT_DELETE_TEST},
        {SentieroPermissions.SentieroEditPatientStatus, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_PATIENT_STATUS},
        {SentieroPermissions.SentieroDiagnosePatient, FirmwareUserPermissions.GUID_USER_RIGHT_DIAGNOSIS},
        {SentieroPermissions.SentieroEditSettings, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_SETTINGS},
        {SentieroPermissions.SentieroEditTestSettings, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_PRESETS},
        {SentieroPermissions.SentieroExecuteModemTransfer, FirmwareUserPermissions.GUID_USER_RIGHT_MODEM_TRANSFER},
        {QScreenPermissions.QScreenAddPatients, FirmwareUserPermissions.GUID_USER_RIGHT_ADD_PAT},
        {QScreenPermissions.QScreenEditPatients, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_PAT},
        {QScreenPermissions.QScreenEditPatientWithoutTests, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_EMPTYPAT},
        {QScreenPermissions.QScreenDeletePatients, FirmwareUserPermissions.GUID_USER_RIGHT_DELETE_PAT},
        {QScreenPermissions.QScreenEditToDoList, FirmwareUserPermissions.GUID_USER_RIGHT_TODO_LIST},
        {QScreenPermissions.QScreenChangeUserPassword, FirmwareUserPermissions.GUID_USER_RIGHT_CHANGE_PW},
        {QScreenPermissions.QScreenEditSettings, FirmwareUserPermissions.GUID_USER_RIGHT_EDIT_SETTINGS},
        {QScreenPermissions.QScreenAllowEnhancedScreening, FirmwareUserPermissions.GUID_USER_RIGHT_ALL_TESTS},
        {QScreenPermissions.QScreenExecuteQuickTests, FirmwareUserPermissions.GUID_USER_RIGHT_QUICKTEST},
        {QScreenPermissions.QScreenExecuteModemTransfer, FirmwareUserPermissions.GUID_USER_RIGHT_MODEM_TRANSFER},
        {QScreenPermissions.QScreenUsePhotoCamera , FirmwareUserPermissions.GUID_USER_RIGHT_CAMERA_PHOTO },
        {QScreenPermissions.QScreenUseQrAndBarcodeScanner, FirmwareUserPermissions.GUID_USER_RIGHT_CAMERA_SCAN },
        {QScreenPermissions.QScreenUseSimplifiedTestViewer , FirmwareUserPermissions.GUID_USER_RIGHT_SIMPLIFIED_VIEW }
    };

    /// <summary>
    /// Lists the firmware permissions whose presence is toggled after mapping: a granted one is
    /// removed and a missing one is added.
    /// </summary>
    private readonly HashSet<Guid> _firmwareInvertedPermissions = [
        FirmwareUserPermissions.GUID_USER_RIGHT_ADD_PAT,
        FirmwareUserPermissions.GUID_USER_RIGHT_CAMERA_PHOTO,
        FirmwareUserPermissions.GUID_USER_RIGHT_CAMERA_SCAN];

    #endregion
}
