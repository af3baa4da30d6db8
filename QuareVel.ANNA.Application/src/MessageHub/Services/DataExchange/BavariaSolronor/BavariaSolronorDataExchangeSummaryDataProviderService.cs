/*
 * Builds the plain-text summary shown for a Bavaria SOLRONOR export. An optional first line names
 * the export selection. The next line joins the patient count, the test count and the export file
 * name, skipping each part that is zero, negative or empty.
 */
using System.Text;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.MessageHub;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.DataExchange.Model;
using QuareVel.UserInterface.Wpf;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.BavariaSolronor;

/// <summary>
/// Represents a data provider service for summary data for Bavarian Solronor export (used in alert dialog).
/// </summary>
internal class BavariaSolronorDataExchangeSummaryDataProviderService : IProvideBavariaSolronorDataExchangeSummaryDataService
{
    /// <summary>
    /// Implements the Bavaria SOLRONOR export data builder.
    /// </summary>
    /// <param name="bavariaSolronorDataExchangeSummaryData">Alert dialog data.</param>
    /// <returns>Formatted string or away dialog data.</returns>
    public string Get(BavariaSolronorDataExchangeSummaryData bavariaSolronorDataExchangeSummaryData)
    {
        StringBuilder stringBuilder = new StringBuilder();

        string separator = " ";

        // Add the export selection prefix message.
        switch ((ExportSelection?)bavariaSolronorDataExchangeSummaryData.BavariaSolronorExportConfigurationSetting?.ExportSelection)
        {
            // The setting is optional and its ExportSelection is cast to the nullable enum. A
            // missing setting or an unlisted value falls to default and adds no prefix line.
            case ExportSelection.AllPatientsAndTests:

                // AppendLine puts the selection text on its own line, above the counts and file
                // name.
                stringBuilder.AppendLine(Resources.StringResources.BavariaSolronorSummary_ExportSelection_AllPatientsAndTests);

                break;
            case ExportSelection.ChangedPatientsAndTests:

                stringBuilder.AppendLine(Resources.StringResources.BavariaSolronorSummary_ExportSelection_ChangedPatientAndTests);

                break;
            case ExportSelection.SelectedPatientsAndTests:

                stringBuilder.AppendLine(Resources.StringResources.BavariaSolronorSummary_ExportSelection_SelectedPatientsAndTests);

                break;
            case ExportSelection.NewTests:

                stringBuilder.AppendLine(Resources.StringResources.BavariaSolronorSummary_ExportSelection_NewTests);

                break;
            default:

                // No message.

                break;
        }

        // Add number of exported items.
        bool exportedItemsPresent = false;

        // Counts of zero or less add nothing. The flag records whether any earlier part was
        // written, so later parts know to add extra spacing.
        if (bavariaSolronorDataExchangeSummaryData.NumberOfExportedPatients > 0)
        {
            stringBuilder.Append(Resources.StringResources.BavariaSolronorSummary_Label_Patients);
            stringBuilder.Append($"{separator}{bavariaSolronorDataExchangeSummaryData.NumberOfExportedPatients}");
            exportedItemsPresent = true;
        }

        if (bavariaSolronorDataExchangeSummaryData.NumberOfExportedTests > 0)
        {
            // The conditional space plus the unconditional one give two spaces between parts. For
            // 3 patients and 5 tests the line reads: patients label, " 3", two spaces, tests
            // label, " 5". Without patients, the test part begins with a single space.
            stringBuilder.Append($"{(exportedItemsPresent ? separator : string.Empty)}");
            stringBuilder.Append($"{separator}");
            stringBuilder.Append(Resources.StringResources.BavariaSolronorSummary_Label_Tests);
            stringBuilder.Append($"{separator}{bavariaSolronorDataExchangeSummaryData.NumberOfExportedTests}");
            exportedItemsPresent = true;
        }

        // Add file name.
        if (!string.IsNullOrWhiteSpace(bavariaSolronorDataExchangeSummaryData.ExportFile))
        {
            // The file part uses the same spacing rule and is always the last part, so the flag is
            // not updated afterwards.
            stringBuilder.Append($"{(exportedItemsPresent ? separator : string.Empty)}");
            stringBuilder.Append($"{separator}");
            stringBuilder.Append(Resources.StringResources.BavariaSolronorSummary_Label_File);
            stringBuilder.Append($"{separator}{bavariaSolronorDataExchangeSummaryData.ExportFile}");
        }

        return stringBuilder.ToString();
    }
}
