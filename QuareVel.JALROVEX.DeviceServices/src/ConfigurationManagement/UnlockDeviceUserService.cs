/*
 * Unlocks device users only when the current profile holds the ResetInstrumentUsers permission,
 * passing the context's communication channel to the unlock command service. Without the
 * permission nothing is sent and the method still reports true, so a skipped unlock counts as
 * success. Any exception from the permission check or the command service is logged and turned
 * into false.
 */
using QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.DeviceServices.ConfigurationManagement
{
    internal class UnlockDeviceUserService : IUnlockDeviceUserService
    {
        #region Fields

        /// <summary>
        /// Used only to log exceptions caught during the unlock attempt.
        /// </summary>
        private readonly Logger.Contracts.Services.ILogger _logger;
        private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;
        private readonly IUnlockDeviceUsersCommandService _unlockDeviceUsersCommandService;

        #endregion Fields


        #region Construction

        public UnlockDeviceUserService(
            ILogFactoryService logFactoryService,
            IVerifyAccessPermissionService verifyAccessPermissionService,
            IUnlockDeviceUsersCommandService unlockDeviceUsersCommandService)
        {

            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _verifyAccessPermissionService = verifyAccessPermissionService ?? throw new ArgumentNullException(nameof(verifyAccessPermissionService));
            _unlockDeviceUsersCommandService = unlockDeviceUsersCommandService ?? throw new ArgumentNullException(nameof(unlockDeviceUsersCommandService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Construction


        #region IUnlockDeviceUserService

        /// <summary>
        /// The context is dereferenced only inside the permission branch. With the permission and a
        /// null context, the NullReferenceException is caught and yields false; without the
        /// permission the method returns true. A null CommunicationChannelService makes the command
        /// service throw ArgumentNullException outside its own try, which is caught here and also
        /// gives false.
        /// </summary>
        public async Task<bool> TryUnlockDeviceUsersAsync(IAsagDeviceSynchronizationContext asagSynchronizationContext, CancellationToken cancellationToken)
        {
            try
            {
                if (_verifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.ResetInstrumentUsers))
                {
                    var unlockDeviceUsersSucceeded = await _unlockDeviceUsersCommandService.TryRunUnlockDeviceUsersCommandAsync(
                        asagSynchronizationContext.CommunicationChannelService,
                        cancellationToken);

                    return unlockDeviceUsersSucceeded;
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Error while trying to unlock device users");

                return false;
            }

            // Reached only when the permission is missing, so the skipped unlock is reported as
            // success.
            return true;
        }

        #endregion IUnlockDeviceUserService
    }
}
