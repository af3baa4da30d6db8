using System.Collections.Generic;

namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Loads an archive from memory, then answers name and content queries against it.
/// </summary>
public interface ILoadZipArchiveService
{
    /// <summary>
    /// Load the ZIP archive
    /// </summary>
    void Load(byte[] zipArchive);

    /// <summary>
    /// Returns the names of all content files in the ZIP archive (read only entries are ignored)
    /// </summary>
    IEnumerable<string> GetContentNames();

    /// <summary>
    /// Returns the binary contens for the specified file (if available, otherwise null)
    /// </summary>
    byte[] GetContent(string contentFileName);
}
