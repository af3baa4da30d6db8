/*
 * Plain data holder pairing a preset name, an export selection and an export file path with counts
 * of exported and skipped patients and tests.
 */
using QuareVel.DataExchange.Model;

namespace QuareVel.DataExchange.Audble.Model.MessageHub;

public class AudbleDataExchangeSummaryData
{
    public string PresetName { get; set; }

    public ExportSelection ExportDataSelection { get; set; }

    public string ExportFile { get; set; }

    public int NumberOfExportedPatients { get; set; }
    public int NumberOfExportedTests { get; set; }
    public int SkippedPatients { get; set; }
    public int SkippedTests { get; set; }

    /// <summary>
    /// Only the preset name is set here; the other properties stay null or zero until assigned.
    /// </summary>
    public AudbleDataExchangeSummaryData(string presetName)
    {
        PresetName = presetName;
    }

}
