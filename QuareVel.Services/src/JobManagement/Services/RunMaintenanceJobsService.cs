using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.JobManagement.MessageHub;
using QuareVel.JobManagement.Services.JobExecutionInfo;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.Settings.Contracts.Services;

namespace QuareVel.JobManagement.Services
{
    /// <inheritdoc />
    internal class RunMaintenanceJobsService : IRunMaintenanceJobsService
    {
        #region fields

        /// <summary>
        /// This is shared instance state. Each public run clears it first, so two runs on the same
        /// instance at the same time would see each other's entries.
        /// </summary>
        private readonly Dictionary<Guid, JobExecutionInformation> _executedJobsInformation = new Dictionary<Guid, JobExecutionInformation>();

        private readonly ILoadJobExecutionInformationService _loadJobExecutionInformationService;
        private readonly ILogger _logger;
        private readonly ISaveJobExecutionInformationService _saveJobExecutionInformationService;
        private readonly ITypeResolverService _typeResolverService;
        private readonly ILoadConfigurationService<JobManagementConfiguration> _jobManagementConfigurationLoadService;
        private readonly IVerifyAccessPermissionService _accessPermissionVerificationService;
        private readonly IProvideAccessPermissionTranslationService _accessPermissionTranslationService;
        private readonly IMessagingContainerManagerService _containerManagerService;
        private readonly IProvideSettingsStorage _internalStorageService;
        private JobManagementConfiguration _jobManagementConfiguration;
        private readonly bool _isInitialized;
        private readonly object _initializationLocker = new object();

        #endregion fields

        #region constructors

        /// <inheritdoc />
        public RunMaintenanceJobsService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            ILoadJobExecutionInformationService loadJobExecutionInformationService,
            ISaveJobExecutionInformationService saveJobExecutionInformationService,
            ILoadConfigurationService<JobManagementConfiguration> jobManagementConfigurationLoadService,
            IVerifyAccessPermissionService accessPermissionVerificationService,
            IProvideAccessPermissionTranslationService accessPermissionTranslationService,
            IMessagingContainerManagerService containerManagerService,
            IProvideSettingsStorage internalStorageService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _loadJobExecutionInformationService = loadJobExecutionInformationService ?? throw new ArgumentNullException(nameof(loadJobExecutionInformationService));
            _saveJobExecutionInformationService = saveJobExecutionInformationService ?? throw new ArgumentNullException(nameof(saveJobExecutionInformationService));
            _jobManagementConfigurationLoadService = jobManagementConfigurationLoadService ?? throw new ArgumentNullException(nameof(jobManagementConfigurationLoadService));
            _accessPermissionVerificationService = accessPermissionVerificationService ?? throw new ArgumentNullException(nameof(accessPermissionVerificationService));
            _accessPermissionTranslationService = accessPermissionTranslationService ?? throw new ArgumentNullException(nameof(accessPermissionTranslationService));
            _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
            _internalStorageService = internalStorageService ?? throw new ArgumentNullException(nameof(internalStorageService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion constructors

        #region methods

        /// <inheritdoc />
        public async Task<Dictionary<Guid, JobExecutionInformation>> RunLowLevelMaintenanceAsync(bool forceRun, CancellationToken cancellationToken)
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();
            try
            {
                // Don't move this in the try-catch statement. Initialization errors must be handled by the caller.
                Initialize();

                // Load all jobs with TYPE = JobExecutionType.LowLevelMaintenance
                var lowLevelMaintenanceJobs = _typeResolverService.Resolve<IProvideAsyncJobService[]>(JobExecutionType.LowLevelMaintenance);

                // Clear cached data of previous executions.
                _executedJobsInformation.Clear();

                // Run all jobs
                return await RunAsync(forceRun, lowLevelMaintenanceJobs.ToArray(), JobMessageSummary.LowLevelMaintenanceExecutionSuccessfully, JobMessageSummary.LowLevelMaintenanceExecutionFailed, cancellationToken);
            }
            finally
            {
                // Stop the performance measurement and log the data.
                performanceWatch.Stop();
                // N0 formats with group separators in the current culture, for example 12345 ms
                // becomes "12,345 ms" under en-US.
                _logger.Info($"Low level maintenance jobs took {performanceWatch.ElapsedMilliseconds:N0} ms (async)");
            }
        }

        /// <inheritdoc />
        public async Task<Dictionary<Guid, JobExecutionInformation>> RunApplicationMaintenanceAsync(bool forceRun, CancellationToken cancellationToken)
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();
            try
            {
                // Don't move this in the try-catch statement. Initialization errors must be handled by the caller.
                Initialize();

                // Load all jobs with TYPE = JobExecutionType.ApplicationMaintenance
                var applicationMaintenanceJobs = _typeResolverService.Resolve<IProvideAsyncJobService[]>(JobExecutionType.ApplicationMaintenance);

                // Clear cached data of previous executions.
                _executedJobsInformation.Clear();

                // Run all jobs
                return await RunAsync(forceRun, applicationMaintenanceJobs.ToArray(), JobMessageSummary.HighLevelMaintenanceExecutionSuccessfully, JobMessageSummary.HighLevelMaintenanceExecutionFailed, cancellationToken);
            }
            finally
            {
                // Stop the performance measurement and log the data.
                performanceWatch.Stop();
                _logger.Info($"Application level maintenance jobs took {performanceWatch.ElapsedMilliseconds:N0} ms (async)");
            }
        }

        /// <inheritdoc />
        public async Task<Dictionary<Guid, JobExecutionInformation>> RunMaintenanceAsync(bool forceRun, Guid jobSignature, CancellationToken cancellationToken)
        {
            // Don't move this in the try-catch statement. Initialization errors must be handled by the caller.
            Initialize();

            // Create the result data
            var jobsExecutions = new Dictionary<Guid, JobExecutionInformation>();

            // Clear cached data of previous executions.
            _executedJobsInformation.Clear();

            // Resolve and build the execution graph.
            try
            {
                // Load the requested job.
                var job = _typeResolverService.Resolve<IProvideAsyncJobService>(jobSignature);

                // Load/resolve all dependent jobs.
                var jobsWithDependencies = LoadDependentJobs(job);

                // Create the dependency graph fro the requested job and all dependent jobs.
                var maintenanceGraph = new Digraph<Guid, IProvideAsyncJobService>();
                BuildDependencyMap(jobsWithDependencies, maintenanceGraph);

                // Execute all jobs.
                await RunJobsAsync(maintenanceGraph, forceRun, JobMessageSummary.ManualMaintenanceExecutionSuccessfully, JobMessageSummary.ManualMaintenanceExecutionFailed, cancellationToken);

                // Save the execution results (only if any available)
                var allJobsExecutionResult = _executedJobsInformation.Values.Where(j => j?.Created == DateTime.MinValue).ToList();
                // When every job was skipped by already-set records, nothing is saved and an empty
                // dictionary is returned.
                if (allJobsExecutionResult.Any())
                {
                    // Save the execution results
                    await _saveJobExecutionInformationService.SaveAsync(allJobsExecutionResult, cancellationToken);

                    // Create the service response;
                    jobsExecutions = allJobsExecutionResult.ToDictionary(x => x.Signature, x => x);
                }
            }
            catch (Exception ex)
            {
                // Log the exception
                _logger.Error(ex, $"Failure while running maintenance jobs (async).");
                // The exception is rethrown after logging, so the caller sees both graph-building
                // and save failures. The message container has already been finalised by
                // RunJobsAsync.
                throw;
            }

            // Return the result
            return jobsExecutions;
        }

        /// <summary>
        /// Runs the requested maintenance jobs immediately in the current thread context.
        /// </summary>
        private async Task<Dictionary<Guid, JobExecutionInformation>> RunAsync<TSummary>(
            bool forceRun,
            IProvideAsyncJobService[] requestedMaintenanceJobs,
            TSummary jobSucceededSummary,
            TSummary jobFailedSummary,
            CancellationToken cancellationToken)
        {
            // Create the result data
            var jobsExecutions = new Dictionary<Guid, JobExecutionInformation>();

            // Null or empty input returns an empty dictionary without building a graph, creating a
            // message container or saving anything.
            try
            {
                // Verify input.
                if (requestedMaintenanceJobs == null || requestedMaintenanceJobs.Any() == false)
                    return jobsExecutions;

                // Build the maintenance graph from the available maintenance jobs.
                var maintenanceGraph = new Digraph<Guid, IProvideAsyncJobService>();
                BuildDependencyMap(requestedMaintenanceJobs, maintenanceGraph);

                // Execute all jobs.
                await RunJobsAsync(maintenanceGraph, forceRun, jobSucceededSummary, jobFailedSummary, cancellationToken);

                // Save the execution results (only if any available)
                var allJobsExecutionResult = _executedJobsInformation.Values.Where(j => j?.Created == DateTime.MinValue).ToList();
                if (allJobsExecutionResult.Any())
                {
                    // Save the execution results
                    await _saveJobExecutionInformationService.SaveAsync(allJobsExecutionResult, cancellationToken);

                    // Create the service response;
                    jobsExecutions = allJobsExecutionResult.ToDictionary(x => x.Signature, x => x);
                }
            }
            catch (Exception ex)
            {
                // Log the exception
                _logger.Error(ex, $"Failure while running maintenance jobs (async).");
                throw;
            }

            // Return the result
            return jobsExecutions;
        }

        private async Task RunJobsAsync<TSummary>(Digraph<Guid, IProvideAsyncJobService> maintenanceGraph, bool forceRun, TSummary jobSucceededSummary, TSummary jobFailedSummary, CancellationToken cancellationToken)
        {
            // Verify input.
            if (maintenanceGraph == null)
                throw new ArgumentNullException(nameof(maintenanceGraph));

            // Create a message container to log all informations.
            var containerKey = Guid.NewGuid();
            // These flags are read in finally, so they keep whatever value they had when an
            // exception left the loop.
            var hasConfigurationIssues = false;
            var hasJobErrors = false;
            var hasCriticalError = false;
            var isApplicationRestartRequired = false;
            try
            {
                // Create a message container to log all informations.
                var messageContainer = _containerManagerService.CreateMessageContainer<JobMessageCategory>(containerKey);

                // Execute all jobs.
                foreach (var maintenanceNode in maintenanceGraph.GetNodes()?.ToList() ?? new List<Node<Guid, IProvideAsyncJobService>>())
                {
                    // Null nodes are skipped without a record or a message.
                    if (maintenanceNode == null)
                        continue;

                    try
                    {
                        // ExecuteSingleJobAsync runs a node's dependencies recursively before the
                        // node itself, so a later node in this loop may already have run as
                        // someone's dependency. The cache check in ExecuteSingleJobAsync returns
                        // that earlier result instead of running the job twice.
                        var execution = await ExecuteSingleJobAsync(maintenanceNode, maintenanceGraph, forceRun, messageContainer, cancellationToken);

                        // Add the job execution result.
                        _executedJobsInformation[execution.Signature] = execution;

                        // Errors that should never happen. Logged in "ExecuteSingleJobAsync"
                        var isValidExecution = execution.Created != DateTime.MinValue || // Job has been executed
                                               execution.Result?.HasFlag(JobExecutionResult.InsufficientPermission) == true ||
                                               execution.Result?.HasFlag(JobExecutionResult.CriticalFailure) == true ||
                                               execution.Result?.HasFlag(JobExecutionResult.DependencyExecutionFailure) == true ||
                                               execution.Result?.HasFlag(JobExecutionResult.NoAutomaticExecution) == true ||
                                               execution.Result?.HasFlag(JobExecutionResult.NotRequired) == true;

                        // Update the missing configuration data.
                        hasConfigurationIssues |= isValidExecution == false;

                        // Check if the job has succeeded.
                        hasJobErrors |= (execution.Result == null || execution.Result == JobExecutionResult.Empty ||
                                         execution.Result.Value.HasFlag(JobExecutionResult.Failure) ||
                                         execution.Result.Value.HasFlag(JobExecutionResult.Canceled) ||
                                         execution.Result.Value.HasFlag(JobExecutionResult.DependencyExecutionFailure) ||
                                         execution.Result.Value.HasFlag(JobExecutionResult.InsufficientPermission) ||
                                         execution.Result.Value.HasFlag(JobExecutionResult.CriticalFailure)) &&
                                        execution.Result?.HasFlag(JobExecutionResult.Successfully) != true;

                        // Track if restart is required
                        isApplicationRestartRequired |= maintenanceNode.Content.JobInformation.IsExecutionRequired?.Invoke() == JobRequirementState.RequiredToUseApplication & hasJobErrors;

                        // Stop processing further jobs if the application has to be restarted.
                        if (isApplicationRestartRequired)
                        {
                            // The stored entry in _executedJobsInformation is the same object, so
                            // the Canceled flag added here also appears in the saved and returned
                            // results. The remaining nodes are never visited.
                            execution.Result |= JobExecutionResult.Canceled;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Log the failure
                        _logger.Error(ex, $"Failure while executing Job with sigature \"{maintenanceNode.Content.JobInformation.Signature}\".");
                        // On this path no execution record is stored for the node, so it is
                        // neither saved nor returned. Only the failure message is kept.
                        messageContainer.Add(JobMessageCategory.JobExecutionFailed, $"{MessageIdsStringResources.RunMaintenanceJobsService_MessageHubSubject_Job} {maintenanceNode.Content.JobInformation.Name}{Environment.NewLine}{maintenanceNode.Content.JobInformation.Description}");
                    }
                }

                // Update flag to determine which container content to show.
                hasCriticalError = messageContainer?.Any() ?? false;
            }
            finally
            {
                // A summary is shown only if some record was unexplained or the container holds
                // any message, including success messages. Otherwise the container is deleted so
                // nothing reaches the screen. This runs in finally, so it also happens when
                // creating the container or iterating the graph throws.
                if (hasConfigurationIssues || hasCriticalError)
                {
                    if (hasJobErrors == false && isApplicationRestartRequired == false)
                    {
                        _containerManagerService.SetSummary(containerKey, jobSucceededSummary, null);
                    }
                    else
                    {
                        _containerManagerService.SetSummary(containerKey, jobFailedSummary, null);
                    }
                }
                else
                {
                    // Display nothing on the screen.
                    _containerManagerService.DeleteMessageContainer(containerKey);
                }
            }
        }

        private async Task<JobExecutionInformation> ExecuteSingleJobAsync(Node<Guid, IProvideAsyncJobService> maintenanceNode, Digraph<Guid, IProvideAsyncJobService> maintenanceGraph, bool forceRun,
            IMessagingService<JobMessageCategory> messageContainer, CancellationToken cancellationToken)
        {
            var jobExecutionInformation = new JobExecutionInformation(maintenanceNode.Content.JobInformation);
            try
            {
                // Process all dependencies before executing the current job.
                if (maintenanceNode.Content.JobInformation.DependencyIds?.Any() == true)
                {
                    // Keep track of the dependent jobs execution
                    var dependendJobResults = new Dictionary<Guid, JobExecutionInformation>();

                    // Run all dependencies.
                    foreach (var dependencyId in maintenanceNode.Content.JobInformation.DependencyIds)
                    {
                        // Empty IDs are ignored here, matching BuildDependencyMap, which adds no
                        // edge for them.
                        if (dependencyId == Guid.Empty)
                            continue;

                        // Get the dependency from the graph.
                        var dependency = maintenanceGraph.GetNode(dependencyId);
                        if (dependency == null)
                        {
                            _logger.Error($"Detected an invalid dependency {dependencyId}");
                            // This exception is caught by this method's own catch block, so the
                            // job is returned marked Failed instead of propagating.
                            throw new InvalidOperationException($"Dependency with ID \"{dependencyId}\" has been defined for maintenance signature \"{maintenanceNode.Content.JobInformation.Signature}\" but is not available.");
                        }

                        // Run the dependency.
                        var dependencyResult = await ExecuteSingleJobAsync(dependency, maintenanceGraph, forceRun, messageContainer, cancellationToken);

                        // Persist job execution result.
                        dependendJobResults[dependencyResult.Signature] = dependencyResult;
                        // Dependencies are recorded as they finish, so the cache check further
                        // down returns this result when the graph loop reaches the dependency
                        // node.
                        _executedJobsInformation[dependencyResult.Signature] = dependencyResult;

                        // Stop if the user cancelled the whole execution process.
                        if (dependencyResult.Result?.HasFlag(JobExecutionResult.Canceled) == true)
                            break;
                    }

                    // Dependency results with a null Result are not counted. A single failed,
                    // canceled, erroring or incomplete dependency marks this job
                    // DependentJobsMissing without running it. Permission and disabled skips in
                    // dependencies do not block it.
                    if (dependendJobResults.Any(j => j.Value?.Result != null && (j.Value.Result.Value.HasFlag(JobExecutionResult.Failure) || j.Value.Result.Value.HasFlag(JobExecutionResult.Canceled) || j.Value.Result.Value.HasFlag(JobExecutionResult.CriticalFailure) || j.Value.Result.Value.HasFlag(JobExecutionResult.DependencyExecutionFailure))))
                    {
                        jobExecutionInformation.Result |= JobExecutionResult.DependencyExecutionFailure;
                        return jobExecutionInformation;
                    }
                }

                // Verify if a forced run is pending.
                // Last minute check to allow users to intercept jobs at interim time.
                if (_internalStorageService.TryGet<bool>($"{JobManagementConstants.InterimStorageKeyPrefix}{maintenanceNode.Content.JobInformation.Signature}", out var isForceRun))
                {
                    // The stored flag widens forceRun only for this job. Its dependencies have
                    // already run with the original value. A stored false still adds the ForcedRun
                    // flag, because only the key's presence is tested.
                    forceRun |= isForceRun;
                    jobExecutionInformation.Result |= JobExecutionResult.ForcedRun;
                }

                // Verify if automatic execution has been disabled.
                if (forceRun == false && maintenanceNode.Content.JobInformation.IsAutomaticExecution == false)
                {
                    // The disabled check comes before the cache lookup. A disabled job is reported
                    // as ExecutionDisabled even if it already ran in this pass.
                    jobExecutionInformation.Result |= JobExecutionResult.NoAutomaticExecution;
                    return jobExecutionInformation;
                }

                // Return the result if the job has already been executed.
                if (_executedJobsInformation.TryGetValue(maintenanceNode.Content.JobInformation.Signature, out var alreadyExecutedJob) && alreadyExecutedJob != null && alreadyExecutedJob.Result != JobExecutionResult.Empty)
                    return alreadyExecutedJob;

                // Load the last execution.
                var lastJobExecutionInformation = await GetLastJobExecutionAsync(maintenanceNode, cancellationToken);

                // Check if a given job was executed with success.
                if (!forceRun && lastJobExecutionInformation != null &&
                    string.CompareOrdinal(lastJobExecutionInformation.Version, maintenanceNode.Content.JobInformation.Version) == 0 &&
                    ((lastJobExecutionInformation.Result?.HasFlag(JobExecutionResult.Successfully) ?? false) ||
                    (lastJobExecutionInformation.Result?.HasFlag(JobExecutionResult.NotRequired) ?? false)))
                {
                    // Nothing to do.
                    return lastJobExecutionInformation;
                }

                // Check if the job needs to run at all.
                if (maintenanceNode.Content.JobInformation.IsExecutionRequired != null)
                {
                    // The delegate is invoked here and again in RunJobsAsync and CanExecuteJob, so
                    // it should give the same answer each time.
                    // ExecutionRequiredButApplicationRestartMandatory still lets the job run.
                    var requirementState = maintenanceNode.Content.JobInformation.IsExecutionRequired();
                    if (requirementState != JobRequirementState.Required &&
                        requirementState != JobRequirementState.RequiredToUseApplication)
                    {
                        // Any other state, for example not required, marks the job as skipped
                        // without checking permissions.
                        jobExecutionInformation.Result |= JobExecutionResult.NotRequired;
                        return jobExecutionInformation;
                    }
                }

                // Execute the job only if the user has the required permissions.
                var jobCanExecute = CanExecuteJob(maintenanceNode);
                // Only the bool is used here. The message text built by CanExecuteJob is
                // discarded.
                if (jobCanExecute.Item1 == false)
                {
                    jobExecutionInformation.Result |= JobExecutionResult.InsufficientPermission;

                    // Verify if the users have to be informed about incomplete jobs.
                    if (_jobManagementConfiguration?.InformUsersAboutIncompleteJobs ?? false)
                    {
                        // Inform the user about the missing permissions.
                        messageContainer.Add(JobMessageCategory.InsufficientPermissions, $"{MessageIdsStringResources.RunMaintenanceJobsService_MessageHubSubject_Job} {maintenanceNode.Content.JobInformation.Name}{Environment.NewLine}{maintenanceNode.Content.JobInformation.Description}");
                    }

                    return jobExecutionInformation;
                }

                // Execute the job
                if (maintenanceNode.Content is IProvideAsyncGuardedJobService guardedJob)
                {
                    // The lambda captures forceRun, including any widening from the interim
                    // storage flag above.
                    guardedJob.CanRun = () => forceRun;
                }

                // The job's own result replaces the local record. Flags set earlier, such as
                // ForcedRun, are not carried over unless the job sets them.
                jobExecutionInformation = await maintenanceNode.Content.RunAsync(cancellationToken);

                // Inform the user about the job execution result.
                if (HasJobFailures(jobExecutionInformation))
                {
                    // Add a failure notification.
                    messageContainer.Add(JobMessageCategory.JobExecutionFailed, $"{MessageIdsStringResources.RunMaintenanceJobsService_MessageHubSubject_Job} {maintenanceNode.Content.JobInformation.Name}{Environment.NewLine}{maintenanceNode.Content.JobInformation.Description}");
                }
                else
                {
                    // Add a success notification.
                    messageContainer.Add(JobMessageCategory.JobExecutedSuccessfully, $"{MessageIdsStringResources.RunMaintenanceJobsService_MessageHubSubject_Job} {maintenanceNode.Content.JobInformation.Name}{Environment.NewLine}{maintenanceNode.Content.JobInformation.Description}");
                }
            }
            catch (Exception ex)
            {
                // Log the error.
                _logger.Error(ex, $"Failure while executing maintenance job {maintenanceNode.Id}");

                // Mark the job as failed.
                jobExecutionInformation.Result |= JobExecutionResult.Failure;
            }

            return jobExecutionInformation;
        }

        private async Task<JobExecutionInformation> GetLastJobExecutionAsync(Node<Guid, IProvideAsyncJobService> maintenanceNode, CancellationToken cancellationToken)
        {
            // Request the last maintenance job execution.
            try
            {
                // The lookup is keyed by both signature and version.
                var lastJobExecutionInformationResult = await _loadJobExecutionInformationService.LoadLatestAsync(maintenanceNode.Content.JobInformation.Signature, maintenanceNode.Content.JobInformation.Version, cancellationToken);
                if (lastJobExecutionInformationResult.IsOperationSuccessful)
                {
                    return lastJobExecutionInformationResult.Entity;
                }
            }
            catch (Exception ex)
            {
                // Log the failture.
                _logger.Error(ex, $"Couldn't load latest job information for job with signature \"{maintenanceNode.Content.JobInformation.Signature}\".");
                // The rethrow is caught by ExecuteSingleJobAsync, which marks the job Failed. A
                // load exception therefore fails the job rather than the whole run.
                throw;
            }

            // An unsuccessful load yields null, which makes the job look as if it never ran, so it
            // is evaluated again.
            return null;
        }

        /// <summary>
        /// Verifies if the maintenance node (Job) has sufficient permissions to run.
        /// </summary>
        private (bool, string) CanExecuteJob(Node<Guid, IProvideAsyncJobService> maintenanceNode)
        {
            // A job can be executed without login.
            string result = null;
            var listOfPermissionIds = new List<Guid>();

            // Verify if the job has access restriction(s).
            if (maintenanceNode.Content.JobInformation.AccessPermissions?.Any() == true)
            {
                // Distinct removes duplicate permission IDs, so each permission is checked and
                // named once.
                listOfPermissionIds = maintenanceNode.Content.JobInformation.AccessPermissions.Concat(maintenanceNode.Content.JobInformation.AccessPermissions).Distinct().ToList();
            }

            // Verify if the job has access restriction(s).
            if (listOfPermissionIds.Any())
            {
                // The check starts as allowed and flips to false at the first missing permission.
                // All permissions are still walked so the message can list every missing one.
                var hasPermission = true;
                var missingPermissionsMessageBuilder = new StringBuilder();
                var delimiter = string.Empty;
                foreach (var permissionId in listOfPermissionIds)
                {
                    // Ignore empty permissions
                    if (permissionId == Guid.Empty)
                        continue;

                    // Verify if the permission is missing.
                    if (_accessPermissionVerificationService.HasPermission(permissionId))
                        continue;

                    hasPermission = false;

                    var permissionName = _accessPermissionTranslationService.GetName(permissionId);
                    // A missing permission without a translatable name still denies execution but
                    // is left out of the message.
                    if (string.IsNullOrWhiteSpace(permissionName))
                        continue;

                    // The delimiter is empty before the first name. For two missing permissions
                    // named A and B the text becomes "A, B".
                    missingPermissionsMessageBuilder.Append($"{delimiter}{permissionName}");
                    delimiter = ", ";
                }

                if (hasPermission == false)
                {
                    // A message is built only for jobs that need an application restart. For other
                    // jobs the denial carries a null message.
                    var isApplicationRequired = maintenanceNode.Content.JobInformation.IsExecutionRequired?.Invoke() == JobRequirementState.RequiredToUseApplication;
                    if (isApplicationRequired)
                    {
                        result = $"{MessageIdsStringResources.RunMaintenanceJobsService_MessageHubSubject_Job} {maintenanceNode.Content.JobInformation.Name}{Environment.NewLine}{MessageIdsStringResources.RunMaintenanceJobsService_MessageHubSubject_Description} {maintenanceNode.Content.JobInformation.Description}{Environment.NewLine}{MessageIdsStringResources.RunMaintenanceJobsService_MessageHubSubject_RequiredPermission} {missingPermissionsMessageBuilder}";
                    }

                    return (false, result);
                }
            }

            // Job can execute without problem.
            return (true, null);
        }

        /// <summary>
        /// Builds the dependency map between all requested maintenance jobs.
        /// </summary>
        /// <remarks>This method assumes that dependencies are defined top-down and never bottom-up.</remarks>
        /// <param name="maintenanceServices">List of all maintenance services.</param>
        /// <param name="maintenanceGraph">Stores all maintenance services and their dependencies.</param>
        private void BuildDependencyMap(IProvideAsyncJobService[] maintenanceServices, Digraph<Guid, IProvideAsyncJobService> maintenanceGraph)
        {
            // Verify input
            if (maintenanceServices == null)
                throw new ArgumentNullException(nameof(maintenanceServices));
            if (maintenanceGraph == null)
                throw new ArgumentNullException(nameof(maintenanceGraph));

            // Verify if any data is available.
            if (maintenanceServices.Any() == false)
                return;

            // Build the dependency graph.
            foreach (var currentNode in maintenanceServices)
            {
                // Add the current node to the graph
                if (currentNode?.JobInformation == null)
                    continue;

                // The job signature is the node ID. GetNode in ExecuteSingleJobAsync looks jobs up
                // by this same ID.
                var currentNodeAsNode = new Node<Guid, IProvideAsyncJobService>(currentNode.JobInformation.Signature, currentNode);
                maintenanceGraph.AddNode(currentNodeAsNode);

                // Add all dependencies of the current node
                var dependencies = currentNode.JobInformation.DependencyIds?.ToList() ?? new List<Guid>();
                foreach (var currentNodeDependencyId in dependencies)
                {
                    if (currentNodeDependencyId == Guid.Empty)
                        continue;

                    // Get the dependency information
                    var currentNodeDependency = maintenanceServices.FirstOrDefault(j => j?.JobInformation.Signature == currentNodeDependencyId);
                    if (currentNodeDependency == null)
                    {
                        throw new InvalidOperationException($"A dependency \"{currentNodeDependencyId}\" has been defined by \"{currentNode.JobInformation.Signature}\" but is not available.");
                    }

                    // A new node object is created for the dependency. The edge refers to it by
                    // the dependency's signature.
                    var currentNodeDependencyAsNode = new Node<Guid, IProvideAsyncJobService>(currentNodeDependencyId, currentNodeDependency);

                    // Construct an edge between the current node and its dependency.
                    var edge = new Edge<Guid, IProvideAsyncJobService>(currentNodeAsNode, currentNodeDependencyAsNode);
                    maintenanceGraph.AddEdge(edge);

                    // Process all dependencies of the dependency.
                    if (currentNodeDependency.JobInformation.DependencyIds?.Any() == true)
                    {
                        foreach (var dependantDependencyId in currentNodeDependency.JobInformation.DependencyIds)
                        {
                            // Get the dependency information
                            var dependantDependency = maintenanceServices.FirstOrDefault(j => j?.JobInformation.Signature == dependantDependencyId);
                            if (dependantDependency == null)
                            {
                                throw new InvalidOperationException($"A dependency \"{dependantDependencyId}\" has been defined by \"{currentNodeDependency.JobInformation.Signature}\" but is not available.");
                            }

                            // The nested dependency is processed together with the jobs it depends
                            // on, so its own dependencies are looked up within that set.
                            BuildDependencyMap(GetJobWithDependencies(dependantDependency, maintenanceServices), maintenanceGraph);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the job followed by all jobs it depends on, directly or indirectly, taken from the available services.
        /// </summary>
        private IProvideAsyncJobService[] GetJobWithDependencies(IProvideAsyncJobService job, IProvideAsyncJobService[] maintenanceServices)
        {
            var result = new List<IProvideAsyncJobService> { job };
            for (var i = 0; i < result.Count; i++)
            {
                foreach (var dependencyId in result[i].JobInformation?.DependencyIds ?? Enumerable.Empty<Guid>())
                {
                    var dependency = maintenanceServices.FirstOrDefault(j => j?.JobInformation.Signature == dependencyId);
                    if (dependency != null && result.Contains(dependency) == false)
                        result.Add(dependency);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Resolves all dependencies for the specified job.
        /// </summary>
        /// <remarks>This method assumes that dependencies are defined top-down and never bottom-up. Bottom-up definitions will cause a deadlock.</remarks>
        private IProvideAsyncJobService[] LoadDependentJobs(IProvideAsyncJobService job)
        {
            // Build the dependency chain.
            var dependencies = new List<IProvideAsyncJobService> { job };
            // A null job yields a one-element array holding null. BuildDependencyMap skips that
            // entry, so the graph stays empty.
            if (job == null || job.JobInformation.DependencyIds?.Any() != true)
            {
                // The current job has no dependencies.
                return dependencies.ToArray();
            }

            // The recursion has no cycle guard. Each nested call returns its job first, followed
            // by that job's dependencies.
            foreach (var dependencyId in job.JobInformation.DependencyIds)
            {
                // Load and resolve the dependent job.
                var dependentJob = _typeResolverService.Resolve<IProvideAsyncJobService>(dependencyId);

                // Load its dependencies
                var additionalDependencies = LoadDependentJobs(dependentJob);
                if (additionalDependencies.Any())
                {
                    // Add every dependency that is not yet part of the chain.
                    foreach (var dependency in additionalDependencies)
                    {
                        // This deduplicates by signature. If A depends on B and C, and both depend
                        // on D, D is added only once.
                        if (dependencies.All(dpj => dpj?.JobInformation.Signature != dependency.JobInformation.Signature))
                        {
                            dependencies.Add(dependency);
                        }
                    }
                }

                // Add dependent job.
                if (dependencies.All(dpj => dpj?.JobInformation.Signature != dependentJob.JobInformation.Signature))
                {
                    dependencies.Add(dependentJob);
                }
            }

            // Return the job chain
            return dependencies.ToArray();
        }

        /// <summary>
        /// This decides which notification a job gets. It uses the same failure flags as the error
        /// tracking in RunJobsAsync but does not consider Succeeded.
        /// </summary>
        private bool HasJobFailures(JobExecutionInformation jobExecutionInformation)
        {
            // Verify input.
            if (jobExecutionInformation == null)
                throw new ArgumentNullException(nameof(jobExecutionInformation));
            // A null result counts as no failure, so the job gets a success notification.
            if (jobExecutionInformation.Result == null)
                return false;

            // Verify job state.
            return jobExecutionInformation.Result.Value.HasFlag(JobExecutionResult.Failure) ||
                   jobExecutionInformation.Result.Value.HasFlag(JobExecutionResult.Canceled) ||
                   jobExecutionInformation.Result.Value.HasFlag(JobExecutionResult.DependencyExecutionFailure) ||
                   jobExecutionInformation.Result.Value.HasFlag(JobExecutionResult.InsufficientPermission) ||
                   jobExecutionInformation.Result.Value.HasFlag(JobExecutionResult.CriticalFailure);
        }

        /// <summary>
        /// This loads the job management configuration under a lock so that concurrent callers do
        /// not load it simultaneously. Only InformUsersAboutIncompleteJobs is read from it in this
        /// class.
        /// </summary>
        private void Initialize()
        {
            // Verify if already initialized.
            if (_isInitialized)
                return;

            lock (_initializationLocker)
            {
                // Verify if already initialized.
                if (_isInitialized)
                    return;

                // Load framework configuration
                _jobManagementConfiguration = _jobManagementConfigurationLoadService.Load();
            }
        }

        #endregion methods
    }
}
