/*
 * Job execution status: Empty is 0, and Executed is bit 0 (value 1).
 */
namespace QuareVel.JobManagement
{
    public enum JobExecutionStatus
    {
        Empty = 0,
        Executed = 1 << 0,
    }
}
