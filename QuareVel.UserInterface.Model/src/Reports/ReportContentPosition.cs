namespace QuareVel.UserInterface.Model.Reports
{
    /// <summary>
    /// Enumerates the context of a report.
    /// This value differs from <see cref="ReportOutputType"/> in that it specifies a logical position only,
    /// while the latter specifies the medium in which the report should be generated.
    /// </summary>
    public enum ReportContentPosition
    {
        /// <summary>
        /// Indicates that the content provided is to be placed on page detail.
        /// </summary>
        Detail = 0,

        /// <summary>
        /// Indicates that the content provided is to be placed on the top
        /// of the report only.
        /// </summary>
        ReportHeader = 20,

        /// <summary>
        /// Indicates that the content provided is to be placed on the top
        /// of every page.
        /// </summary>
        PageHeader = 30,

        /// <summary>
        /// Indicates that the content provided is to be placed on the bottom
        /// of every page.
        /// </summary>
        PageFooter = 40,

        /// <summary>
        /// Indicates that the content provided is to be placed on the bottom
        /// of the report only.
        /// </summary>
        ReportFooter = 50,
    }
}
