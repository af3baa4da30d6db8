using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Permissions;

namespace QuareVel.FileSystem.Helper
{
    /// <summary>
    /// Class module providing FileSystemHelper specific methods.
    /// </summary>
    internal static class FileSystemHelper
    {
        /// <summary>
        /// Checks whether a specified file does exist.
        /// </summary>
        /// <param name="fileName">File in question.</param>
        /// <returns><c>True</c>, if it exists.</returns>
        public static bool DoesFileExist(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return false;

            // Any failure, including a denied permission demand or a malformed path, is reported
            // as "does not exist" rather than thrown.
            try
            {
                // The demand covers read, write, append and path discovery, so a path the caller
                // may only read counts as missing.
                FileIOPermission fiop = new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write | FileIOPermissionAccess.Append | FileIOPermissionAccess.PathDiscovery, fileName);

                try
                {
                    fiop.Demand();
                }
                catch (SecurityException)
                {
                    return false;
                }

                if (File.Exists(fileName))
                    return true;

                // A directory path also counts as an existing file here, so callers such as
                // DeleteFile or CopyFile may be handed a folder.
                if (Directory.Exists(fileName))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }


        /// <summary>
        /// Checks whether a specified folder does exist.
        /// </summary>
        /// <param name="folderName">Folder in question.</param>
        /// <returns><c>True</c>, when it exists.</returns>
        public static bool DoesFolderExist(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
                return false;

            try
            {
                FileIOPermission fiop = new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write | FileIOPermissionAccess.Append | FileIOPermissionAccess.PathDiscovery, folderName);

                try
                {
                    fiop.Demand();
                }
                catch (SecurityException)
                {
                    return false;
                }

                if (Directory.Exists(folderName))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }


        /// <summary>
        /// Create a new folder.
        /// </summary>
        /// <param name="folderName">Name of folder.</param>
        public static void CreateFolder(string folderName)
        {
            // Empty names are silently ignored rather than rejected.
            if (string.IsNullOrEmpty(folderName))
                return;

            // Directory.CreateDirectory also creates missing parent folders.
            if (DoesFolderExist(folderName))
                return;

            Directory.CreateDirectory(folderName);
        }



        /// <summary>
        /// Copy file to a destination folder.
        /// </summary>
        /// <param name="fileName">File to be copied.</param>
        /// <param name="destinationFolder">Destination of source file.</param>
        public static void CopyFile(string fileName, string destinationFolder)
        {
            if (string.IsNullOrEmpty(destinationFolder))
                throw new ArgumentNullException(nameof(destinationFolder));

            if (string.IsNullOrEmpty(fileName))
                return;

            if (!DoesFileExist(fileName))
                throw new System.IO.FileNotFoundException(string.Format(Resource.FileSystemHelper_FileMissing, fileName));

            // Only the file name part is kept, so the copy lands directly in the destination
            // folder.
            string destinationFile = System.IO.Path.Combine(destinationFolder, new FileInfo(fileName).Name);
            // No overwrite flag is passed, so an existing file of the same name in the destination
            // makes the copy throw.
            System.IO.File.Copy(fileName, destinationFile);
        }


        /// <summary>
        /// Delete a file in the file system.
        /// </summary>
        /// <param name="fileName">FileName in question.</param>
        /// <param name="throwExceptionIfFileDoesNotExist">If an exception shall be thrown when fileName does not exists.</param>
        public static void DeleteFile(string fileName, bool throwExceptionIfFileDoesNotExist = true)
        {
            if (string.IsNullOrEmpty(fileName))
                return;

            // Deletes only when the path passes the existence and permission check; a denied path
            // is treated as missing.
            if (DoesFileExist(fileName))
                System.IO.File.Delete(fileName);
            else
            {
                // With throwing disabled, a missing file is a no-op.
                if (throwExceptionIfFileDoesNotExist)
                    throw new System.IO.FileNotFoundException(string.Format(Resource.FileSystemHelper_FileMissing, fileName));
            }
        }


        /// <summary>
        /// Check for DirectorynName validity.
        /// </summary>
        /// <param name="directoryName">DirectoryName to be checked.</param>
        /// <returns>TRUE if DirectoryName) is valid.</returns>
        public static bool IsDirectoryNameValid(String directoryName)
        {
            if (string.IsNullOrEmpty(directoryName))
                return false;

            // Only invalid path characters are checked, so separators and wildcard characters are
            // accepted.
            if (directoryName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0)
                return true;

            return false;
        }


        /// <summary>
        /// Check for filename validity.
        /// </summary>
        /// <param name="fileName">Filename to be checked.</param>
        /// <returns><c>TRUE</c> if FileName is valid.</returns>
        public static bool IsFileNameValid(String fileName)
        {
            // Unlike the directory check, whitespace-only names are rejected; path separators
            // still pass, so full paths count as valid.
            if (string.IsNullOrWhiteSpace(fileName))
                return false;

            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            if (fileName.IndexOfAny(invalidPathChars) < 0)
                return true;

            return false;
        }


        /// <summary>
        /// Get datetime filename from a system time.
        /// </summary>
        /// <param name="dateTime">Date & time attribute to be converted.</param>
        /// <returns>Filename of date-time format.</returns>
        public static string GetDateFileName(DateTime dateTime)
        {
            // Uses 24-hour time with milliseconds; two calls within the same millisecond produce
            // the same name.
            string fileName = string.Format("{0:yyyy}{0:MM}{0:dd}-{0:HH}{0:mm}{0:ss}-{0:fff}", dateTime);
            return fileName;
        }


        /// <summary>
        /// Check and create folder if does not exist.
        /// </summary>
        /// <param name="folderName">Name of folder.</param>
        public static void CheckAndCreateFolder(string folderName)
        {
            // A folder appearing between the check and the create is harmless because creating an
            // existing folder does not fail.
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException(nameof(folderName));

            if (!DoesFolderExist(folderName))
                CreateFolder(folderName);
        }
    }
}
