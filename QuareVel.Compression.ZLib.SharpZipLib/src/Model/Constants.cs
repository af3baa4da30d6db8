/*
 * Holds the logger name that both zlib services pass to their log factory.
 */
namespace QuareVel.Compression.ZLib.SharpZipLib.Model;
class Constants
{
    /// <summary>
    /// Changing this moves compression and decompression log entries together.
    /// </summary>
    public static readonly string LoggerName = "Compression.Zlib";
}
