/*
 * Contract that attempts an application backup and reports success as a bool, synchronously or
 * asynchronously.
 */
namespace QuareVel.SystemRecoveryManagement.Contracts;

public interface IApplicationBackupService
{
    bool TryBackup();

    Task<bool> TryBackupAsync(CancellationToken cancellationToken);
}
