namespace QuareVel.JALROVEX.DockServices.Model
{
    /// <summary>
    ///     Provide class with globally used constants.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        ///     The global logger name used for this drivers.
        /// </summary>
        public static readonly string LoggerName = "ASAG.DockServices";

        /// <summary>
        ///     Docking station DSCMD prompt.
        /// </summary>
        public static readonly string DsCommandPrompt = "DSCMD>";
    }
}
