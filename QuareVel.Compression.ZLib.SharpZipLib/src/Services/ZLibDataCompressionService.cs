using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using QuareVel.Compression.ZLib.Contracts.Services;
using QuareVel.Compression.ZLib.SharpZipLib.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.IO;

namespace QuareVel.Compression.ZLib.SharpZipLib.Services;

/// <summary>
/// Provides the ability to take data stored in a byte array
/// and have that data compressed. This service understands
/// how to compress data using the zlib protocol.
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
internal class ZLibDataCompressionService : IProvideZLibCompressionService
{
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="ZLibDataCompressionService"/> type
    /// using a factory to produce its internally required dependencies.
    /// </summary>
    /// <param name="logFactoryService">the log factory defintion.</param>
    public ZLibDataCompressionService(ILogFactoryService logFactoryService) =>
        _logger = logFactoryService.Create(Constants.LoggerName);

    /// <inheritdoc cref="IProvideZLibCompressionService.Compress(byte[])"/>
    /// <remarks>
    /// This implementation of the routine leverages the SharpZipLib library in order to compress
    /// the data using the zlib algorithm.
    /// </remarks>
    public byte[] Compress(byte[] rawData)
    {
        if (rawData is null) throw new ArgumentNullException(nameof(rawData));
        
        try
        {
            // Level 9 favours output size over speed.
            using (var compressedStream = new MemoryStream())
            {
                /* The DeflaterOutputStream effectively compressed the data in the right way
                 * so that whenever we ask for the compressedStream.ToArray() method, it non-destructively
                 * provides us with the compressed block of data ready to be stored. In order for this
                 * routine to succeed, the stream must be closed first (so that all of the buffered data within it
                 * is flushed through its writes to the stream). */
                var compressionProvider = new DeflaterOutputStream(compressedStream, new Deflater(9));
                // Writes the whole array in one call; an empty array still produces a valid zlib
                // header and trailer.
                compressionProvider.Write(rawData, 0, rawData.Length);
                // Close must come before ToArray, because the deflater holds buffered output and
                // the zlib trailer until it is finished; reading earlier would return truncated
                // data.
                compressionProvider.Close();

                // ToArray still works after the memory stream has been closed by the deflater,
                // which is why the result is taken here rather than via GetBuffer.
                return compressedStream.ToArray();
            }
        }
        catch (Exception e)
        {
            // The error is logged and then rethrown unchanged with throw, keeping the original
            // stack trace for the caller.
            _logger.Error(e, "Failure while compressing zlib stream");
            throw;
        }
    }
}
