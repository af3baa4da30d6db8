using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using QuareVel.Compression.ZLib.Contracts.Services;
using QuareVel.Compression.ZLib.SharpZipLib.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Compression.ZLib.SharpZipLib.Services;

/// <summary>
/// Provides the ability to take data stored in a byte array
/// and have that data decompressed. This service understands
/// how to decompress data using the zlib protocol.
/// </summary>
/// <remarks>
/// This is an internal-based service, so external components
/// can not access this type of service. The service provides some
/// additional functionality on top of the basic compression algorithms,
/// mostly because the compression service is generic in its knowledge
/// of compression and thus exposes a generic interface of things like
/// "Compress", which assumes that someone is going to peek into a private
/// implementation to determine which algorithm to use for compression,
/// whereas this service focuses on a single compression algorithm.
/// </remarks>
internal class ZLibDataDecompressionService : IProvideZLibDecompressionService
{
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="ZLibDataDecompressionService"/> type
    /// using a factory to produce its internally required dependencies.
    /// </summary>
    /// <param name="logFactoryService">the log factory definition.</param>
    public ZLibDataDecompressionService(ILogFactoryService logFactoryService) =>
        _logger = logFactoryService.Create(Constants.LoggerName);

    /// <inheritdoc cref="IProvideZLibDecompressionService.Uncompress(byte[])"/>
    /// <remarks>
    /// This implementation of the routine leverages the SharpZipLib library in order to inflate
    /// the zlib-encoded data into a byte array.
    /// </remarks>
    public byte[] Uncompress(byte[] compressedData)
    {
        // There is no null check here; a null input makes the MemoryStream constructor throw, and
        // that exception is logged and rethrown like any other failure.
        try
        {
            using (var uncompressedStream = new MemoryStream())
            using (var compressedStream = new MemoryStream(compressedData))
            {
                // The inflater expects a zlib header, so raw deflate data or gzip data will fail
                // to decode rather than return partial output.
                var decompressionProvider = new InflaterInputStream(compressedStream);
                decompressionProvider.CopyTo(uncompressedStream);

                // The stream is read to its end before the copy, so the returned array holds the
                // full decompressed payload.
                return uncompressedStream.ToArray();
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while decompressing zlib stream");
            throw;
        }
    }

    /// <inheritdoc cref="IProvideZLibDecompressionService.UncompressAsync(byte[], CancellationToken)"/>
    /// <remarks>
    /// The cancellation token is not actually used, as the I/O bound
    /// request being performed here does not know how to deal with cancellation
    /// anyway, so its not going to help at all.  It is here to fullfil the API contract.
    /// </remarks>
    public async Task<byte[]> UncompressAsync(byte[] compressedData, CancellationToken cancellationToken)
    {
        try
        {
            using (var decompressedDataStream = new MemoryStream())
            using (var compressedDataStream = new MemoryStream(compressedData))
            {
                // This follows the same steps as Uncompress, but copies asynchronously; keep both
                // paths matching if either changes.
                var decompressionProvider = new InflaterInputStream(compressedDataStream);
                // The copy is not given the cancellation token, so once it starts it always runs
                // to completion or failure.
                await decompressionProvider.CopyToAsync(decompressedDataStream);

                return decompressedDataStream.ToArray();
            }
        }
        catch (Exception e)
        {
            // The "(async)" suffix in the log message distinguishes failures on this path from
            // those on the blocking path.
            _logger.Error(e, "Failure while decompressing zlib stream (async)");
            throw;
        }
    }
}
