/*
 * Contract for file and folder operations. It covers validity and existence checks, copying,
 * deleting, creating folders, and building a file name from a DateTime.
 */
namespace QuareVel.Infrastructure.FileSystem.Contracts {
    using System;


    public interface IProvideFileSystemOperationsService {
        bool IsFileNameValid(string fileName);
        bool DoesFileExist(string fileName);
        void CopyFile(string fileName, string destinationFolder);
        void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true);
        string BuildFileName(DateTime dateTime);
        bool IsDirectoryNameValid(string directoryName);
        bool DoesFolderExist(string folderName);
        void CreateFolder(string folderName);
        void CheckAndCreateFolder(string folderName);
    }
}
