/*
 * Exposes the static file-system helper as an injectable service. Each member forwards its
 * arguments unchanged and returns the helper's result, so the rules for empty names, existence and
 * exceptions are the helper's.
 */
using QuareVel.FileSystem.Helper;
using QuareVel.Infrastructure.FileSystem.Contracts;
using System;

namespace QuareVel.FileSystem.Services
{
    public class FileSystemOperationService : IProvideFileSystemOperationsService
    {
        public bool IsFileNameValid(string fileName)
        {
            return FileSystemHelper.IsFileNameValid(fileName);
        }


        /// <summary>
        /// Returns true for an existing directory as well as a file, and returns false instead of
        /// throwing when the path is empty, access is denied or the check fails.
        /// </summary>
        public bool DoesFileExist(string fileName)
        {
            return FileSystemHelper.DoesFileExist(fileName);
        }


        /// <summary>
        /// An empty destination throws, an empty source is ignored and a missing source throws
        /// FileNotFoundException; the copy keeps the source file name and does not overwrite an
        /// existing target.
        /// </summary>
        public void CopyFile(string fileName, string destinationFolder)
        {
            FileSystemHelper.CopyFile(fileName, destinationFolder);
        }


        public void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true)
        {
            FileSystemHelper.DeleteFile(fileName, throwExceptionIfFileDoesNotExist);
        }


        /// <summary>
        /// Produces the pattern yyyyMMdd-HHmmss-fff, with no extension.
        /// </summary>
        public string BuildFileName(DateTime dateTime)
        {
            return FileSystemHelper.GetDateFileName(dateTime);
        }


        public bool IsDirectoryNameValid(string directoryName)
        {
            return FileSystemHelper.IsFileNameValid(directoryName);
        }


        public bool DoesFolderExist(string folderName)
        {
            return FileSystemHelper.DoesFolderExist(folderName);
        }


        public void CreateFolder(string folderName)
        {
            FileSystemHelper.CreateFolder(folderName);
        }


        public void CheckAndCreateFolder(string folderName)
        {
            FileSystemHelper.CheckAndCreateFolder(folderName);
        }
    }
}
