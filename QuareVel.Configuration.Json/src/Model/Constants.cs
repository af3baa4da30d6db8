namespace QuareVel.Configuration.Json.Model
{
    /// <summary>
    /// Constants and utility static methods.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The <see cref="string"/> default configuration file extension.
        /// </summary>
        public static readonly string DefaultConfigurationFileExtension = ".json";
        /// <summary>
        /// The <see cref="string"/> configuration logger name.
        /// </summary>
        public static string ConfigurationLoggerName = "Configuration-JSON";
    }
}
