namespace QuareVel.UserInterface.Model.Reports
{
    /// <summary>
    /// Enumerates the presence of a print preview comment on the print previewer.
    /// </summary>
    public enum ReportPrintPreviewCommentPresence
    {
        /// <summary>
        /// The print preview comment is hidden if empty.
        /// </summary>
        HiddenIfEmpty = 0,

        /// <summary>
        /// The print preview comment is hidden always.
        /// </summary>
        AlwaysHidden,

        /// <summary>
        /// The print preview comment is displayed always.
        /// </summary>
        AlwaysDisplayed
    }
}
