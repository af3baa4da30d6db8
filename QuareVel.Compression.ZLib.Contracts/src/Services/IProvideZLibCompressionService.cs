namespace QuareVel.Compression.ZLib.Contracts.Services;

/// <summary>
/// Compresses raw bytes into a zlib stream (header, deflate data and Adler-32 trailer).
/// </summary>
public interface IProvideZLibCompressionService
{
    /// <summary>
    ///     Compress a given byte array
    /// </summary>
    /// <param name="rawData">The byte array to compress</param>
    /// <returns>The zlib compressed byte array</returns>
    byte[] Compress(byte[] rawData);
}
