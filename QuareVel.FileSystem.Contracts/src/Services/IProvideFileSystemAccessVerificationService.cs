/*
 * Answers whether a named directory may be written to, or a named file read, executed, deleted,
 * modified or fully controlled, each as one yes-or-no check.
 */
namespace QuareVel.FileSystem.Contracts.Services;

public interface IProvideFileSystemAccessVerificationService
{
    bool HasDirectoryWritePermission(string directoryName);

    bool HasFileWritePermission(string fileName);

    bool HasFileReadPermission(string fileName);

    bool HasFileReadAndExecutePermission(string fileName);

    bool HasFileDeletePermission(string fileName);

    bool HasFileModifyPermission(string fileName);

    bool HasFileFullPermission(string fileName);
}
