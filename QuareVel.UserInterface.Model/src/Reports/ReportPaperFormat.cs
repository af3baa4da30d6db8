namespace QuareVel.UserInterface.Model.Reports
{
    /// <summary>
    /// Class specifying available paper formats.
    /// </summary>
    public enum ReportPaperFormat
    {
        /// <summary>
        /// The A4 paper format.
        /// </summary>
        A4 = 0,

        /// <summary>
        /// The US Letter format.
        /// </summary>
        Letter,

        /// <summary>
        /// The A5 paper format.
        /// </summary>
        A5,

        /// <summary>
        /// No paper format chosen; reports registered under it use their A4 layout.
        /// </summary>
        Default,
    }
}
