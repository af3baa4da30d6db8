/*
 * Collects the totals of one export run. The preset and its settings are copied from the context
 * at construction. The object also holds an export file string, a flag for a failed validation of
 * that file, and counts of exported and skipped patients and tests.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model.MessageHub
{
    using global::QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
    using global::QuareVel.DataExchangeManagement.Model;

    public class BavariaSolronorDataExchangeSummaryData
    {
        public DataExchangeConfigurationPreset DataExchangeConfigurationPreset { get; set; }
        public Contracts.Model.BavariaSolronorExportConfigurationSetting BavariaSolronorExportConfigurationSetting { get; set; }

        public string ExportFile { get; set; }

        public bool ExportFileValidationFailure { get; set; }

        public int NumberOfExportedPatients { get; set; }
        public int NumberOfExportedTests { get; set; }
        public int SkippedPatients { get; set; }
        public int SkippedTests { get; set; }

        /// <summary>
        /// The context must not be null, because the constructor reads two of its properties;
        /// ExportFile stays null until it is set.
        /// </summary>
        public BavariaSolronorDataExchangeSummaryData(ISolronorDataExchangeContext dataExchangeContext)
        {
            this.DataExchangeConfigurationPreset = dataExchangeContext.DataExchangePreset;
            this.BavariaSolronorExportConfigurationSetting = dataExchangeContext.DataExchangePresetSettings;

            // These zero assignments match the int default, so the counts start at zero either way
            // and grow from there.
            this.NumberOfExportedPatients = 0;
            this.NumberOfExportedTests = 0;

            this.SkippedPatients = 0;
            this.SkippedTests = 0;
        }
    }
}
