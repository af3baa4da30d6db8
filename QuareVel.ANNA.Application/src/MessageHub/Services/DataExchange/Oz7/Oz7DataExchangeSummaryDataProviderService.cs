/*
 * Builds a short readable summary of an Oz7 export from summary data. The first line names the
 * export selection. The next line holds the patient count, the test count and the export file,
 * each included only when present. The interface it implements is the one
 * Oz7SummaryConverterService calls to fill a summary's Description.
 */
using System.Text;
using QuareVel.ANNA.Application.Resources;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Oz7.Contracts.Services.MessageHub;
using QuareVel.DataExchange.Oz7.Model.MessageHub;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Oz7
{
    /// <summary>
    /// The oz7 data exchange summary data provider service.
    /// </summary>
    /// <seealso cref="IProvideOz7DataExchangeSummaryDataService" />
    internal class Oz7DataExchangeSummaryDataProviderService : IProvideOz7DataExchangeSummaryDataService
    {
        #region Public Methods

        /// <summary>
        /// Gets the specified Oz7 data exchange summary data.
        /// </summary>
        /// <param name="oz7DataExchangeSummaryData">The Oz7 data exchange summary data.</param>
        /// <returns></returns>
        public string Get(Oz7DataExchangeSummaryData oz7DataExchangeSummaryData)
        {
            // The argument is read without a null check, so a null value throws when its first
            // property is accessed.
            var builder = new StringBuilder();
            var separator = " ";
            // A selection not listed here writes no line, and the output then starts directly with
            // the counts.
            switch (oz7DataExchangeSummaryData.ExportDataSelection)
            {
                case ExportSelection.AllPatientsAndTests:
                    builder.AppendLine(StringResources.OzSummary_ExportSelection_AllPatientsAndTests);
                    break;
                case ExportSelection.ChangedPatientsAndTests:
                    builder.AppendLine(StringResources.OzSummary_ExportSelection_ChangedPatientAndTests);
                    break;
                case ExportSelection.NewTests:
                    builder.AppendLine(StringResources.OzSummary_ExportSelection_NewTests);
                    break;
                case ExportSelection.SelectedPatientsAndTests:
                    builder.AppendLine(StringResources.OzSummary_ExportSelection_SelectedPatientsAndTests);
                    break;
                default:
                    break;
            }

            // seperation records whether a part has already been written, so later parts add one
            // extra separator. For patients 3, tests 5 and file a.csv the result is "<Patients> 3
            // <Tests> 5  <File> a.csv", with two spaces between parts. With zero patients the
            // tests part starts with a single leading space.
            var seperation = false;
            // A zero or negative count is left out entirely.
            if (oz7DataExchangeSummaryData.NumberOfExportedPatients > 0)
            {
                builder.Append(StringResources.OzSummary_Label_Patients);
                builder.Append($"{separator}{oz7DataExchangeSummaryData.NumberOfExportedPatients}");
                seperation = true;
            }

            if (oz7DataExchangeSummaryData.NumberOfExportedTests > 0)
            {
                builder.Append($"{(seperation ? separator : string.Empty)}");
                builder.Append($"{separator}");
                builder.Append(StringResources.OzSummary_Label_Tests);
                builder.Append($"{separator}{oz7DataExchangeSummaryData.NumberOfExportedTests}");
                seperation = true;
            }

            // A null, empty or whitespace-only path counts as no file.
            if (!string.IsNullOrWhiteSpace(oz7DataExchangeSummaryData.ExportFile))
            {
                builder.Append($"{(seperation ? separator : string.Empty)}");
                builder.Append($"{separator}");
                builder.Append(StringResources.OzSummary_Label_File);
                builder.Append($"{separator}{oz7DataExchangeSummaryData.ExportFile}");
            }

            // No newline follows the counts. If the selection is unlisted and nothing else
            // applies, the result is an empty string.
            return builder.ToString();
        }
        #endregion Public Methods
    }
}
