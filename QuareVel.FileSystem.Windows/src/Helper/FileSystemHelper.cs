using QuareVel.FileSystem.Windows.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Threading.Tasks;

namespace QuareVel.FileSystem.Windows.Helper
{
  /// <summary>
  /// A helper class for the file system.
  /// </summary>
  internal static class FileSystemHelper
  {
    /// <summary>
    /// Checks wheter the given full filename or directory name exists.
    /// </summary>
    /// <param name="fileName">The full file name.</param>
    /// <returns>True, if the file exsits, otherwise false.</returns>
    public static bool DoesFileExist(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return false;
      }

      try
      {
        // Demand runs before the existence checks, so a name without access rights reads as not
        // existing.
        FileIOPermission fileIOPermission = new FileIOPermission(FileIOPermissionAccess.AllAccess, fileName);

        // Do we have the access rights
        try
        {
          fileIOPermission.Demand();
        }
        catch (SecurityException)
        {
          // not enough rights
          return false;
        }

        // Check whether the file exists or not
        if (File.Exists(fileName))
        {
          return true;
        }

        // Check whether the file is a directory
        if (Directory.Exists(fileName))
        {
          // A directory also counts as an existing file here, so callers can get true for a folder
          // path.
          return true;
        }
      }
      catch (Exception)
      {
        // Any other failure, such as a malformed path, is reported as not existing instead of
        // being thrown.
        return false;
      }

      return false;
    }

    /// <summary>
    /// Checks whether a folder exists or not.
    /// </summary>
    /// <param name="folderName">The full folder name.</param>
    /// <returns>True, if the folder exists, otherwise false.</returns>
    public static bool DoesFolderExist(string folderName)
    {
      if (string.IsNullOrEmpty(folderName))
      {
        return false;
      }

      try
      {
        FileIOPermission fileIOPermission = new FileIOPermission(FileIOPermissionAccess.AllAccess, folderName);

        // Do we have the access rights
        try
        {
          fileIOPermission.Demand();
        }
        catch (SecurityException)
        {
          // not enough rights
          return false;
        }

        // Check whether the folder exists or not
        if (Directory.Exists(folderName))
        {
          return true;
        }
      }
      catch (Exception)
      {
        return false;
      }

      return false;
    }

    /// <summary>
    /// Creates the given folder if it does not exist.
    /// </summary>
    /// <param name="folderName">The full folder name.</param>
    public static void CreateFolder(string folderName)
    {
      if (string.IsNullOrEmpty(folderName) || DoesFolderExist(folderName))
      {
        return;
      }

      // Missing parent folders are created as well.
      Directory.CreateDirectory(folderName);
    }

    /// <summary>
    /// Copys a file into the destination folder.
    /// </summary>
    /// <param name="fileName">The full file name.</param>
    /// <param name="destinationFolder">The destination folder.</param>
    public static void CopyFile(string fileName, string destinationFolder)
    {
      // The destination is checked before the source, so a missing destination throws even when
      // the source name is empty.
      if (string.IsNullOrEmpty(destinationFolder))
      {
        throw new ArgumentNullException(nameof(destinationFolder));
      }

      // An empty source name is silently ignored, not reported.
      if (string.IsNullOrEmpty(fileName))
      {
        return;
      }

      if (!DoesFileExist(fileName))
      {
        throw new FileNotFoundException(string.Format(Resource.FileSystemHelper_FileMissing, fileName));
      }

      // The copy keeps the source file name; only the folder part changes.
      string destinationFilename = Path.Combine(destinationFolder, new FileInfo(fileName).Name);

      // An existing file of the same name in the destination is overwritten.
      File.Copy(fileName, destinationFilename, true);
    }

    /// <summary>
    /// An asynchronous task, which copys a file into the destination folder.
    /// </summary>
    /// <param name="fileName">The full file name.</param>
    /// <param name="destinationFolder">The destination folder.</param>
    /// <param name="cancellationToken">A cancellation  token.</param>
    public static async Task CopyFileAsync(string fileName, string destinationFolder, System.Threading.CancellationToken cancellationToken)
    {
      if (string.IsNullOrEmpty(destinationFolder))
      {
        throw new ArgumentNullException(nameof(destinationFolder));
      }

      if (string.IsNullOrEmpty(fileName))
      {
        return;
      }

      if (!DoesFileExist(fileName))
      {
        throw new FileNotFoundException(string.Format(Resource.FileSystemHelper_FileMissing, fileName));
      }

      string destinationFilename = Path.Combine(destinationFolder, new FileInfo(fileName).Name);
      // Both streams are opened for asynchronous, sequential access so the copy does not block a
      // thread on I/O.
      var options = FileOptions.Asynchronous | FileOptions.SequentialScan;
      // 65536 bytes is used both as the stream buffer and as the copy chunk size.
      const int BufferSize = 65536;

      using (var sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, BufferSize, options))
      using (var destinationStream = new FileStream(destinationFilename, FileMode.Create, FileAccess.Write, FileShare.None, BufferSize, options))
      {
        // On cancellation the target is left partly written; nothing here removes it.
        await sourceStream.CopyToAsync(destinationStream, BufferSize, cancellationToken).ConfigureAwait(false);
      }
    }

    /// <summary>
    /// Moves a file into the destination folder.
    /// </summary>
    /// <param name="origin">The origin file name.</param>
    /// <param name="target">The target filename including the folder.</param>
    public static void MoveFile(string origin, string target)
    {
      if (string.IsNullOrEmpty(target))
      {
        throw new ArgumentNullException(nameof(target));
      }

      // A missing or inaccessible source is ignored without an error.
      if (!DoesFileExist(origin))
      {
        // do nothing
        return;
      }

      // File.Move throws if the target already exists, since no overwrite flag is passed.
      File.Move(origin, target);
    }

    /// <summary>
    /// Deletes a file, which was passed.
    /// </summary>
    /// <param name="fileName">The full file which should be deleted.</param>
    /// <param name="throwExceptionIfFileDoesNotExist">Whether an exception should be thrown if the file does not exist.</param>
    public static void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return;
      }

      // A folder path passes this check, and File.Delete then fails on it.
      if (DoesFileExist(fileName))
      {
        File.Delete(fileName);

        return;
      }

      // With the flag cleared, a missing file is a silent no-op.
      if (throwExceptionIfFileDoesNotExist)
      {
        throw new FileNotFoundException(string.Format(Resource.FileSystemHelper_FileMissing, fileName));
      }
    }

    /// <summary>
    /// Checks whether the given directory name is valid.
    /// </summary>
    /// <param name="directoryName">The full directory name which should be checked.</param>
    /// <returns>True, if the directory name is valid, otherwise false.</returns>
    public static bool IsDirectoryNameValid(string directoryName)
    {
      if (string.IsNullOrEmpty(directoryName))
      {
        return false;
      }

      // Only invalid path characters are rejected; characters invalid in a bare file name, such as
      // a wildcard, pass.
      if (directoryName.IndexOfAny(Path.GetInvalidPathChars()) < 0)
      {
        // no invalid characters inside
        return true;
      }

      return false;
    }

    /// <summary>
    /// Checks whether the given filename if valid.
    /// </summary>
    /// <param name="fileName">The full filename which should be checked.</param>
    /// <returns>True, if the filename is valid, otherwise false.</returns>
    public static bool IsFileNameValid(string fileName)
    {
      if (string.IsNullOrWhiteSpace(fileName))
      {
        return false;
      }

      char[] invalidCharacters = Path.GetInvalidPathChars();

      if (fileName.IndexOfAny(invalidCharacters) < 0)
      {
        // no invalid characters inside
        return true;
      }

      return false;
    }

    /// <summary>
    /// Returns the date and time as string.
    /// </summary>
    /// <param name="dateTime">The date and time which should be used.</param>
    /// <returns>The date and time as string in this form YYYYMMDD-HHmmss-fff.</returns>
    public static string GetDateFileName(DateTime dateTime)
    {
      // Each part is zero-padded, e.g. 5 Mar 2024 14:07:09.042 gives "20240305-140709-042", so
      // names sort by time.
      string result = $"{dateTime:yyyy}{dateTime:MM}{dateTime:dd}-{dateTime:HH}{dateTime:mm}{dateTime:ss}-{dateTime:fff}";

      return result;
    }

    /// <summary>
    /// Checks whether the given folder exists. If not it will be created.
    /// </summary>
    /// <param name="folderName">The folder name.</param>
    /// <exception cref="ArgumentNullException">If folderName is null.</exception>
    public static void CheckAndCreateFolder(string folderName)
    {
      if (string.IsNullOrEmpty(folderName))
      {
        throw new ArgumentNullException(nameof(folderName));
      }

      // The folder is checked again inside CreateFolder, so this outer check only saves a call.
      if (!DoesFolderExist(folderName))
      {
        CreateFolder(folderName);
      }
    }

    /// <summary>
    /// Returns the directory name of the file.
    /// </summary>
    /// <param name="fileName">A file name.</param>
    /// <returns>The directory name.</returns>
    public static string GetDirectoryName(string fileName)
    {
      // Returns null for a root path or null input, and an empty string for a name without a
      // folder part.
      string result = Path.GetDirectoryName(fileName);

      return result;
    }

    /// <summary>
    /// Returns all file names within the current directory for the given search pattern.
    /// </summary>
    /// <param name="directoryName">A directory name.</param>
    /// <param name="fileSearchPattern">A file search pattern.</param>
    /// <param name="searchOption">A search option. Standard is search within the top paths.</param>
    /// <returns>An enumerable of file names.</returns>
    public static IEnumerable<string> GetDirectoryFiles(string directoryName, string fileSearchPattern = null, SearchOption searchOption = SearchOption.TopDirectoryOnly)
    {
      string[] result = null;

      if (!string.IsNullOrEmpty(fileSearchPattern))
      {
        // Directory.GetFiles fills the array before returning, so the whole listing is read at
        // once.
        result = Directory.GetFiles(directoryName, fileSearchPattern, searchOption);
      }
      else
      {
        result = Directory.GetFiles(directoryName, "*", searchOption);
      }

      return result;
    }
  }
}
