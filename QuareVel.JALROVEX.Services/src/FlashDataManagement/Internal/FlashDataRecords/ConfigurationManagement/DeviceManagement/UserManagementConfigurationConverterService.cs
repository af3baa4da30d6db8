/*
 * Writes the account-lockout settings of a user management configuration into a device
 * configuration flash record. It converts the locking time from milliseconds to minutes and copies
 * the maximum failed-login count. Any exception during the copy, including one from a null
 * configuration or record, is logged through the logger created once in the constructor and then
 * rethrown.
 */
using System;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    internal class UserManagementConfigurationConverterService : IConvertUserManagementConfigurationService
    {
        /// <summary>
        /// The number of milliseconds in a minute: 60 * 1000 = 60000.
        /// </summary>
        private const int UserAccountLockingTimeConversion = 60 * 1000;
        private readonly ILogger _logger;

        public UserManagementConfigurationConverterService(ILogFactoryService logFactoryService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        public void ConvertToFlash(IClient client, UserManagementConfiguration userManagementConfiguration, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            try
            {
                // Example: a locking time of 300000 ms divided by 60000 is stored as 5 minutes.
                deviceConfigurationFLashRecord.UserAccountLockingMinutes = userManagementConfiguration.UserAccountLockingTimeSpanMs / UserAccountLockingTimeConversion;
                deviceConfigurationFLashRecord.UserAccountLockingAttempts = userManagementConfiguration.MaximumFailedLogins;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while converting user management configuration to flash.");
                // A bare throw rethrows the original exception with its stack trace, so the caller
                // still sees the failure after it is logged.
                throw;
            }
        }
    }
}
