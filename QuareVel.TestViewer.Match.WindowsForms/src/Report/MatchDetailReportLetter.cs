/*
 * Reuses the A4 Match detail report's layout and sub-report wiring unchanged. It alters only its
 * static descriptor and sets the page size to Letter.
 */
using QuareVel.AudiologyTestManagement.Model.Match;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.TestViewer.Match.WindowsForms.Report
{
    /// <summary>
    ///     The single Match test detail report on Letter paper: the A4 report's layout and filling,
    ///     registered for the Letter format.
    /// </summary>
    public class MatchDetailReportLetter : MatchDetailReportA4
    {
        /// <summary>
        /// new hides MatchDetailReportA4.SubReportInformation. Code naming this class gets the
        /// Letter, half-page entry, while code naming the base type still gets the base's.
        /// </summary>
        public new static readonly UserInterface.Model.Reports.SubReports.SubReportInformation SubReportInformation =
            new UserInterface.Model.Reports.SubReports.SubReportInformation(
                UserInterface.Model.Reports.ReportPaperFormat.Letter,
                UserInterface.Model.Reports.SubReports.SubReportPageConsumption.HalfPage,
                UserInterface.Model.Reports.SubReports.SubReportContentType.TestDetail,
                typeof(MatchDetailReportLetter),
                MatchTestInformation.TestTypeSignature);

        /// <summary>
        /// The header and comment sub-reports, both A4 types, are passed on to the base constructor
        /// unchanged.
        /// </summary>
        public MatchDetailReportLetter([NotNull] UserInterface.SubReports.WithDevExpress.AudiologyTests.Common.CommonTestInformationSubReportA4 commonTestHeaderReport,
            [NotNull] UserInterface.SubReports.WithDevExpress.Comments.TestComments.TestCommentSubReportA4 commentsReport)
            : base(commonTestHeaderReport, commentsReport)
        {
            // This runs after the base constructor, so it replaces whatever page size the base
            // left.
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Letter;
        }
    }
}
