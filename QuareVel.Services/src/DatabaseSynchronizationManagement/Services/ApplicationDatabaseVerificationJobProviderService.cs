/*
 * Runs the application database synchronization check as an automatically executed background job.
 * The constructor builds one fixed JobInformation, and each RunAsync call wraps it in a new
 * JobExecutionInformation. It then awaits the verification service and ORs a single outcome flag
 * into that object's Result. Across runs, the class keeps only the logger and the job description.
 */
namespace QuareVel.DatabaseSynchronizationManagement.Services;

using System;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.DatabaseSynchronizationManagement.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Services;

/// <summary>
/// Background job that runs the application database synchronization check and reports the outcome
/// as job result flags.
/// </summary>
internal class ApplicationDatabaseVerificationJobProviderService : IProvideAsyncJobService
{
    private readonly ILogger _logger;
    private readonly IVerifyApplicationDatabaseSynchronizationService _applicationDatabaseSyncService;

    public ApplicationDatabaseVerificationJobProviderService(ILogFactoryService logFactoryService,
        IVerifyApplicationDatabaseSynchronizationService applicationDatabaseSyncService)
    {
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _applicationDatabaseSyncService = applicationDatabaseSyncService ?? throw new ArgumentNullException(nameof(applicationDatabaseSyncService));

        // Built once per instance. The job has no dependencies and no access permissions, and its
        // IsExecutionRequired delegate always returns NotRequired.
        JobInformation = new JobInformation
        {
            Name = ModelResources.DatabaseUpdateJobProviderService_ServiceName,
            Description = ModelResources.DatabaseUpdateJobProviderService_ServiceDescription,
            Signature = Signatures.DataStoreVerificationJob,
            DependencyIds = Array.Empty<Guid>(),
            AccessPermissions = Array.Empty<Guid>(),
            IsExecutionRequired = () => JobRequirementState.NotRequired,
            IsAutomaticExecution = true
        };
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public JobInformation JobInformation { get; }

    /// <summary>
    /// Never throws. A false check maps to Failure, and an exception maps to CriticalFailure after being
    /// logged.
    /// </summary>
    public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
    {
        // A fresh object on every run means flags ORed in by an earlier run cannot leak into this
        // result.
        var executionInformation = new JobExecutionInformation(JobInformation);
        try
        {
            // The token reaches only this call, so a cancellation exception it raises lands in the
            // general catch and is reported as CriticalFailure instead of propagating.
            if (await _applicationDatabaseSyncService.VerifyApplicationDatabasesSynchronizationAsync(cancellationToken))
                executionInformation.Result |= JobExecutionResult.Successfully;
            else
                executionInformation.Result |= JobExecutionResult.Failure;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Unhandled database synchronization failure");
            executionInformation.Result |= JobExecutionResult.CriticalFailure;
        }

        return executionInformation;
    }
}
