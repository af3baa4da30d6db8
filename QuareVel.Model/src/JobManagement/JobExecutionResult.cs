/*
 * Bit flags for the outcome of a job run, one bit per member from Successfully (1) to Canceled
 * (1024), so one value can carry several outcomes at once.
 */
using System;

namespace QuareVel.JobManagement
{
    /// <summary>
    /// Outcomes combine, e.g. Successfully | Warning = 5. Empty is 0, so HasFlag(Empty) is always
    /// true.
    /// </summary>
    [Flags]
    public enum JobExecutionResult
    {
        Empty                     = 0,
        Successfully              = 1 << 0,
        Failure                   = 1 << 1,
        Warning                   = 1 << 2,
        InsufficientPermission    = 1 << 3,
        DependencyExecutionFailure = 1 << 4,
        JobRequiresExecutionManually = 1 << 5,
        CriticalFailure            = 1 << 6,
        NoAutomaticExecution       = 1 << 7,
        ForcedRun                  = 1 << 8,
        NotRequired                = 1 << 9,
        /// <summary>
        /// Canceled is the highest bit, 1024; all eleven bits set together give 2047.
        /// </summary>
        Canceled                   = 1 << 10
    }
}
