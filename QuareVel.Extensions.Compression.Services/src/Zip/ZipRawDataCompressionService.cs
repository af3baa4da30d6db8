/*
 * Gzip-compresses a byte array entirely in memory. Input is written through a 32 KB BufferedStream
 * into an Ionic.Zlib GZipStream, which fills a MemoryStream whose bytes are returned. Null or
 * empty input comes back unchanged, and any failure is logged and rethrown.
 */
namespace QuareVel.Extensions.Compression.Services.Zip
{
    using System;
    using System.IO;
    using Ionic.Zlib;
    using QuareVel.Infrastructure.Archive.Contracts.Services;
    using QuareVel.Infrastructure.Logging.Contracts.Services;
    using QuareVel.Infrastructure.Logging.Services;
    using QuareVel.Infrastructure.Logging.Model;

    public class ZipRawDataCompressionService : ICompressRawDataService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);
        private static readonly int BufferSize = 32768;

        public byte[] Compress(byte[] unCompressedRawData)
        {
            if( unCompressedRawData == null ||
                unCompressedRawData.Length == 0)
            {
                // Null stays null, and an empty array is returned as the same instance, so no gzip
                // header is emitted for empty input.
                return unCompressedRawData;
            }

            byte[] compressedData;

            try
            {
                using (MemoryStream compressedStream = new MemoryStream())
                {
                    using (var gzipStream = new GZipStream(compressedStream, CompressionMode.Compress))
                    using (var bufferedStream = new BufferedStream(gzipStream, BufferSize))
                    {
                        bufferedStream.Write(unCompressedRawData, 0, unCompressedRawData.Length);
                    }

                    // ToArray runs only after the inner using has disposed both wrapper streams,
                    // which flushes the buffered bytes and the gzip trailer. MemoryStream.ToArray
                    // still works after the stream is closed.
                    compressedData = compressedStream.ToArray();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Failure while compression data");
                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }

            return compressedData;
        }
    }
}
