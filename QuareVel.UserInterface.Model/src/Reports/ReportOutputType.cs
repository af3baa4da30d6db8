namespace QuareVel.UserInterface.Model.Reports
{
    /// <summary>
    /// The output modes implemented.
    /// </summary>
    public enum ReportOutputType
    {
        /// <summary>
        /// The <b>PDF</b> mode.
        /// </summary>
        Pdf,

        /// <summary>
        /// The <b>PNG</b> mode.
        /// </summary>
        Png
    }
}
