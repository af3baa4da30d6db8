using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Reverses IProvideZipCompressionService for byte arrays and streams.
/// </summary>
public interface IProvideZipDecompressionService
{
    /// <summary>
    ///     Uncompress a given byte array
    /// </summary>
    /// <param name="compressedData">The byte array to uncompress</param>
    /// <returns>The uncompressed byte array</returns>
    byte[] Uncompress(byte[] compressedData);
    
    /// <summary>
    ///     Uncompress a given byte array
    /// </summary>
    /// <param name="compressedData">The byte array to uncompress</param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <returns>The uncompressed byte array</returns>
    Task<byte[]> UncompressAsync(byte[] compressedData, CancellationToken cancellationToken);

    /// <summary>
    ///     Uncompress a given stream
    /// </summary>
    /// <param name="compressedDataStream">The byte array to uncompress</param>
    /// <returns>The uncompressed byte array</returns>
    byte[] Uncompress(Stream compressedDataStream);

    /// <summary>
    ///     Uncompress a given stream
    /// </summary>
    /// <param name="compressedDataStream">The byte array to uncompress</param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <returns>The uncompressed byte array</returns>
    Task<byte[]> UncompressAsync(Stream compressedDataStream, CancellationToken cancellationToken);
}
