/*
 * Converts an Oz7 data-exchange outcome, plus optional detail data, into a message hub summary
 * entity. Convert takes the text and success flag from the outcome. When the data is
 * Oz7DataExchangeSummaryData, it passes the data to the injected summary-data service to build the
 * description. When that data names an export file, it attaches a command that opens the file's
 * folder through the shell, using the file system service only to get the folder path. Both
 * services must be supplied at construction.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using DevExpress.Mvvm;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Oz7.Contracts.Services.MessageHub;
using QuareVel.DataExchange.Oz7.Model.MessageHub;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ANNA.UserInterface.Resources;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Oz7
{
    /// <summary>
    /// Oz7 summary converter service
    /// </summary>
    /// <seealso cref="IConvertSourceSummaryService{Oz7DataExchangeSummary, MessageHubSummaryEntity}" />
    internal class Oz7SummaryConverterService : IConvertSourceSummaryService<Oz7DataExchangeSummary, MessageHubSummaryEntity>
    {
        /// <summary>
        /// The data converter service
        /// </summary>
        private readonly IProvideOz7DataExchangeSummaryDataService _dataConverterService;

        /// <summary>
        /// The file system operation service
        /// </summary>
        private readonly IProvideFileSystemOperationsService _fileSystemOperationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="Oz7SummaryConverterService"/> class.
        /// </summary>
        /// <param name="dataConverterService">The data converter service.</param>
        /// <param name="fileSystemOperationService">The file system operation service.</param>
        /// <exception cref="System.ArgumentNullException">
        /// dataConverterService
        /// or
        /// fileSystemOperationService
        /// </exception>
        public Oz7SummaryConverterService(IProvideOz7DataExchangeSummaryDataService dataConverterService,
                                          IProvideFileSystemOperationsService fileSystemOperationService)
        {
            // Rejecting nulls here lets Convert call both services with no further checks.
            if (dataConverterService is null)
            {
                throw new ArgumentNullException(nameof(dataConverterService));
            }

            if (fileSystemOperationService is null)
            {
                throw new ArgumentNullException(nameof(fileSystemOperationService));
            }

            _dataConverterService = dataConverterService;
            _fileSystemOperationService = fileSystemOperationService;
        }

        /// <summary>
        /// Converts the specified summary.
        /// </summary>
        /// <param name="summary">The summary.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public MessageHubSummaryEntity Convert(Oz7DataExchangeSummary summary, object data)
        {
            // A converter is created on each call, but it is used only when a folder command is
            // attached.
            var imageConverter = new ImageConverter();
            // Data of any other type, or null, leaves info and description null. Every branch
            // below turns a null description into an empty string.
            var info = data as Oz7DataExchangeSummaryData;
            var description = info != null ? _dataConverterService.Get(info) : null;

            // Successful is nullable here. For WithProblems it is null when info exists and
            // SkippedTests is above zero (2 gives null), and true for 0 or when there is no info.
            // For SkippedNoData it is true only when the selection is ChangedPatientsAndTests. A
            // null info makes that comparison false. An unknown outcome yields a null result.
            var result = summary switch
            {
                Oz7DataExchangeSummary.Ok => (new MessageHubSummaryEntity
                {
                    Source = AnnaMessageSource.DataExchange,
                    Text = StringResources.Oz7DataExchangeSummary_Ok,
                    Description = description ?? "",
                    Successful = true,
                }),
                Oz7DataExchangeSummary.WithProblems => (new MessageHubSummaryEntity
                {
                    Source = AnnaMessageSource.DataExchange,
                    Text = StringResources.Oz7DataExchangeSummary_WithProblems,
                    Description = description ?? "",
                    Successful = info is not null && info.SkippedTests > 0 ? null : true,
                }),
                Oz7DataExchangeSummary.Error => (new MessageHubSummaryEntity
                {
                    Source = AnnaMessageSource.DataExchange,
                    Text = StringResources.Oz7DataExchangeSummary_Error,
                    Description = description ?? "",
                    Successful = false,
                }),
                Oz7DataExchangeSummary.SkippedNoData => (new MessageHubSummaryEntity
                {
                    Source = AnnaMessageSource.DataExchange,
                    Text = StringResources.Oz7DataExchangeSummary_SkippedNoData,
                    Description = description ?? "",
                    Successful = info?.ExportDataSelection == ExportSelection.ChangedPatientsAndTests,
                }),
                _ => null,
            };

            // The folder command is added only to a non-null result with a non-blank export file.
            // The condition also guarantees info is non-null for the calls below.
            if (result != null && !string.IsNullOrWhiteSpace(info?.ExportFile))
            {
                // The directory is computed once and captured as a string by the command's lambda.
                var directoryName = _fileSystemOperationService.GetDirectoryName(info.ExportFile);
                // The second delegate makes the command always executable.
                result.PresentDataCommand = new DelegateCommand(() => OpenFolderBrowser(directoryName),
                    () => true);

                // The icon is converted on every call that reaches this branch; there is no
                // caching.
                result.PresentDataImage = imageConverter.ConvertTo(IconResources.opened_folder_48, typeof(byte[])) as byte[];
                result.PresentDataCommandToolTip = "Open folder";
            }

            return result;
        }

        /// <summary>
        /// Opens the folder browser.
        /// </summary>
        /// <param name="directory">The directory.</param>
        private static void OpenFolderBrowser(string directory)
        {
            // With UseShellExecute set, the shell opens the directory path in the default folder
            // viewer. Any exception is swallowed, so a failed open gives the user no feedback.
            try
            {
                Process.Start(new ProcessStartInfo(directory) { UseShellExecute = true });
            }
            catch (Exception)
            {
            }
        }
    }
}
