/*
 * Turns a device synchronization summary value, plus optional extra data, into a message hub
 * summary entity. When the data is AsagDeviceSynchronizationSummaryData, its advisory message and
 * the device text from the injected summary service form the description. Each summary value picks
 * its localized text and success flag. Only the plain success case attaches an icon. The
 * firmware-update failure leaves the advisory out, and unknown values fall back to the value's
 * name with no success state.
 */
using System;
using System.Drawing;
using System.Text;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using AsagDeviceSynchronizationSummary = QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceSynchronizationSummary;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.Messaging.Contracts.Services;

using tResources = QuareVel.ANNA.Application.Resources.StringResources;

namespace QuareVel.ANNA.Application.MessageHub.Services.DeviceSynchronization
{
    /// <inheritdoc cref="IConvertSourceSummaryService{TSummary,TConvertedSummary}" />
    internal class AsagDeviceSynchronizationSummaryConverterService : IConvertSourceSummaryService<AsagDeviceSynchronizationSummary, Model.MessageHubSummaryEntity>
    {
        private readonly IProvideAsagDeviceSummaryService _asagDeviceSummaryService;

        /// <summary>Initializes a new instance of the <see cref="AsagDeviceSynchronizationSummaryConverterService"/> class.</summary>
        /// <param name="asagDeviceSummaryService">ASAG device summary service.</param>
        /// <exception cref="ArgumentNullException">If argument <paramref name="asagDeviceSummaryService"/> is <see langword="null" />.</exception>
        public AsagDeviceSynchronizationSummaryConverterService(IProvideAsagDeviceSummaryService asagDeviceSummaryService)
        {
            // Rejecting null here lets Convert call the service without checking it.
            _asagDeviceSummaryService = asagDeviceSummaryService ?? throw new ArgumentNullException(nameof(asagDeviceSummaryService));
        }

        /// <inheritdoc cref="IConvertSourceSummaryService{TSummary,TConvertedSummary}.Convert" />
        public Model.MessageHubSummaryEntity Convert(AsagDeviceSynchronizationSummary summary, object? data)
        {
            ImageConverter imageConverter = new();
            // Data that is null or of another type gives null here, which leaves deviceText null
            // and skips the advisory block.
            AsagDeviceSynchronizationSummaryData? asagDeviceSynchronizationSummaryData = data as AsagDeviceSynchronizationSummaryData;
            // The summary service is only called when a device is present; otherwise deviceText
            // stays null.
            string? deviceText = asagDeviceSynchronizationSummaryData?.AsagDevice != null
                                 ? _asagDeviceSummaryService.Get(asagDeviceSynchronizationSummaryData.AsagDevice)
                                 : null;
            StringBuilder descriptionBuilder = new();

            // With no data the null-conditional gives null, which counts as blank, so nothing is
            // appended.
            if (!string.IsNullOrWhiteSpace(asagDeviceSynchronizationSummaryData?.AdvisoryMessage))
            {
                descriptionBuilder.Append(asagDeviceSynchronizationSummaryData.AdvisoryMessage);
                // The line break puts the device text on its own line; with advisory "A" and no
                // device the description ends up "A" plus a trailing newline.
                descriptionBuilder.AppendLine();
            }

            // Interpolating a null deviceText yields an empty string, so the description can be
            // empty when neither advisory nor device is available.
            descriptionBuilder.Append($"{deviceText}");

            switch (summary)
            {
                case AsagDeviceSynchronizationSummary.DeviceSynchronizationSuccessfully:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = tResources._DeviceSynchronizationSummary_DeviceSynchronizationSuccessfully,
                        Description = descriptionBuilder.ToString(),
                        Successful = true,
                        PresentDataImage = imageConverter.ConvertTo(IconResources.support_48, typeof(byte[])) as byte[]
                    };

                // A synchronization with warnings still counts as successful but carries no icon.
                case AsagDeviceSynchronizationSummary.DeviceSynchronizationSuccessfullyWithWarnings:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = tResources.DeviceSynchronizationSummary_DeviceSynchronizationSuccessfullyWithWarnings,
                        Description = descriptionBuilder.ToString(),
                        Successful = true
                    };

                case AsagDeviceSynchronizationSummary.DeviceSynchronizationFailedUserLoginRequired:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = tResources.DeviceSynchronizationSummary_DeviceSynchronizationFailedUserLoginRequired,
                        Description = descriptionBuilder.ToString(),
                        Successful = false
                    };

                case AsagDeviceSynchronizationSummary.DeviceSynchronizationFailedDeviceTemporarilyNotAvailable:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = tResources.DeviceSynchronizationSummary_DeviceSynchronizationFailedDeviceTemporarilyNotAvailable,
                        Description = descriptionBuilder.ToString(),
                        Successful = false
                    };


                case AsagDeviceSynchronizationSummary.DeviceSynchronizationFailed:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = tResources.DeviceSynchronizationSummary_DeviceSynchronizationFailed,
                        Description = descriptionBuilder.ToString(),
                        Successful = false
                    };

                case AsagDeviceSynchronizationSummary.DeviceSynchronizationFailedUrgentFirmwareUpdate:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = tResources.DeviceSynchronizationSummary_DeviceSynchronizationUrgentFirmwareUpdateFailed,
                        Description = descriptionBuilder.ToString(),
                        Successful = false
                    };

                case AsagDeviceSynchronizationSummary.DeviceSynchnronizationUrgentFirmwareUpdateAvailablePowerInsufficient:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = tResources.DeviceSynchronizationSummary_DeviceSynchnronizationUrgentFirmwareUpdateAvailablePowerInsufficient,
                        Description = descriptionBuilder.ToString(),
                        Successful = false
                    };

                case AsagDeviceSynchronizationSummary.DeviceSynchronizationFailedFirmwareUpdate:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = tResources.DeviceSynchronizationSummary_DeviceSynchronizationFailedFirmwareUpdate,
                        Description = $"{deviceText}",
                        Successful = false
                    };

                default:
                    return new Model.MessageHubSummaryEntity
                    {
                        Source = Model.AnnaMessageSource.DeviceSynchronization,
                        Text = $"{summary}",
                        Description = descriptionBuilder.ToString(),
                        Successful = null
                    };
            }
        }
    }
}
