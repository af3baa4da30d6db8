/*
 * Exposes file and folder operations by forwarding most calls to the static FileSystemHelper. Its
 * own additions are a logger, which is created once in the constructor and used only by
 * SetFileAttributes, and an extra blank-name check for folders. SetFileAttributes reports failure
 * through its return value, while the other members let helper exceptions reach the caller.
 */
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.FileSystem.Windows.Helper;
using QuareVel.FileSystem.Windows.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace QuareVel.FileSystem.Windows.Services
{
  /// <summary>
  /// The file system operation service implementation.
  /// </summary>
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
  internal class FileSystemOperationService : IProvideFileSystemOperationsService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
  {
    private readonly ILogger _logger;

    /// <summary>
    /// The default constructor.
    /// </summary>
    /// <param name="logFactoryService">A log factory service.</param>
    /// <exception cref="ArgumentNullException">If logFactoryService is null.</exception>
    public FileSystemOperationService(ILogFactoryService logFactoryService)
    {
      if (logFactoryService == null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _logger = logFactoryService.Create(FileSystemConst.FileSystemLoggerName);
    }

    /// <inheritdoc/>
    public bool IsFileNameValid(string fileName)
    {
      return FileSystemHelper.IsFileNameValid(fileName);
    }

    /// <inheritdoc/>
    public bool DoesFileExist(string fileName)
    {
      // The helper also returns true for an existing directory. It returns false rather than
      // throwing when the permission demand or any other check fails.
      return FileSystemHelper.DoesFileExist(fileName);
    }

    /// <inheritdoc/>
    public void CopyFile(string fileName, string destinationFolder)
    {
      // Overwrites a file of the same name in the destination. An empty source name does nothing,
      // while a missing source raises FileNotFoundException.
      FileSystemHelper.CopyFile(fileName, destinationFolder);
    }

    /// <inheritdoc/>
    public async Task CopyFileAsync(string fileName, string destinationFolder, System.Threading.CancellationToken cancellationToken)
    {
      await FileSystemHelper.CopyFileAsync(fileName, destinationFolder, cancellationToken);
    }

    /// <inheritdoc/>
    public void MoveFile(string origin, string target)
    {
      FileSystemHelper.MoveFile(origin, target);
    }

    /// <inheritdoc/>
    public void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true)
    {
      FileSystemHelper.DeleteFile(fileName, throwExceptionIfFileDoesNotExist);
    }

    /// <summary>
    /// Builds a file name based on the given timestamp.
    /// </summary>
    /// <param name="dateTime">The timestamp which should be used as file name.</param>
    /// <returns>The file name specified with the given time stamp.</returns>
    public string BuildFileName(DateTime dateTime)
    {
      // The format is yyyyMMdd-HHmmss-fff, so a time of 09:05:03.007 contributes 090503-007 after
      // the date part.
      return FileSystemHelper.GetDateFileName(dateTime);
    }

    /// <inheritdoc/>
    public bool SetFileAttributes(string fileName, FileAttributes fileAttributes)
    {
      try
      {
        var currentFileAttributes = File.GetAttributes(fileName);
        // Bitwise OR only adds flags: a ReadOnly file given Hidden becomes ReadOnly | Hidden, and
        // no existing flag can be cleared through this method.
        var newFileAttributes = currentFileAttributes | fileAttributes;

        File.SetAttributes(fileName, newFileAttributes);
      }
      catch (Exception ex)
      {
        // Any failure, such as a missing file or denied access, is logged and turned into false.
        _logger.Error(ex, "Failure while setting file attributes.");

        return false;
      }

      return true;
    }

    /// <inheritdoc/>
    public bool IsDirectoryNameValid(string directoryName)
    {
      // Uses the file name check, which rejects null, empty or whitespace-only names and any name
      // containing a character from Path.GetInvalidPathChars.
      return FileSystemHelper.IsFileNameValid(directoryName);
    }

    /// <inheritdoc/>
    public bool DoesFolderExist(string folderName)
    {
      // The helper only rejects null or empty names, so whitespace-only names are filtered out
      // here first.
      if (string.IsNullOrWhiteSpace(folderName))
      {
        return false;
      }

      return FileSystemHelper.DoesFolderExist(folderName);
    }

    /// <inheritdoc/>
    public void CreateFolder(string folderName)
    {
      FileSystemHelper.CreateFolder(folderName);
    }

    /// <inheritdoc/>
    public void CheckAndCreateFolder(string folderName)
    {
      FileSystemHelper.CheckAndCreateFolder(folderName);
    }

    /// <inheritdoc/>
    public IEnumerable<string> GetFileNames(string folderName, string searchPattern = null)
    {
      // Searches only the top directory; the helper replaces a null or empty pattern with "*".
      return FileSystemHelper.GetDirectoryFiles(folderName, searchPattern, SearchOption.TopDirectoryOnly);
    }

    /// <inheritdoc/>
    public string GetDirectoryName(string fileName)
    {
      return FileSystemHelper.GetDirectoryName(fileName);
    }
  }
}
