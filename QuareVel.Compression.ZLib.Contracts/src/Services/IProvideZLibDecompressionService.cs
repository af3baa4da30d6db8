using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Compression.ZLib.Contracts.Services;

/// <summary>
/// Reverses IProvideZLibCompressionService.
/// </summary>
public interface IProvideZLibDecompressionService
{
    /// <summary>
    ///     Uncompress a given zlib compressed byte array
    /// </summary>
    /// <param name="compressedData">The byte array to uncompress</param>
    /// <returns>The uncompressed byte array</returns>
    byte[] Uncompress(byte[] compressedData);

    /// <summary>
    ///     Uncompress a given zlib compressed byte array
    /// </summary>
    /// <param name="compressedData">The byte array to uncompress</param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <returns>The uncompressed byte array</returns>
    Task<byte[]> UncompressAsync(byte[] compressedData, CancellationToken cancellationToken);
}
