using QuareVel.Compression.Zip.Contracts.Model;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Writes one entry per call into an archive file on disk.
/// </summary>
public interface IProvideZipFileWriterService
{
    /// <summary>
    ///     New or existing zip archive is opend and the specified content is written to the archive, afterwards
    ///     the archive is closed and saved to the specified archive name
    /// </summary>
    /// <param name="archiveContext">Name of the zip archive</param>
    /// <param name="content">Binary content to write</param>
    /// <param name="contentFileName">Name of the file inside the zip archive that should receive the contents</param>
    Task WriteAsync(IZipArchiveContext archiveContext, string contentFileName, byte[] content, CancellationToken cancellationToken);
}
