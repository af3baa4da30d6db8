namespace QuareVel.ANNA.UserInterface.Models
{
    /// <summary>
    /// A static class defined all constants.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The logger name for the ANNA user interface.
        /// </summary>
        public static readonly string LoggerName = "Anna.UserInterface";
    }
}
