using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Builds a complete encrypted archive in one call.
/// </summary>
public interface ICreateEaOZipArchiveService
{
    /// <summary>
    /// Returns a ZIP archive with the specified files in AES256 / PasswordAndCredentials encryption
    /// </summary>
    /// <param name="content">File name and file content for the zip archive</param>
    /// <param name="secret">Secret</param>
    Task<byte[]> GetAsync(Dictionary<string, byte[]> content, string secret, CancellationToken cancellationToken);
}
