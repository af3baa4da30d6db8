/*
 * Reads a whole file into a byte array, first asking the injected operations service whether the
 * file exists. Blank names and files reported as absent yield an empty array instead of an
 * exception. Read failures are logged and then rethrown.
 */
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.FileSystem.Windows.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.IO;

namespace QuareVel.FileSystem.Windows.Services
{
  /// <summary>
  /// The load file content service implementation.
  /// </summary>
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
  internal class LoadFileContentService : ILoadFileContentService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
  {
    private readonly ILogger _logger;
    private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;

    /// <summary>
    /// The default constructor.
    /// </summary>
    /// <param name="logFactoryService">A log factory service.</param>
    /// <param name="fileSystemOperationsService">A file system operations service.</param>
    /// <exception cref="ArgumentNullException">If fileSystemOperationsService is null.</exception>
    public LoadFileContentService(ILogFactoryService logFactoryService, IProvideFileSystemOperationsService fileSystemOperationsService)
    {
      _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));

      _logger = logFactoryService.Create(FileSystemConst.FileSystemLoggerName);
    }

    /// <inheritdoc/>
    public byte[] Load(string fileName)
    {
      // This empty array is also the result for blank or absent names, so an existing empty file
      // and a missing file both produce a zero-length array.
      byte[] result = System.Array.Empty<byte>();

      if (string.IsNullOrWhiteSpace(fileName) ||
          !_fileSystemOperationsService.DoesFileExist(fileName))
      {
        return result;
      }

      try
      {
        result = File.ReadAllBytes(fileName);
      }
      catch (Exception ex)
      {
        _logger.Error(ex, $"Failure while reading content of \"{fileName}\".");

        // A bare throw keeps the original exception and its stack trace after logging.
        throw;
      }

      return result;
    }
  }
}
