/*
 * Converts an Audble data-exchange result code and its optional detail object into a message-hub
 * summary row. The injected summary-data provider builds the description, and the result code
 * picks the headline text and the success flag. When the detail names an export file, the row also
 * gets a command that opens that file's folder through the shell, along with a folder icon and
 * tooltip.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using DevExpress.Mvvm;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.DataExchange.Audble.Contracts.Services.MessageHub;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Audble.Model.MessageHub;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Audble;

internal class AudbleSummaryConverterService: IConvertSourceSummaryService<AudbleDataExchangeSummary, MessageHubSummaryEntity>
{
    private readonly IProvideAudbleDataExchangeSummaryDataService _dataConverterService;
    private readonly IProvideFileSystemOperationsService _fileSystemOperationService;

    public AudbleSummaryConverterService
    (
        IProvideAudbleDataExchangeSummaryDataService dataConverterService,
        IProvideFileSystemOperationsService fileSystemOperationService
    )
    {
        _dataConverterService = dataConverterService ?? throw new ArgumentNullException(nameof(dataConverterService));
        _fileSystemOperationService = fileSystemOperationService ?? throw new ArgumentNullException(nameof(fileSystemOperationService));
    }

    /// <summary>
    /// Returns null for result codes without a mapping; data that is null or of another type gives
    /// an empty description.
    /// </summary>
    public MessageHubSummaryEntity? Convert(AudbleDataExchangeSummary summary, object? data)
    {
        ImageConverter imageConverter = new();
        // A failed cast leaves typedData null, and the null-conditional accesses below then make
        // their comparisons false.
        AudbleDataExchangeSummaryData? typedData = data as AudbleDataExchangeSummaryData;
        string? dataAsString = typedData is not null
            ? _dataConverterService.Get(typedData)
            : null;
        // For WithInfo, Successful is null when tests were skipped and true otherwise, including
        // when there is no detail data. For SkippedWithoutStarting, it is true only when the
        // selection was ChangedPatientsAndTests, and missing data gives false.
        MessageHubSummaryEntity? summaryEntity = summary switch
        {
            AudbleDataExchangeSummary.Ok => new MessageHubSummaryEntity
            {
                Source = AnnaMessageSource.DataExchange,
                Text = StringResources.AudbleDataExchangeSummary_Ok,
                Description = dataAsString ?? string.Empty,
                Successful = true
            },
            AudbleDataExchangeSummary.WithInfo => new MessageHubSummaryEntity
            {
                Source = AnnaMessageSource.DataExchange,
                Text = StringResources.AudbleDataExchangeSummary_WithProblems,
                Description = dataAsString ?? string.Empty,
                Successful = typedData?.SkippedTests > 0
                    ? null
                    : true
            },
            AudbleDataExchangeSummary.Error => new MessageHubSummaryEntity
            {
                Source = AnnaMessageSource.DataExchange,
                Text = StringResources.AudbleDataExchangeSummary_Error,
                Description = dataAsString ?? string.Empty,
                Successful = false
            },
            AudbleDataExchangeSummary.SkippedWithoutStarting => new MessageHubSummaryEntity
            {
                Source = AnnaMessageSource.DataExchange,
                Text = StringResources.AudbleDataExchangeSummary_SkippedNoData,
                Description = dataAsString ?? string.Empty,
                Successful = typedData?.ExportDataSelection == ExportSelection.ChangedPatientsAndTests
            },
            _ => null
        };
        if (summaryEntity is not null)
        {
            if (!string.IsNullOrWhiteSpace(typedData?.ExportFile))
            {
                // The folder path is resolved once here and captured by the command, so every
                // click reuses it; the command can always execute.
                string directoryName = _fileSystemOperationService.GetDirectoryName(typedData.ExportFile);
                summaryEntity.PresentDataCommand = new DelegateCommand(
                    () => OpenFolderBrowser(directoryName),
                    () => true);
                // The icon resource is converted to a byte array to fit the entity's image
                // property.
                summaryEntity.PresentDataImage = (byte[])imageConverter.ConvertTo(IconResources.opened_folder_48, typeof(byte[]))!;
                summaryEntity.PresentDataCommandToolTip = StringResources.AudbleSummaryConverterService_SummaryOpenFolderCommandDescription;
            }
        }

        return summaryEntity;
    }

    private static void OpenFolderBrowser(string directory)
    {
        try
        {
            // Shell execution opens the directory with the system's default handler; any failure
            // is caught and ignored, so the command never throws into the UI.
            Process.Start(new ProcessStartInfo(directory) { UseShellExecute = true });
        }
        catch (Exception)
        {
        }
    }
}
