/*
 * Carries the figures of one export run: the data selection used, the file written, how many
 * patients and tests were exported, and how many tests were skipped.
 */
using QuareVel.DataExchange.Model;

namespace QuareVel.DataExchange.Oz7.Model.MessageHub;

public class Oz7DataExchangeSummaryData
{
  public ExportSelection ExportDataSelection { get; set; }
  public string? ExportFile { get; set; }
  public int NumberOfExportedPatients { get; set; }
  public int NumberOfExportedTests { get; set; }
  public int SkippedTests { get; set; }
}
