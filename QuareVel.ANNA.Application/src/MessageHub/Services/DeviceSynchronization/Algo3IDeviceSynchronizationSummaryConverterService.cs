/*
 * Maps an Algo3I device synchronization summary value, with optional extra data, to a message hub
 * summary entry under the device synchronization source. The device's name, when present, becomes
 * the entry's description.
 */
using System;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.DeviceSynchronization
{
	internal class Algo3iDeviceSynchronizationSummaryConverterService
		: IConvertSourceSummaryService<Algo3IDeviceSynchronizationSummary, MessageHubSummaryEntity>
	{
		private readonly IProvideAsagDeviceSummaryService _asagDeviceSummaryService;

		/// <summary>
		/// Throws ArgumentNullException at construction if the summary service is null.
		/// </summary>
		public Algo3iDeviceSynchronizationSummaryConverterService(
			IProvideAsagDeviceSummaryService asagDeviceSummaryService
		)
			=> _asagDeviceSummaryService = asagDeviceSummaryService
			                               ?? throw new ArgumentNullException(nameof(asagDeviceSummaryService));

		/// <summary>
		/// Start and success entries are marked successful and the failed entry is not. Any other
		/// summary value yields null, so callers must handle a missing entry.
		/// </summary>
		public MessageHubSummaryEntity? Convert(Algo3IDeviceSynchronizationSummary summary, object? data)
		{
			// If data is null, of another type, or has no device, the name is null, and each entry
			// turns that into an empty description.
			var deviceName
				= (data as Algo3IDeviceSynchronizationSummaryData)?.Algo3IDevice?.Name;

			return summary switch
			{
				Algo3IDeviceSynchronizationSummary.DeviceSynchronizationStartDeviceTransmission => new MessageHubSummaryEntity
				{
					Source = AnnaMessageSource.DeviceSynchronization,
					Text = StringResources.DeviceSynchronizationSummary_DeviceSynchronizationStartDeviceTransmission,
					Description = deviceName ?? "",
					Successful = true,
				},
				Algo3IDeviceSynchronizationSummary.DeviceSynchronizationSuccessfully => new MessageHubSummaryEntity
				{
					Source = AnnaMessageSource.DeviceSynchronization,
					Text
						=
						StringResources._DeviceSynchronizationSummary_DeviceSynchronizationSuccessfully,
					Description = deviceName ?? "",
					Successful = true,
				},
				Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed => new MessageHubSummaryEntity
				{
					Source = AnnaMessageSource.DeviceSynchronization,
					Text = StringResources.DeviceSynchronizationSummary_DeviceSynchronizationFailed,
					Description = deviceName ?? "",
					Successful = false,
				},

				_ => null,
			};
		}
	}
}
