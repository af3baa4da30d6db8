/*
 * Writes a byte array to a file, creating it or replacing any existing content, after rejecting
 * blank names, null content and empty content. Write failures are logged and then rethrown.
 */
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.FileSystem.Windows.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.IO;

namespace QuareVel.FileSystem.Windows.Services
{
  /// <summary>
  /// The save file content service implementation.
  /// </summary>
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
  internal class SaveFileContentService : ISaveFileContentService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
  {
    private readonly ILogger _logger;

    /// <summary>
    /// The default constructor.
    /// </summary>
    /// <param name="logFactoryService">A log factory service.</param>
    public SaveFileContentService(ILogFactoryService logFactoryService)
    {
      _logger = logFactoryService.Create(FileSystemConst.FileSystemLoggerName);
    }

    /// <inheritdoc/>
    public void Save(string fileName, byte[] content)
    {
      if (string.IsNullOrWhiteSpace(fileName))
      {
        // Whitespace-only names are treated like null and also raise ArgumentNullException.
        throw new ArgumentNullException(nameof(fileName));
      }

      if (content == null)
      {
        throw new ArgumentNullException(nameof(content));
      }

      if (content.Length == 0)
      {
        // A zero-length array is rejected, so this service never writes an empty file.
        throw new ArgumentOutOfRangeException(nameof(content));
      }

      try
      {
        File.WriteAllBytes(fileName, content);
      }
      catch (Exception ex)
      {
        _logger.Error(ex, $"Failure while reading content of \"{fileName}\".");

        // A bare throw preserves the original stack trace for the caller.
        throw;
      }
    }
  }
}
