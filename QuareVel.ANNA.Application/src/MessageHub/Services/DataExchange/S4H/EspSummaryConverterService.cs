/*
 * Builds a message hub summary for an Esp data exchange, with fixed localized text and description
 * whatever the outcome. When the data is a non-empty string, it is treated as a report file path
 * and a command to open it is attached. Only an Ok outcome counts as successful.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.S4H
{
    /// <summary>
    /// Esp Data Exchange summary converter service
    /// </summary>
    /// <seealso cref="IConvertSourceSummaryService{EspDataExchangeSummary, MessageHubSummaryEntity}" />
    public class EspSummaryConverterService : IConvertSourceSummaryService<EspDataExchangeSummary, MessageHubSummaryEntity>
    {
        /// <summary>
        /// Converts the specified summary.
        /// </summary>
        /// <param name="summary">The summary.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public MessageHubSummaryEntity Convert(EspDataExchangeSummary summary, object data)
        {
            // The converter is used only when a report command is attached.
            var imageConverter = new ImageConverter();

            var result = new MessageHubSummaryEntity
            {
                Source = AnnaMessageSource.DataExchange,
                Text = StringResources.Esp_DataExchange_SummaryText,
                Description = StringResources.Esp_DataExchange_SummaryDescription,
            };

            // Null, empty or non-string data leaves the entity with no command, image or tooltip.
            if (data is string reportFileName && !string.IsNullOrEmpty(reportFileName))
            {
                // The command's lambda discards the Process returned by DisplayFileInBrowser. The
                // second delegate keeps it always executable.
                result.PresentDataCommand = new DelegateCommand(() => DisplayFileInBrowser(reportFileName),
                    () => true);

                result.PresentDataImage = imageConverter.ConvertTo(IconResources.Save, typeof(byte[])) as byte[];
                result.PresentDataCommandToolTip = StringResources.Esp_DataExchange_Display_Report;
            }

            // WithProblems is treated as failure, just like WithErrors.
            switch (summary)
            {
                case EspDataExchangeSummary.Ok:
                    result.Successful = true;
                    break;
                case EspDataExchangeSummary.WithProblems:
                case EspDataExchangeSummary.WithErrors:
                default: // Unknown state --> assume that task failed
                    result.Successful = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Display file in browser
        /// </summary>
        /// <param name="reportFileName"></param>
        /// <returns></returns>
        private static Process DisplayFileInBrowser(string reportFileName)
        {
            // The shell opens the file with its associated application. The started Process is
            // returned, or null when the start fails.
            try
            {
                return Process.Start(new ProcessStartInfo(reportFileName) { UseShellExecute = true });
            }
            catch (Exception exception)
            {
                // Shows a themed box with an empty caption and the localized message filled with
                // the exception text. If that resource is null, the "{0}" fallback shows the
                // exception message alone.
                ThemedMessageBox.Show(string.Empty, string.Format(StringResources.MessageHub_Could_Not_Open_File ?? "{0}", exception.Message));
            }

            return null;
        }
    }
}
