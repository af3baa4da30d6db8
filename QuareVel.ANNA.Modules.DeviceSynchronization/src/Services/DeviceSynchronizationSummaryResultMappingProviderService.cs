/*
 * Maps device synchronization summaries from two device families into one shared result value:
 * Success, Warning, Fail or Undefined. The single MapResult method tests the runtime type of its
 * argument, casts it and switches on the member. The first family has no warning case. The second
 * folds every failure variant (login, availability, firmware and insufficient power) into Fail.
 */
using System;
using QuareVel.ANNA.Dto.DeviceSynchronizationManagement;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.ANNA.Services.Contracts.DeviceSynchronizationManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using AsagDeviceSynchronizationSummary = QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceSynchronizationSummary;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Services
{
    internal class DeviceSynchronizationSummaryResultMappingProviderService : IProvideDeviceSynchronizationSummaryResultMapping
    {
        /// <summary>
        /// Accepts an untyped value so one service serves both device families; any other type,
        /// including null, yields Undefined.
        /// </summary>
        public DeviceSynchronizationSummaryResult MapResult(Object deviceSynchronizationSummary)
        {
            // The is test is false for null, so a null argument never reaches either cast.
            if (deviceSynchronizationSummary is Algo3IDeviceSynchronizationSummary)
            {
                // The cast follows a successful type test, so it cannot throw here.
                var convertedValue = (Algo3IDeviceSynchronizationSummary)deviceSynchronizationSummary;

                // The start of the transmission is no outcome yet and gives Undefined.
                return convertedValue switch
                {
                    Algo3IDeviceSynchronizationSummary.DeviceSynchronizationSuccessfully => DeviceSynchronizationSummaryResult.Success,
                    Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed => DeviceSynchronizationSummaryResult.Fail,
                    _ => DeviceSynchronizationSummaryResult.Undefined,
                };
            }

            // AsagDeviceSynchronizationSummary is the alias from the using directive for
            // JalrovexDeviceSynchronizationSummary, so this branch handles that type.
            if (deviceSynchronizationSummary is AsagDeviceSynchronizationSummary)
            {
                var convertedValue = (AsagDeviceSynchronizationSummary)deviceSynchronizationSummary;

                // A success with warnings gives Warning; every failure kind collapses into Fail,
                // and unlisted values give Undefined.
                return convertedValue switch
                {
                    AsagDeviceSynchronizationSummary.DeviceSynchronizationSuccessfully => DeviceSynchronizationSummaryResult.Success,
                    AsagDeviceSynchronizationSummary.DeviceSynchronizationSuccessfullyWithWarnings => DeviceSynchronizationSummaryResult.Warning,
                    AsagDeviceSynchronizationSummary.DeviceSynchronizationFailed => DeviceSynchronizationSummaryResult.Fail,
                    AsagDeviceSynchronizationSummary.DeviceSynchronizationFailedUserLoginRequired => DeviceSynchronizationSummaryResult.Fail,
                    AsagDeviceSynchronizationSummary.DeviceSynchronizationFailedDeviceTemporarilyNotAvailable => DeviceSynchronizationSummaryResult.Fail,
                    AsagDeviceSynchronizationSummary.DeviceSynchronizationFailedUrgentFirmwareUpdate => DeviceSynchronizationSummaryResult.Fail,
                    AsagDeviceSynchronizationSummary.DeviceSynchronizationFailedFirmwareUpdate => DeviceSynchronizationSummaryResult.Fail,
                    AsagDeviceSynchronizationSummary.DeviceSynchnronizationUrgentFirmwareUpdateAvailablePowerInsufficient => DeviceSynchronizationSummaryResult.Fail,
                    _ => DeviceSynchronizationSummaryResult.Undefined,
                };
            }

            // Only type matters: a boxed Int32 holding the same number as a success member is
            // neither summary type, so it still lands here.
            return DeviceSynchronizationSummaryResult.Undefined;
        }
    }
}
