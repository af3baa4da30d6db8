using QuareVel.DataExchange.Audble.Contracts.Model;
using QuareVel.DataExchange.Audble.Model.MessageHub;

namespace QuareVel.DataExchange.Audble.Contracts.Services;

/// <summary>
/// Defines a service that handles export data to an audble file.
/// </summary>
internal interface IExportAudbleDataService {

    /// <summary>
    /// Handles the data export to the audble file.
    /// </summary>
    /// <param name="presetName">
    /// The name of the preset.
    /// </param>
    /// <param name="exportConfiguration">
    /// The operation configuration.
    /// </param>
    /// <param name="messageContainerSourceId">
    /// The source id for the export message container.
    /// </param>
    /// <param name="cancellationToken">
    /// The signal to observe while waiting for the task to complete.
    /// </param>
    /// <returns>
    /// A tuple with the summary and the summary data.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="presetName"/> is null.
    /// -or-
    /// <paramref name="exportConfiguration"/> is null.
    /// </exception>
    public Task<(AudbleDataExchangeSummary summary, AudbleDataExchangeSummaryData summaryData)> ExportAsync(
        string presetName,
        AudbleExportConfigurationSetting exportConfiguration,
        Guid messageContainerSourceId,
        CancellationToken cancellationToken);
}
