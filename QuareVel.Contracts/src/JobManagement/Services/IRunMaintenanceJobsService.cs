/*
 * Declares running maintenance jobs at low level, at application level, or for one job signature.
 * Each call takes a forceRun flag and returns results keyed by Guid.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JobManagement.Services;

public interface IRunMaintenanceJobsService
{
    Task<Dictionary<Guid, JobExecutionInformation>> RunLowLevelMaintenanceAsync(bool forceRun, CancellationToken cancellationToken);
    Task<Dictionary<Guid, JobExecutionInformation>> RunApplicationMaintenanceAsync(bool forceRun, CancellationToken cancellationToken);
    Task<Dictionary<Guid, JobExecutionInformation>> RunMaintenanceAsync(bool forceRun, Guid jobSignature, CancellationToken cancellationToken);
}
