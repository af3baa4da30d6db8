/*
 * Decides whether a user account is locked from its lock timestamp, measured against the injected
 * clock. An account with no timestamp is unlocked; otherwise the lock lasts for the configured
 * number of milliseconds after that timestamp. The public method checks its input and forwards
 * only the timestamp to the private overload.
 */
using System;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.UserManagement;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services.Authentication;

internal class UserLockValidationService : IValidateUserLockedService
{
    private readonly IProvideDateTimeInformation _dateTimeService;
    private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserManagementConfigurationService;

    public UserLockValidationService(IProvideDateTimeInformation dateTimeService, ILoadConfigurationService<UserManagementConfiguration> loadUserManagementConfigurationService)
    {
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _loadUserManagementConfigurationService = loadUserManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserManagementConfigurationService));
    }

    public bool IsUserLocked(DtoAuthorizationInformation dtoAuthorizationInformation)
    {
        if (dtoAuthorizationInformation == null) throw new ArgumentNullException(nameof(dtoAuthorizationInformation));

        // An empty user id is rejected with ArgumentNullException naming UserId, even though only
        // the timestamp decides the result.
        if (dtoAuthorizationInformation.UserId == Guid.Empty) throw new ArgumentNullException(nameof(dtoAuthorizationInformation.UserId));

        return IsUserLocked(dtoAuthorizationInformation.UserLockTimeStamp);
    }

    private bool IsUserLocked(DateTime? userLockTimeStamp)
    {
        // No timestamp means no lock, and the configuration is then not loaded at all.
        if (userLockTimeStamp == null) return false;

        var userManagementConfigurationSetting = _loadUserManagementConfigurationService.Load();
        var lockEndTimeStamp = userLockTimeStamp.Value.AddMilliseconds(userManagementConfigurationSetting.UserAccountLockingTimeSpanMs);
        // The comparison is strict: with a lock at time T and 900000 ms configured, the account
        // stays locked until just before T plus 15 minutes and is unlocked at exactly that moment.
        if (lockEndTimeStamp > _dateTimeService.Now) return true;
        return false;
    }
}
