namespace QuareVel.Compression.Zip.Model
{
    /// <summary>
    /// A collection of constant values for later use across common namespaces of the assembly
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// The name of the logger instance for a particular logger factory provided by <see cref="ILogFactoryService"/>
        /// </summary>
        public static readonly string LoggerName = "Compression.ZIP";
    }
}
