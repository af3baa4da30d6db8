/*
 * Turns Audble export summary data into display text for the message hub. The first line names the
 * export selection. The next line lists the preset, patient count, test count and export file.
 * Each item is a localized label, a space and its value, and items that are empty or not positive
 * are skipped.
 */
using System.Text;
using QuareVel.ANNA.Application.Resources;
using QuareVel.DataExchange.Audble.Contracts.Services.MessageHub;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Audble.Model.MessageHub;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Audble;

internal class AudbleDataExchangeSummaryDataProviderService: IProvideAudbleDataExchangeSummaryDataService
{
    public string? Get(AudbleDataExchangeSummaryData audbleDataExchangeSummaryData)
    {
        StringBuilder stringBuilder = new();
        string sep = " ";
        bool addedInformation;
        // Each known selection ends with a line break, so the details start on a new line; Unknown
        // adds nothing, so the details start at the very beginning.
        switch (audbleDataExchangeSummaryData.ExportDataSelection)
        {
            case ExportSelection.AllPatientsAndTests:
                stringBuilder.AppendLine(StringResources.AudbleSummary_ExportSelection_AllPatientsAndTests);
                break;
            case ExportSelection.ChangedPatientsAndTests:
                stringBuilder.AppendLine(StringResources.AudbleSummary_ExportSelection_ChangedPatientAndTests);
                break;
            case ExportSelection.NewTests:
                stringBuilder.AppendLine(StringResources.AudbleSummary_ExportSelection_NewTests);
                break;
            case ExportSelection.SelectedPatientsAndTests:
                stringBuilder.AppendLine(StringResources.AudbleSummary_ExportSelection_SelectedPatientsAndTests);
                break;
            case ExportSelection.Unknown: break;
        }

        // Tracks whether an item was already written, so each later item knows to add a separating
        // space first.
        addedInformation = false;
        if (!string.IsNullOrWhiteSpace(audbleDataExchangeSummaryData.PresetName))
        {
            stringBuilder.Append(StringResources.AudbleSummary_Label_Preset);
            stringBuilder.Append(
                $"{sep}" +
                $"{audbleDataExchangeSummaryData.PresetName}"
            );
            addedInformation = true;
        }

        // Zero or negative counts are left out entirely.
        if (audbleDataExchangeSummaryData.NumberOfExportedPatients > 0)
        {
            stringBuilder.Append(
                $"{(addedInformation ? sep : string.Empty)}"
            );
            stringBuilder.Append(StringResources.AudbleSummary_Label_Patients);
            stringBuilder.Append(
                $"{sep}" +
                $"{audbleDataExchangeSummaryData.NumberOfExportedPatients}"
            );
            addedInformation = true;
        }

        // Example: with no preset, 0 patients and 5 tests, the output is the selection line, then
        // a space, the tests label, a space and 5.
        if (audbleDataExchangeSummaryData.NumberOfExportedTests > 0)
        {
            stringBuilder.Append(
                $"{(addedInformation ? sep : string.Empty)}"
            );
            stringBuilder.Append(
                $"{sep}"
            );
            stringBuilder.Append(StringResources.AudbleSummary_Label_Tests);
            stringBuilder.Append(
                $"{sep}" +
                $"{audbleDataExchangeSummaryData.NumberOfExportedTests}"
            );
            addedInformation = true;
        }

        // The file item does not update the flag because nothing is written after it.
        if (!string.IsNullOrWhiteSpace(audbleDataExchangeSummaryData.ExportFile))
        {
            stringBuilder.Append(
                $"{(addedInformation ? sep : string.Empty)}"
            );
            stringBuilder.Append(
                $"{sep}"
            );
            stringBuilder.Append(StringResources.AudbleSummary_Label_File);
            stringBuilder.Append(
                $"{sep}" +
                $"{audbleDataExchangeSummaryData.ExportFile}"
            );
        }

        // Never returns null; with an Unknown selection and no items, the result is an empty
        // string.
        return stringBuilder.ToString();
    }
}
