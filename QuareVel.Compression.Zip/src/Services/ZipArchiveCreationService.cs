using QuareVel.Compression.Zip.Contracts.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Compression.Zip.Model;
using QuareVel.Logger.Contracts.Services;

// ReSharper disable PossibleMultipleEnumeration

namespace QuareVel.Compression.Zip.Services
{
    /// <summary>
    /// A service for adding files into a ZIP archive as well as providing the current 
    /// content of it. See <see cref="ICreateZipArchiveService"/>.
    /// </summary>
    internal class ZipArchiveCreationService : ICreateZipArchiveService
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Maps each entry name to its uncompressed bytes. Nothing is compressed until GetArchive,
        /// which rebuilds the whole ZIP on every call. The field is not readonly because Reset
        /// replaces it.
        /// </summary>
        private Dictionary<string, byte[]> _uncompressedContent = new Dictionary<string, byte[]>();

        /// <summary>
        /// Create a new instance of the service making use of given arguments.
        /// </summary>
        /// <param name="logFactoryService">provider of log instances to create logger from</param>
        public ZipArchiveCreationService(
            ILogFactoryService logFactoryService)
        {
            _logger = logFactoryService.Create(Constants.LoggerName);
        }


        /// <summary>
        /// Adds a file to the internal list of content and the current state of the archive.
        /// </summary>
        /// <param name="fileName">A valid filename that is unique within the archive</param>
        /// <param name="fileContent">A (uncompressed) binary representation of the file</param>
        /// <exception cref="ArgumentNullException">at least one parameter is null or empty</exception>
        /// <exception cref="Exception">what ever exception comes up while adding the file to the archive</exception>
        public void AddFile(string fileName, byte[] fileContent)
        {
            // Null, empty and whitespace-only names are all rejected. Null content is accepted and
            // later written as an empty entry.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            try
            {
                // A duplicate name makes Dictionary.Add throw ArgumentException, which is logged
                // and rethrown. The first content added under that name is kept.
                _uncompressedContent.Add(fileName, fileContent);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failure while archiving content for file {fileName}.");
                throw;
            }
        }

        /// <summary>
        /// Returns the current content of the ZIP archive as a binary blob.
        /// </summary>
        /// <returns>The current content of ZIP archive or an empty byte[] if no file has been added.</returns>
        /// <exception cref="Exception">what ever exception comes up while providing the data of the archive</exception>
        public byte[] GetArchive()
        {
            // With no files, the result is a zero-length array rather than a ZIP holding only an
            // end record.
            if (!_uncompressedContent.Any())
            {
                return Array.Empty<byte>();
            }

            try
            {
                using var outStream = new MemoryStream();
                // leaveOpen is true because disposing the archive writes the central directory
                // into outStream, and outStream is read after this block. ToArray must stay
                // outside the block, or the archive is incomplete.
                using (var archive = new ZipArchive(outStream, ZipArchiveMode.Update, true))
                {
                    foreach (var file in _uncompressedContent)
                    {
                        var zipArchiveEntry = archive.CreateEntry(file.Key, CompressionLevel.Optimal);
                        if (zipArchiveEntry == null)
                        {
                            throw new InvalidOperationException($"Can't create ZIP entry for {file.Key}");
                        }

                        // Each entry stream is disposed at the end of its own iteration, before
                        // the next entry is created.
                        using var entryStream = new BinaryWriter(zipArchiveEntry.Open());
                        entryStream.Write(file.Value ?? Array.Empty<byte>());
                    }
                }

                outStream.Flush();
                outStream.Seek(0, SeekOrigin.Begin);

                return outStream.ToArray();
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failure while providing content of ZIP archive.");
                throw;
            }
        }

        /// <summary>
        /// Mirrors GetArchive: the archive is built synchronously, and the cancellation token
        /// reaches only the flush.
        /// </summary>
        public async Task<byte[]> GetArchiveAsync(CancellationToken cancellationToken)
        {
            if (!_uncompressedContent.Any())
            {
                return Array.Empty<byte>();
            }

            try
            {
                using var zipStream = new MemoryStream();
                using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Update, true))
                {
                    foreach (var file in _uncompressedContent)
                    {
                        var zipArchiveEntry = archive.CreateEntry(file.Key, CompressionLevel.Optimal);
                        if (zipArchiveEntry == null)
                        {
                            throw new InvalidOperationException($"Can't create ZIP entry for {file.Key}");
                        }

                        using var entryStream = new BinaryWriter(zipArchiveEntry.Open());
                        entryStream.Write(file.Value ?? Array.Empty<byte>());
                    }
                }

                await zipStream.FlushAsync(cancellationToken);
                zipStream.Seek(0, SeekOrigin.Begin);

                return zipStream.ToArray();
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failure while providing content of ZIP archive (async).");
                throw;
            }
        }

        /// <summary>
        /// Resets the using instance of the service prior to its next use.
        /// </summary>
        public void Reset()
        {
            // Replaces the map, so files added before Reset never appear in later archives.
            _uncompressedContent = new Dictionary<string, byte[]>();
        }
    }
}
