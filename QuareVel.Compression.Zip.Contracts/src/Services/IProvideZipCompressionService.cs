namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Compresses raw bytes without building an archive.
/// </summary>
public interface IProvideZipCompressionService
{
    /// <summary>
    ///     Compress a given byte array
    /// </summary>
    /// <param name="rawData">The byte array to compress</param>
    /// <returns>The compressed byte array</returns>
    byte[] Compress(byte[] rawData);
}
