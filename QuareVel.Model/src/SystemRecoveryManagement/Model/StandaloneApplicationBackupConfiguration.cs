/*
 * Holds backup settings that start with backup off, no folder set and a confirmation before a
 * backup starts.
 */
namespace QuareVel.SystemRecoveryManagement.Model;

public class StandaloneApplicationBackupConfiguration
{
    public bool IsBackupActive { get; set; }

    public string BackupFolder { get; set; }

    public bool ConfirmStartBackup { get; set; }

    public StandaloneApplicationBackupConfiguration()
    {
        this.IsBackupActive = false;
        this.BackupFolder = null;
        this.ConfirmStartBackup = true;
    }
}
