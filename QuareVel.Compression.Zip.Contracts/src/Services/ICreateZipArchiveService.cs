using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Collects files in memory and returns them as one archive.
/// </summary>
public interface ICreateZipArchiveService
{
    /// <summary>
    /// Add a new file to the ZIP archive
    /// </summary>
    /// <param name="fileName">The file name in the ZIP archive</param>
    /// <param name="fileContent">The file content</param>
    /// <remarks>Best to choose .dat as file extension for the fileName parameter</remarks>
    void AddFile(string fileName, byte[] fileContent);

    /// <summary>
    /// Returns the ZIP archive
    /// </summary>
    byte[] GetArchive();

    /// <summary>
    /// Returns the ZIP archive
    /// </summary>
    Task<byte[]> GetArchiveAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Reset the ZIP archive and discard all current changes
    /// </summary>
    void Reset();
}
