using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Compression.Zip.Services
{
    /// <summary>
    /// A service to de-compress data blobs. See <see cref="IProvideZipDecompressionService"/> for detail.
    /// </summary>
    internal class ZipRawDataUncompressionService : IProvideZipDecompressionService
    {
        /// <summary>
        /// Same 32 KiB buffer size as the compression service.
        /// </summary>
        private static readonly int BufferSize = 32768;
        private readonly ILogger _logger;
        
        /// <summary>
        /// Create a new instance of the service making use of given arguments.
        /// </summary>
        /// <param name="logFactoryService">provider of log instances to create logger from</param>
        public ZipRawDataUncompressionService(
            ILogFactoryService logFactoryService)
        {
            _logger = logFactoryService.Create(Model.Constants.LoggerName);
        }
        
        /// <summary>
        /// De-compresses incoming byte array.
        /// </summary>
        /// <param name="compressedData">a compressed data blob received from e.g. network</param>
        /// <returns>the un-compressed data blob</returns>
        /// <exception cref="Exception">what ever exception is caused while trying to un-compress data</exception>
        public byte[] Uncompress(byte[] compressedData)
        {
            // Empty input is returned unchanged, matching Compress, so an empty array round-trips
            // as empty. Null input throws before the try and is not logged.
            if (compressedData.Length == 0)
            {
                return compressedData;
            }

            try
            {
                using var compressedDataStream = new MemoryStream(compressedData);
                // A failure is logged twice, once by the stream overload and again here, before it
                // is rethrown.
                return Uncompress(compressedDataStream);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while uncompressing data blob");
                throw;
            }
        }

        /// <summary>
        /// Asynchronously de-compresses incoming byte array.
        /// </summary>
        /// <param name="compressedData">a compressed data blob received from e.g. network</param>
        /// <param name="cancellationToken">a cancellationToken in case this async task is cancelled</param>
        /// <returns>the un-compressed data blob</returns>
        /// <exception cref="Exception">what ever exception is caused while trying to un-compress data</exception>
        public async Task<byte[]> UncompressAsync(byte[] compressedData, CancellationToken cancellationToken)
        {
            if (compressedData.Length == 0)
            {
                return compressedData;
            }

            try
            {
                using var compressedDataStream = new MemoryStream(compressedData);
                // A failure is logged by the stream overload and again here.
                return await UncompressAsync(compressedDataStream, cancellationToken);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while uncompressing data blob");
                throw;
            }
        }

        /// <summary>
        /// De-compresses content by providing the given stream of compressed data.
        /// </summary>
        /// <param name="compressedDataStream">a valid open stream for reading (i.e. decompression)</param>
        /// <exception cref="Exception">what ever exception is caused while trying to un-compress data from given stream</exception>
        public byte[] Uncompress(Stream compressedDataStream)
        {
            try
            {
                using var uncompressedDataStream = new MemoryStream();
               
                // The GZipStream is created without leaveOpen, so disposing it also closes the
                // caller's stream. The input must be GZip data, such as the output of Compress.
                using var gzs = new BufferedStream(new GZipStream(compressedDataStream, CompressionMode.Decompress), BufferSize);
                // The whole decompressed result is held in memory. A 1 MB blob that expands to 50
                // MB needs 50 MB here, plus another copy for ToArray.
                gzs.CopyTo(uncompressedDataStream);

                return uncompressedDataStream.ToArray();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while uncompressing stream");
                throw;
            }
        }

        /// <summary>
        /// Asynchronously de-compresses content by providing the given stream of compressed data.
        /// </summary>
        /// <param name="compressedDataStream">a valid open stream for reading (i.e. decompression)</param>
        /// <param name="cancellationToken">a cancellationToken in case this async task is cancelled</param>
        /// <exception cref="Exception">what ever exception is caused while trying to un-compress data from given stream</exception>
        public async Task<byte[]> UncompressAsync(Stream compressedDataStream, CancellationToken cancellationToken)
        {
            try
            {
                using var uncompressedDataStream = new MemoryStream();
                // Like the synchronous overload, this closes the caller's stream on disposal.
                using var gzs = new BufferedStream(new GZipStream(compressedDataStream, CompressionMode.Decompress), BufferSize);
                await gzs.CopyToAsync(uncompressedDataStream);

                return uncompressedDataStream.ToArray();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while uncompressing stream (async)");
                throw;
            }
        }
    }
}
