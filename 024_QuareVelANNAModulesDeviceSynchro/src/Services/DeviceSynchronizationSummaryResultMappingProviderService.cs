using System;
using QuareVel.ANNA.Dto.DeviceSynchronizationManagement;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.ANNA.Services.Contracts.DeviceSynchronizationManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Services
{
    /// <summary>
    /// Maps device-family specific synchronization summaries onto the common result codes shown by
    /// the synchronization screens.
    /// </summary>
    internal class DeviceSynchronizationSummaryResultMappingProviderService : IProvideDeviceSynchronizationSummaryResultMapping
    {
        /// <summary>
        /// Accepts an untyped value so one service serves both device families; any other type,
        /// including null, yields Unknown.
        /// </summary>
        public DeviceSynchronizationSummaryResult MapResult(Object deviceSynchronizationSummary)
        {
            if (deviceSynchronizationSummary is Algo3IDeviceSynchronizationSummary)
            {
                var convertedValue = (Algo3IDeviceSynchronizationSummary)deviceSynchronizationSummary;

                // Data download alone counts only as a partial success for this family, unlike the
                // other family below.
                return convertedValue switch
                {
                    Algo3IDeviceSynchronizationSummary.Complete => DeviceSynchronizationSummaryResult.Success,
                    Algo3IDeviceSynchronizationSummary.CommunicationFailed => DeviceSynchronizationSummaryResult.Failed,
                    Algo3IDeviceSynchronizationSummary.DataDownloadComplete => DeviceSynchronizationSummaryResult.PartialSuccess,
                    _ => DeviceSynchronizationSummaryResult.Unknown,
                };
            }

            if (deviceSynchronizationSummary is AsagDeviceSynchronizationSummary)
            {
                var convertedValue = (AsagDeviceSynchronizationSummary)deviceSynchronizationSummary;

                // Both download and integration count as full success here; every failure kind
                // collapses into Failed, and unlisted values give Unknown.
                return convertedValue switch
                {
                    AsagDeviceSynchronizationSummary.DataDownloadComplete => DeviceSynchronizationSummaryResult.Success,
                    AsagDeviceSynchronizationSummary.DataIntegrationComplete => DeviceSynchronizationSummaryResult.Success,
                    AsagDeviceSynchronizationSummary.UpdateComplete => DeviceSynchronizationSummaryResult.UpdateCompleted,
                    AsagDeviceSynchronizationSummary.CommunicationFailed => DeviceSynchronizationSummaryResult.Failed,
                    AsagDeviceSynchronizationSummary.FirmwareCheckingFailed => DeviceSynchronizationSummaryResult.Failed,
                    AsagDeviceSynchronizationSummary.CommunicationInterrupted => DeviceSynchronizationSummaryResult.Failed,
                    AsagDeviceSynchronizationSummary.UpdateFailed => DeviceSynchronizationSummaryResult.Failed,
                    AsagDeviceSynchronizationSummary.ProtocolError => DeviceSynchronizationSummaryResult.Failed,
                    _ => DeviceSynchronizationSummaryResult.Unknown,
                };
            }

            return DeviceSynchronizationSummaryResult.Unknown;
        }
    }
}
