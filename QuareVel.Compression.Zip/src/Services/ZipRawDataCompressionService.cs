using System;
using System.IO;
using System.IO.Compression;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Compression.Zip.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Compression.Zip.Services
{
    /// <summary>
    /// A service to compress data blobs. See <see cref="IProvideZipCompressionService"/> for detail.
    /// </summary>
    internal class ZipRawDataCompressionService : IProvideZipCompressionService
    {
        /// <summary>
        /// 32768 bytes, or 32 KiB, sits between the caller's writes and the GZipStream.
        /// </summary>
        private static readonly int BufferSize = 32768;
        private readonly ILogger _logger;
        
        /// <summary>
        /// Create a new instance of the service making use of given arguments.
        /// </summary>
        /// <param name="logFactoryService">provider of log instances to create logger from</param>
        public ZipRawDataCompressionService(
            ILogFactoryService logFactoryService)
        {
            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        
        /// <summary>
        /// Compresses incoming byte array.
        /// </summary>
        /// <param name="unCompressedRawData">the uncompressed data blob</param>
        /// <returns>the compressed data blob</returns>
        /// <exception cref="Exception">what ever exception is caused while trying to compress data</exception>
        public byte[] Compress(byte[] unCompressedRawData)
        {
            // Empty input is returned as the same array instance, with no gzip header. Null input
            // throws here, before the try, so that failure is not logged.
            if (unCompressedRawData.Length == 0)
            {
                return unCompressedRawData;
            }

            try
            {
                using var compressedRawDataStream = new MemoryStream();

                // The output is GZip format, not a ZIP archive. Disposing the BufferedStream
                // flushes it into the GZipStream, which writes the gzip trailer and also disposes
                // compressedRawDataStream.
                using (var gzs = new BufferedStream(new GZipStream(compressedRawDataStream, CompressionMode.Compress), BufferSize))
                {
                    gzs.Write(unCompressedRawData, 0, unCompressedRawData.Length);
                }
                
                // ToArray still works on a disposed MemoryStream. It must come after the using
                // block so that the trailer is included.
                return compressedRawDataStream.ToArray();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while compression data");
                throw;
            }
        }
    }
}
