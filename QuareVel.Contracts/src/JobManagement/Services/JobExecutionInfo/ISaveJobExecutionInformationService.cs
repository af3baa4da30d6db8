/*
 * Declares persisting a batch of JobExecutionInformation in one call, blocking or as a cancellable
 * task, with no result returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JobManagement.Services.JobExecutionInfo;

public interface ISaveJobExecutionInformationService
{
    void Save(IEnumerable<JobExecutionInformation> jobExecutionInformationList);
    Task SaveAsync(IEnumerable<JobExecutionInformation> jobExecutionInformationList, CancellationToken cancellationToken);
}
