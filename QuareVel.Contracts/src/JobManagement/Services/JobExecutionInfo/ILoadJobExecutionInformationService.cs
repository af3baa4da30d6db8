/*
 * Declares fetching the latest JobExecutionInformation for a job signature and version string,
 * wrapped in a DtoBusinessResultEntity, in blocking and cancellable forms.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;

namespace QuareVel.JobManagement.Services.JobExecutionInfo;

public interface ILoadJobExecutionInformationService
{
    DtoBusinessResultEntity<JobExecutionInformation> LoadLatest(Guid jobSignature, string jobVersion);
    Task<DtoBusinessResultEntity<JobExecutionInformation>> LoadLatestAsync(Guid jobSignature, string jobVersion, CancellationToken cancellationToken);
}
