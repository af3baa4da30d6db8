/*
 * Holds the comment text, the printing flag and the configured comment presence for one report
 * run.
 */
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments
{
    public class PrintPreviewCommentUiData
    {
        public string Comment { get; set; }
        public bool IsPrinting { get; set; }
        public ReportPrintPreviewCommentPresence PrintPreviewCommentPresence { get; set; }
    }
}
