using QuareVel.Compression.Zip.Contracts.Model;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Reads entries from an archive file kept open between calls.
/// </summary>
public interface IProvideZipArchiveService
{
    /// <summary>
    /// Loads a zip archive
    /// </summary>
    /// <param name="zipArchiveFilename">the file name of the zip archive</param>
    /// <returns>a wrapper containig an open file stream and the opened SharpCompress.Archives.Zip.ZipArchive instance</returns>
    ArchiveWrapper Load(string zipArchiveFilename);
    
    /// <returns>Names of all files in the zip archive, including file with relative path names</returns>
    IEnumerable<string> GetFilesNames(ArchiveWrapper archiveWrapper);

    /// <returns>binary content of the the specified file in the zip archive</returns>
    byte[] GetBinary(ArchiveWrapper archive, string fileName);

    /// <summary>
    /// Asynchronous form of GetBinary, taking the same archive and file name.
    /// </summary>
    Task<byte[]> GetBinaryAsync(ArchiveWrapper archive, string fileName, CancellationToken cancellationToken);

    /// <returns>an opened stream for reading the content of the specified file</returns>
    Stream GetOpenStream(ArchiveWrapper archive, string fileName);
}
