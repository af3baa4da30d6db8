/*
 * Job summary codes that pair a success value and a failure value per maintenance kind, in steps
 * of ten from 10 to 60.
 */
namespace QuareVel.JobManagement.MessageHub
{
    public enum JobMessageSummary
    {
        Empty = 0,
        LowLevelMaintenanceExecutionSuccessfully = 10,
        LowLevelMaintenanceExecutionFailed = 20,
        HighLevelMaintenanceExecutionSuccessfully = 30,
        HighLevelMaintenanceExecutionFailed = 40,
        ManualMaintenanceExecutionSuccessfully = 50,
        ManualMaintenanceExecutionFailed = 60,
        /// <summary>
        /// NoJobsExecuted is 3, below all the paired codes.
        /// </summary>
        NoJobsExecuted = 3
    }
}
