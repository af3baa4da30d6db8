/*
 * Job kinds by code; the last member is another name for ApplicationMaintenance, 150.
 */
namespace QuareVel.JobManagement
{
    public enum JobExecutionType
    {
        Empty = 0,
        LowLevelMaintenance = 100,
        ApplicationMaintenance = 150,
        FixIssue26563Data = ApplicationMaintenance,
    }
}
