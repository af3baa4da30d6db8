/*
 * Reverses the gzip compression in memory. The input array is wrapped in a MemoryStream, read
 * through an Ionic.Zlib GZipStream in decompress mode behind a 32 KB BufferedStream, and copied
 * into a growing MemoryStream whose bytes are returned. Null or empty input is returned unchanged,
 * and errors are logged and rethrown.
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

    public class ZipRawDataUncompressionService : IUncompressRawDataService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);
        private static readonly int BufferSize = 32768;

        public byte[] Uncompress(byte[] compressedData)
        {
            if( compressedData == null ||
                compressedData.Length == 0)
            {
                // This mirrors the compressor, so a null or empty array round-trips through both
                // services unchanged.
                return compressedData;
            }

            byte[] rawData;

            try
            {
                using (MemoryStream compressedStream = new MemoryStream(compressedData))
                using (MemoryStream rawDataStream = new MemoryStream())
                {
                    using (var gzipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                    using (var bufferedStream = new BufferedStream(gzipStream, BufferSize))
                    {
                        // CopyTo reads until the gzip stream reports end of data, so the
                        // uncompressed size need not be known in advance.
                        bufferedStream.CopyTo(rawDataStream);
                    }

                    rawData = rawDataStream.ToArray();
                }
            }
            catch (Exception e)
            {
                // Any exception from reading the streams, such as one caused by malformed gzip
                // input, is logged here and then rethrown unchanged.
                Logger.Error(e, $"Failure while uncompressing data");
                throw;
            }

            return rawData;
        }
    }
}
