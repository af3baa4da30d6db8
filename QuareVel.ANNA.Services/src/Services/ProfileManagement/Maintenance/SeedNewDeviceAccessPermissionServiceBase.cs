/*
 * Puts a device check in front of the permission check. The seed job is reported as not required
 * unless the device types from the supported-device-types service include at least one type from
 * the subclass's SupportedDeviceTypes set. When such a device is present, the decision falls
 * through to the base check of whether the permissions are already granted. The seeding run itself
 * is inherited unchanged.
 */
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using System;
using System.Collections.Generic;
using System.Linq;
using DtoModel = QuareVel.ANNA.Dto.ProfileManagement.Maintenance;

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance;

/// <summary>
/// Extends <see cref="SeedNewAccessPermissionServiceBase"/> with device-type
/// gating: seeding is allowed only when at least one of the connected device
/// types is in the supported set.
/// </summary>
internal abstract class SeedNewDeviceAccessPermissionServiceBase : SeedNewAccessPermissionServiceBase
{
    /// <summary>
    /// Queried again on every IsSeedMissing call rather than cached.
    /// </summary>
    private readonly IProvideSupportedDeviceTypesService _supportedDeviceTypesService;

    /// <summary>
    /// Provides the set of device types this seed job supports.
    /// </summary>
    protected abstract HashSet<DeviceType> SupportedDeviceTypes { get; }

    protected SeedNewDeviceAccessPermissionServiceBase(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideProfileInformationService loadProfileInformationService,
        IAddAccessPermissionToProfileService addAccessPermissionToProfileService,
        IVerifyIsAccessPermissionGrantedService verifyIsAccessPermissionGrantedService,
        IProvideAccessPermissionTranslationService getAccessPermissionNameService,
        IReloadAuthenticationInformationService reloadUserAuthenticationService,
        IUserManagementSystemInformationService userInformationService,
        IMessagingContainerManagerService containerManagerService,
        IProvideDateTimeInformation dateTimeInformationService,
        IProvideStringBuilderExtensionsService stringBuilderService,
        IProvideSupportedDeviceTypesService supportedDeviceTypesService)
        : base(logFactoryService, dataStoreFactoryService, loadProfileInformationService, addAccessPermissionToProfileService,
               verifyIsAccessPermissionGrantedService, getAccessPermissionNameService, reloadUserAuthenticationService,
               userInformationService, containerManagerService, dateTimeInformationService, stringBuilderService)
    {
        _supportedDeviceTypesService = supportedDeviceTypesService
            ?? throw new ArgumentNullException(nameof(supportedDeviceTypesService));
    }

    /// <summary>
    /// The device check runs first, so with no matching device the permission service is never
    /// asked. Example: with supported types {A, B} and reported types {B}, the loop finds B on the
    /// second pass and defers to the base check. With reported types {} it returns NotRequired.
    /// </summary>
    protected override JobRequirementState IsSeedMissing()
    {
        // Searched with a linear Contains for each supported type, and the loop stops at the first
        // match.
        DeviceType[] connectedDeviceTypes = _supportedDeviceTypesService.Get();
        bool hasSupportedDevice = false;
        foreach (DeviceType deviceType in SupportedDeviceTypes)
        {
            if (connectedDeviceTypes.Contains(deviceType))
            {
                hasSupportedDevice = true;

                break;
            }
        }
        if (!hasSupportedDevice)
            return JobRequirementState.NotRequired;

        return base.IsSeedMissing();
    }
}
