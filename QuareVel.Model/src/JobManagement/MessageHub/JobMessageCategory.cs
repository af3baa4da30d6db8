/*
 * Job message categories in bands spaced by tens: 1 for permissions, 10 for success, 20 for
 * failure, 30 to 32 for maintenance update problems, and 40 when nothing is pending.
 */
namespace QuareVel.JobManagement.MessageHub
{
    public enum JobMessageCategory
    {
        Empty = 0,
        InsufficientPermissions = 1,
        JobExecutedSuccessfully = 10,
        JobExecutionFailed = 20,
        RequiredMaintenanceUpdateMissing = 30,
        RequiredMaintenanceUpdateFailedPreviously = 31,
        OptionalMaintenanceUpdateFailedPreviously = 32,
        NoPendingMaintenanceUpdatesAvailable = 40
    }
}
