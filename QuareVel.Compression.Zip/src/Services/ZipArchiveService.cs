using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Compression.Zip.Contracts.Model;
using QuareVel.Compression.Zip.Contracts.Services;

// ReSharper disable PossibleMultipleEnumeration

namespace QuareVel.Compression.Zip.Services
{
    /// <summary>
    /// A service to examine a ZIP archive. See <see cref="IProvideZipArchiveService"/> for more.
    /// </summary>
    internal class ZipArchiveService : IProvideZipArchiveService
    {
        /// <summary>
        /// Loads an archive from underlying file system.
        /// </summary>
        /// <param name="zipArchiveFilename">a valid ZIP archive filename</param>
        /// <returns>An instance of <see cref="ArchiveWrapper"/> for batter handling</returns>
        /// <exception cref="ArgumentNullException">at least one required parameter is null or empty</exception>
        /// <exception cref="InvalidOperationException">the archive can't be opened</exception>
        /// <exception cref="Exception">what ever exception comes up while trying to open the ZIP archive</exception>
        public ArchiveWrapper Load(string zipArchiveFilename)
        {
            if (string.IsNullOrWhiteSpace(zipArchiveFilename))
            {
                throw new ArgumentNullException(nameof(zipArchiveFilename));
            }

            // ZipFile.Open throws if the file is missing or is not a valid ZIP. The opened archive
            // keeps the file open and is not disposed here; it is handed to the wrapper.
            var zipArchive = ZipFile.Open(zipArchiveFilename, ZipArchiveMode.Read);
            if (zipArchive == null)
            {
                throw new InvalidOperationException($"Can't open \"{zipArchiveFilename}\"");
            }

            return new ArchiveWrapper(zipArchive);
        }

        /// <summary>
        /// Provides the full filenames of all files in the ZIP archive.
        /// </summary>
        /// <param name="archive">a valid ZIP archive instance</param>
        /// <returns>All full filenames of all files in given ZIP archive</returns>
        /// <exception cref="ArgumentNullException">the given ZIP archive is null</exception>
        public IEnumerable<string> GetFilesNames(ArchiveWrapper archive)
        {
            if (archive == null)
            {
                throw new ArgumentNullException(nameof(archive));
            }

            // Yields an empty list when the wrapper holds no ZipArchive. ToList takes a snapshot
            // of the names. FullName includes folder paths such as "docs/a.txt", and directory
            // entries end with '/'.
            return archive.GetContent<ZipArchive>()?.Entries.Select(e => e.FullName.ToString()).ToList() ?? new List<string>();
        }

        /// <summary>
        /// Extracts a file identified by its full filename and given ZIP archive instance.
        /// </summary>
        /// <param name="archive">A valid ZIP archive instance</param>
        /// <param name="fileName">A valid full filename of file inside the ZIP archive</param>
        /// <returns>All bytes of the uncompressed file</returns>
        /// <exception cref="ArgumentNullException">one of the required parameters is null</exception>
        /// <exception cref="Exception">what ever exception comes up that prevents into getting access to or reading content of ZIP archive and/or the file which is identified.</exception>
        public byte[] GetBinary(ArchiveWrapper archive, string fileName)
        {
            if (archive == null)
            {
                throw new ArgumentNullException(nameof(archive));
            }

            // Ordinal comparison is exact and case-sensitive, so "Docs/A.txt" does not match
            // "docs/a.txt". If several entries share a name, the first one wins.
            var file = archive.GetContent<ZipArchive>()?.Entries.FirstOrDefault(x => string.CompareOrdinal(x.FullName, fileName) == 0);
            if (file == null)
            {
                // A missing entry yields null rather than an exception.
                return null;
            }

            using var unzippedStream = file.Open();
            using var outStream = new MemoryStream();
            
            unzippedStream.CopyTo(outStream);

            return outStream.ToArray();
        }

        /// <summary>
        /// Unlike GetBinary, a blank fileName is rejected, and it throws
        /// ArgumentOutOfRangeException rather than ArgumentNullException.
        /// </summary>
        public async Task<byte[]> GetBinaryAsync(ArchiveWrapper archive, string fileName,
            CancellationToken cancellationToken)
        {
            if (archive == null)
            {
                throw new ArgumentNullException(nameof(archive));
            }

            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentOutOfRangeException(nameof(fileName));
            }

            var file = archive.GetContent<ZipArchive>()
                ?.Entries.FirstOrDefault(x => string.CompareOrdinal(x.FullName, fileName) == 0);
            if (file == null)
            {
                return null;
            }
            using var unzippedStream = file.Open();
            using var outStream = new MemoryStream();
            
            await unzippedStream.CopyToAsync(outStream);

            return outStream.ToArray();
        }

        /// <summary>
        /// Provides a new open <see cref="Stream"/> to read the content of the uncompressed file given.
        /// </summary>
        /// <param name="archive">a valid ZIP archive instance</param>
        /// <param name="fileName">a valid full filename of the file to be accessed</param>
        /// <returns>A ready to use <see cref="Stream"/> opened for reading</returns>
        /// <exception cref="ArgumentNullException">one of the required parameters is null</exception>
        /// <exception cref="Exception">what ever exception comes up while trying to get access to given ZIP archive and/or file within</exception>
        public Stream GetOpenStream(ArchiveWrapper archive, string fileName)
        {
            if (archive == null)
            {
                throw new ArgumentNullException(nameof(archive));
            }

            var file = archive.GetContent<ZipArchive>()?.Entries.FirstOrDefault(x => string.CompareOrdinal(x.FullName, fileName) == 0);

            // Null when there is no such entry or the wrapper holds no ZipArchive. The caller owns
            // the returned stream and must dispose it.
            return file?.Open();
        }
    }
}
