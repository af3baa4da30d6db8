/*
 * Declares a job that exposes its JobInformation and a cancellable run, plus a separate interface
 * with a write-only CanRun delegate.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JobManagement.Services;

public interface IProvideAsyncJobService
{
    JobInformation JobInformation { get; }
    Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken);
}

public interface IProvideAsyncGuardedJobService
{
    Func<bool> CanRun { set; }
}
