/*
 * 100 stands alone for a missing backup folder; the 500, 600 and 700 blocks each pair success at
 * offset 0 with failure at offset 1.
 */
namespace QuareVel.ANNA.Dto.SystemRecoveryManagement
{
    public enum SystemRecoveryMessageCategory
    {
        DataStoreBackupFolderMissing = 100,
        PatientAndTestDataStoreBackedUpSuccessfully = 500,
        PatientAndTestDataStoreBackupFailed = 501,
        ConfigurationDataStoreBackedUpSuccessfully = 600,
        ConfigurationDataStoreBackupFailed = 601,
        AuditTrailDataStoreBackedUpSuccessfully = 700,
        AuditTrailDataStoreBackupFailed = 701
    }
}
