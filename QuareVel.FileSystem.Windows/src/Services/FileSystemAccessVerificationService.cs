/*
 * Implements the access verification contract by answering every permission query with true, so
 * each check passes for any path, including null or empty ones, and no file system or security API
 * is consulted.
 */
using QuareVel.FileSystem.Contracts.Services;

namespace QuareVel.FileSystem.Windows.Services
{
  /// <summary>
  /// The file system access verification service implementation.
  /// </summary>
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
  internal class FileSystemAccessVerificationService : IProvideFileSystemAccessVerificationService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
  {
    /// <inheritdoc/>
    public bool HasDirectoryWritePermission(string directoryName)
    {
      // The directory name is not inspected; the result is the same for every input.
      return true;
    }

    /// <inheritdoc/>
    public bool HasFileWritePermission(string fileName)
    {
      return true;
    }

    /// <inheritdoc/>
    public bool HasFileReadPermission(string fileName)
    {
      return true;
    }

    /// <inheritdoc/>
    public bool HasFileReadAndExecutePermission(string fileName)
    {
      return true;
    }

    /// <inheritdoc/>
    public bool HasFileDeletePermission(string fileName)
    {
      return true;
    }

    /// <inheritdoc/>
    public bool HasFileModifyPermission(string fileName)
    {
      return true;
    }

    /// <inheritdoc/>
    public bool HasFileFullPermission(string fileName)
    {
      // Like the other members, this reports full permission whatever file name is passed.
      return true;
    }
  }
}
