/*
 * Two summary codes: 100 for success and 200 for failure.
 */
namespace QuareVel.ANNA.Dto.SystemRecoveryManagement
{
    public enum SystemRecoveryMessageSummary
    {
        DataStoreBackupSuccessfully = 100,
        DataStoreBackupFailed = 200
    }
}
