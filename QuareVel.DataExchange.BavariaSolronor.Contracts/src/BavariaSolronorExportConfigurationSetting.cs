/*
 * Holds export settings as plain settable properties, with the constructor giving the four integer
 * settings starting values.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Model
{
    public class BavariaSolronorExportConfigurationSetting
    {
        public string ClinicNumber { get; set; }

        public int ExportSelection { get; set; }

        public string ExportDirectory { get; set; }

        public int ScreeningAttemptSignificanceDays { get; set; }

        public int ScreeningMissedPeriodInDays { get; set; }

        public int ExportFileAttributes { get; set; }

        /// <summary>
        /// ClinicNumber and ExportDirectory get no value here and stay null until a caller sets
        /// them.
        /// </summary>
        public BavariaSolronorExportConfigurationSetting()
        {
            ExportSelection = 2;
            ScreeningMissedPeriodInDays = 10;
            // Zero is already the default for an int, so this assignment leaves the value
            // unchanged.
            ScreeningAttemptSignificanceDays = 0;
            ExportFileAttributes = 1;
        }
    }
}
