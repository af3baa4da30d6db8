/*
 * Converts a Bavaria SOLRONOR export summary kind plus its optional data object into a message hub
 * summary entity. The description text is delegated to the injected summary data provider. The
 * heading is prefixed with the configuration preset name when there is one. When the data names an
 * export file, the entity also gets an action that opens that file's folder through the shell.
 */
using System.Drawing;
using System.Diagnostics;

using DevExpress.Mvvm;

using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.MessageHub;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.BavariaSolronor;

/// <summary>
/// Represents a service for converting Bavaria SOLRONOR data exchange events.
/// </summary>
internal class BavariaSolronorSummaryConverterService : IConvertSourceSummaryService<BavariaSolronorDataExchangeSummary, MessageHubSummaryEntity>
{
    private readonly IProvideBavariaSolronorDataExchangeSummaryDataService _dataConverterService;
    private readonly IProvideFileSystemOperationsService _fileSystemOperationService;

    /// <summary>
    /// Goes between the preset name and the heading, e.g. preset "P1" gives "P1: " followed by the
    /// summary text.
    /// </summary>
    private readonly string _separator = ": ";

    /// <summary>
    /// Both dependencies are required, and a null for either throws at construction.
    /// </summary>
    public BavariaSolronorSummaryConverterService(IProvideBavariaSolronorDataExchangeSummaryDataService dataConverterService,
                                             IProvideFileSystemOperationsService fileSystemOperationService)
    {
        _dataConverterService = dataConverterService ?? throw new ArgumentNullException(nameof(dataConverterService));
        _fileSystemOperationService = fileSystemOperationService ?? throw new ArgumentNullException(nameof(fileSystemOperationService));
    }

    /// <summary>
    /// Converts a data exchange summary of type <see cref="BavariaSolronorDataExchangeSummary"/> into a <see cref="MessageHubSummaryEntity"/>.
    /// </summary>
    /// <param name="summary">The type of data exchange that has occured.</param>
    /// <param name="data">The data configuration and status for the exported data.</param>
    /// <returns>The created message entity.</returns>
    public MessageHubSummaryEntity? Convert(BavariaSolronorDataExchangeSummary summary, object data)
    {
        ImageConverter imageConverter = new ImageConverter();

        // The `as` cast yields null for any other type or for null data. The description is then
        // null, and each entity's Description becomes an empty string.
        var bavariaSolronorDataExchangeSummaryData = data as BavariaSolronorDataExchangeSummaryData;

        // Create a useful description.
        string? description = bavariaSolronorDataExchangeSummaryData != null ?
            _dataConverterService.Get(bavariaSolronorDataExchangeSummaryData) : null;

        // A missing or whitespace preset name gives no prefix at all, so no dangling separator
        // appears.
        string preset = string.IsNullOrWhiteSpace(bavariaSolronorDataExchangeSummaryData?.DataExchangeConfigurationPreset?.Name) ?
            string.Empty : bavariaSolronorDataExchangeSummaryData?.DataExchangeConfigurationPreset?.Name + _separator;

        // Successful is three-valued. WithProblems is null (neither success nor failure) only when
        // tests were skipped, and otherwise true. SkippedNoData counts as success only when the
        // export selection equals ChangedPatientsAndTests, compared as an int. Any unlisted
        // summary kind returns null and gets no folder action.
        var message = summary switch
        {
            BavariaSolronorDataExchangeSummary.Ok => new MessageHubSummaryEntity()
            {
                Source = AnnaMessageSource.DataExchange,
                Text = preset + StringResources.BavariaSolronorDataExchangeSummary_Ok,
                Description = $"{description}",
                Successful = true
            },
            BavariaSolronorDataExchangeSummary.WithProblems => new MessageHubSummaryEntity()
            {
                Source = AnnaMessageSource.DataExchange,
                Text = preset + StringResources.BavariaSolronorDataExchangeSummary_WithProblems,
                Description = $"{description}",
                Successful = (bavariaSolronorDataExchangeSummaryData?.SkippedTests ?? 0) > 0 ? null : true
            },
            BavariaSolronorDataExchangeSummary.Error => new MessageHubSummaryEntity()
            {
                Source = AnnaMessageSource.DataExchange,
                Text = preset + StringResources.BavariaSolronorDataExchangeSummary_Error,
                Description = $"{description}",
                Successful = false
            },
            BavariaSolronorDataExchangeSummary.SkippedNoData => new MessageHubSummaryEntity()
            {
                Source = AnnaMessageSource.DataExchange,
                Text = preset + " " + StringResources.BavariaSolronorDataExchangeSummary_SkippedNoData,
                Description = $"{description}",
                Successful = bavariaSolronorDataExchangeSummaryData?.BavariaSolronorExportConfigurationSetting?.ExportSelection == (int)QuareVel.DataExchange.Model.ExportSelection.ChangedPatientsAndTests
            },
            _ => null
        };


        // If an export file is present, add a "file result folder".
        if (message != null)
        {
            if (!string.IsNullOrWhiteSpace(bavariaSolronorDataExchangeSummaryData?.ExportFile))
            {
                // The directory is resolved once, here, and captured by the command. Clicking
                // later opens this path even if the data changes.
                string? directory = _fileSystemOperationService.GetDirectoryName(bavariaSolronorDataExchangeSummaryData.ExportFile);

                // CanExecute always returns true, so the action stays enabled regardless of
                // whether the folder exists.
                message.PresentDataCommand = new DelegateCommand(() =>
                {
                    OpenFolderBrowser(directory);
                },
                () =>
                {
                    return true;
                });

                // The folder icon and tooltip are set only together with the command, so an entity
                // either has all three action properties or none.
                message.PresentDataImage = (byte[]?)imageConverter.ConvertTo(IconResources.opened_folder_48, typeof(byte[]));
                message.PresentDataCommandToolTip = StringResources.MessageHubAction_OpenFolder;
            }
        }

        return message;
    }

    /// <summary>
    /// Opens the given directory path through the shell. Any exception is swallowed, so failure
    /// leaves the user with no error.
    /// </summary>
    private static void OpenFolderBrowser(string? directory)
    {
        // Open the export folder from within the explorer.
        try
        {
            // UseShellExecute lets the operating system shell open a folder path, which direct
            // process creation cannot launch. A null or missing directory makes this throw, and
            // that is caught below.
            Process.Start(new ProcessStartInfo(directory) { UseShellExecute = true });
        }
        catch (Exception)
        {
            // Directory not found or too deep in explorer.
        }
    }
}
