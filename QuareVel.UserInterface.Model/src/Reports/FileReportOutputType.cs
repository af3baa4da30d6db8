namespace QuareVel.UserInterface.Model.Reports
{
    /// <summary>
    /// The two output file-extension-centred modes implemented.
    /// <remarks>
    /// These modes differ in the kind of internal representation from which the output files are generated.
    /// In the default mode,
    /// <see cref="Pdf"/>,
    /// the internal format is generated first and then converted to the actual image or vector file;
    /// in the alternative mode,
    /// <see cref="Png"/>,
    /// the document's individual pages are rendered as images that do not aid
    /// vector graphics capabilities if the content encoded specifies them.
    /// </remarks>
    /// </summary>
    public enum FileReportOutputType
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
