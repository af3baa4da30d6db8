/*
 * Pairs a paper format with an output type as one report's settings.
 */
namespace QuareVel.UserInterface.Model.Reports
{
    public class ReportConfiguration
    {
        public ReportPaperFormat PaperFormat { get; set; }
        public FileReportOutputType ReportOutputType { get; set; }
    }
}
