using System.IO;

namespace QuareVel.FileSystem.Contracts.Services;

public interface IProvideFileSystemOperationsService
{
    bool IsFileNameValid(string fileName);

    /// <summary>
    /// Tells whether the file exists; an existing folder of that name counts as well.
    /// </summary>
    bool DoesFileExist(string fileName);

    /// <summary>
    /// Copies the file into the destination folder under its own name, overwriting a file
    /// there.
    /// </summary>
    void CopyFile(string fileName, string destinationFolder);

    Task CopyFileAsync(string fileName, string destinationFolder, CancellationToken cancellationToken);

    void MoveFile(string origin, string target);

    void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true);

    /// <summary>
    /// Builds a file name of the form YYYYMMDD-HHmmss-fff from the timestamp.
    /// </summary>
    string BuildFileName(DateTime dateTime);

    /// <summary>
    /// Adds the attributes to the file's current ones; false if that failed.
    /// </summary>
    bool SetFileAttributes(string fileName, FileAttributes fileAttributes);

    bool IsDirectoryNameValid(string directoryName);

    bool DoesFolderExist(string folderName);

    void CreateFolder(string folderName);

    void CheckAndCreateFolder(string folderName);

    /// <summary>
    /// Lists the files of the folder, without its subfolders; no pattern lists all.
    /// </summary>
    IEnumerable<string> GetFileNames(string folderName, string searchPattern = null);

    string GetDirectoryName(string fileName);
}
