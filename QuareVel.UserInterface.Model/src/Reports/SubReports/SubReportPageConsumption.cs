namespace QuareVel.UserInterface.Model.Reports.SubReports
{
    /// <summary>
    /// The base paper size of a sub-report, relative to the paper space.
    /// This adds detail (and power of orientation) to the absolute value provided in <see cref="ReportPaperFormat"/>.
    /// </summary>
    public enum SubReportPageConsumption
    {
        /// <summary>
        /// The sub-report specifies no consumption rate.
        /// This value is also set when a sub-report does not occupy a considerable amount of paper.
        /// </summary>
        None = 0,

        /// <summary>
        /// The sub-report requests a full page on a single paper surface.
        /// </summary>
        FullPage = 1,

        /// <summary>
        /// The sub-report requests a half page on a single paper surface.
        /// The half page consumption has knock-on effects on content positions in the report as described in <see cref="Report.AddSubReport"/> overload 2.
        /// </summary>
        HalfPage = 2
    }
}
