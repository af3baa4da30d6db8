namespace QuareVel.JobManagement
{
    /// <summary>
    /// Explicit, spaced values; Empty is 0.
    /// </summary>
    public enum JobExecutionType
    {
        Empty = 0,
        LowLevelMaintenance = 100,
        ApplicationMaintenance = 150,
        FixIssue26563Data = 26563,
    }
}
