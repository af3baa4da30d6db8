/*
 * Mutable settings object holding an export selection number and a directory string.
 */
namespace QuareVel.DataExchange.Audble.Contracts.Model
{
    public class AudbleExportConfigurationSetting
    {
        public int ExportSelection { get; set; }

        public string ExportDirectory { get; set; }

        public AudbleExportConfigurationSetting()
        {
            // New instances start with selection 2, while the directory stays null until assigned.
            ExportSelection = 2;
        }
    }
}
