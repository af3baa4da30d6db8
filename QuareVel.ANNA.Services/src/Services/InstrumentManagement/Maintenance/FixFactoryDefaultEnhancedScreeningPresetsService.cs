/*
 * Maintenance job that finds instrument measurement presets without a category and updates them
 * through the basic-screening update service, recording an audit trail beforehand. Its
 * JobInformation registers IsSeedingRequired as the execution-required check and marks the job for
 * automatic execution. RunAsync works in two transactions on the configuration data store. First
 * it loads presets; if none lack a category it commits, reports "no presets affected" and returns.
 * Otherwise it commits that transaction and opens a second, saving an audit session that lists the
 * affected preset ids, updating those presets, and committing. Both phases log and rethrow
 * exceptions after rolling back and publishing a failed summary, with HasJobFailures choosing
 * between commit and rollback.
 */
namespace QuareVel.ANNA.Services.Services.InstrumentManagement.Maintenance
{
    using JobManagement.Services;
    using Logger.Contracts.Services;
    using Calendar.Contracts.Services;
    using global::QuareVel.InstrumentManagement.Contracts.Services;
    using global::QuareVel.InstrumentManagement.Model;
    using DataStore.Contracts.Services;
    using Messaging.Contracts.Services;
    using UserManagement.Contracts.Services;
    using JobManagement;
    using ANNA.Dto.Resources;
    using ANNA.Dto.InstrumentManagement.MessageHub.Maintenance;
    using ANNA.DataLayer.Contracts.Services.InstrumentManagement.InstrumentPresets;
    using global::QuareVel.AuditTrail.Business.Contracts.Services;
    using global::QuareVel.AuditTrail.Contracts.Model;

    /// <summary>
    /// Async job service to fix default enhanced screening presets.
    /// </summary>
    internal class FixFactoryDefaultEnhancedScreeningPresetsService : IProvideAsyncJobService
    {
        /// <summary>
        /// Logger service instance.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// DataStore factory service instance.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Messaging container manager service.
        /// </summary>
        private readonly IMessagingContainerManagerService _containerManagerService;

        /// <summary>
        /// User information service instance.
        /// </summary>
        private readonly IUserManagementSystemInformationService _userInformationService;

        /// <summary>
        /// Instrument test presets load service.
        /// </summary>
        private readonly ILoadInstrumentMeasurementPresetListService _loadPresetsService;

        /// <summary>
        /// Instrument test preset update service.
        /// </summary>
        private readonly IUpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService _updateInstrumentPresetService;

        /// <summary>
        /// Date time information service.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Audit trail information save service.
        /// </summary>
        private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;

        /// <summary>
        /// Initializes a new instance of the <see cref="FixFactoryDefaultEnhancedScreeningPresetsService" /> class.
        /// </summary>
        /// <param name="logFactoryService">Log factory service instance.</param>
        /// <param name="dataStoreFactoryService">Data store factory service instance.</param>
        /// <param name="auditTrailInformationSaveService">Audit trail information save service.</param>
        /// <param name="userInformationService">User information service instance.</param>
        /// <param name="containerManagerService">Message container manager service.</param>
        /// <param name="loadPresetsService">Instrument test presets load service.</param>
        /// <param name="updateInstrumentPresetService">Instrument test preset update service.</param>
        /// <param name="dateTimeInformationService">Date time information service.</param>
        public FixFactoryDefaultEnhancedScreeningPresetsService(ILogFactoryService logFactoryService,
                                                                IProvideDataStoreFactoryService dataStoreFactoryService,
                                                                ILoadInstrumentMeasurementPresetListService loadPresetsService,
                                                                IUpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService updateInstrumentPresetService,
                                                                IUserManagementSystemInformationService userInformationService,
                                                                ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
                                                                IMessagingContainerManagerService containerManagerService,
                                                                IProvideDateTimeInformation dateTimeInformationService)
        {
            // The log factory is only used to create the logger below and is not kept, so it is
            // checked separately from the stored services.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadPresetsService = loadPresetsService ?? throw new ArgumentNullException(nameof(loadPresetsService));
            _updateInstrumentPresetService = updateInstrumentPresetService ?? throw new ArgumentNullException(nameof(updateInstrumentPresetService));
            _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));
            _auditTrailInformationSaveService = auditTrailInformationSaveService ?? throw new ArgumentNullException(nameof(auditTrailInformationSaveService));
            _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            // All log output of this job goes to the logger named by the shared model constant.
            _logger = logFactoryService.Create(Model.Constants.LoggerName);

            // IsExecutionRequired receives the IsSeedingRequired method group, so the preset check
            // runs whenever the job framework invokes it, not here in the constructor. No access
            // permissions or job dependencies are declared.
            JobInformation = new JobInformation
                             {
                                 Signature = Signatures.FixDefaultEnhancedScreeningPresetsJob,
                                 Name = StringResources.FixFactoryDefaultEnhancedScreeningPresetsService_ServiceName,
                                 Description = StringResources.FixFactoryDefaultEnhancedScreeningPresetsService_ServiceDescription,
                                 AccessPermissions = Array.Empty<Guid>(),
                                 DependencyIds = Array.Empty<Guid>(),
                                 IsExecutionRequired = IsSeedingRequired,
                                 IsAutomaticExecution = true
                             };
        }

        /// <summary>
        /// Get job information instance.
        /// </summary>
        public JobInformation JobInformation { get; }

        /// <summary>
        /// Asynchronous run method.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token instance.</param>
        /// <returns>Returns the <see cref="JobExecutionInformation" />.</returns>
        public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
        {
            // Each run gets its own execution record; the phases below add Successfully or Failure
            // to its Result flags with |=, and HasJobFailures reads them back.
            var jobExecutionInformation = new JobExecutionInformation(JobInformation);
            // The same source id is used for the container and every SetSummary call, so all
            // messages and the final summary of this run are grouped together.
            var messageContainerSourceId = Guid.NewGuid();
            var messageContainer = _containerManagerService.CreateMessageContainer<FixFactoryDefaultEnhancedScreeningPresetsCategory>(messageContainerSourceId);
            // This one data store service carries both transactions of the run.
            var configurationDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
            // Declared outside the first try so the audit phase and the summary messages can still
            // use the list after that block ends.
            List<InstrumentMeasurementPreset> affectedTestPresetsHavingNoCategory;

            try
            {
                // The first transaction covers only the loading and the early exit; nothing is
                // written in it.
                configurationDataStoreService.StartTransaction();

                var presets = await _loadPresetsService.LoadAsync(cancellationToken);
                // The null-conditional makes null entries count as affected: for [A with no
                // category, null, B with a category] the list is [A, null] with Count 2.
                affectedTestPresetsHavingNoCategory = presets.Where(p => p?.Category == null).ToList();

                if (!affectedTestPresetsHavingNoCategory.Any())
                {
                    // Setting Successfully before returning lets the finally block see no failure
                    // and commit.
                    jobExecutionInformation.Result |= JobExecutionResult.Successfully;

                    messageContainer.Add(FixFactoryDefaultEnhancedScreeningPresetsCategory.NoPresetsAffected);
                    // A skipped run has no detail text, so data is null.
                    _containerManagerService.SetSummary(messageContainerSourceId, FixFactoryDefaultEnhancedScreeningPresetsSummary.Skipped, data: null);

                    // Returning from inside the try still runs the finally block, which commits
                    // the transaction before the caller gets the result.
                    return jobExecutionInformation;
                }
            }
            catch (Exception ex)
            {
                // The Failure flag must be set before the finally block runs, because that block
                // picks rollback from this flag.
                jobExecutionInformation.Result |= JobExecutionResult.Failure;

                _logger.Error(ex, "Failure while running maintenance update to set basic screening presets.");

                // The exception propagates to the caller, so the audit phase below never runs
                // after a failed load.
                throw;
            }
            finally
            {
                // When affected presets exist, execution also passes through here and commits the
                // first transaction before the second is started.
                if (!HasJobFailures(jobExecutionInformation))
                {
                    configurationDataStoreService.Commit();
                }
                else
                {
                    configurationDataStoreService.Rollback();

                    _containerManagerService.SetSummary(messageContainerSourceId,
                                                        FixFactoryDefaultEnhancedScreeningPresetsSummary.Failed,
                                                        StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_Failed_DetailMessage);
                }
            }

            // Stops before the audit phase if the result already carries the Failure flag.
            if (HasJobFailures(jobExecutionInformation))
            {
                return jobExecutionInformation;
            }

            try
            {
                // The session id is reused by the data entry and passed to StartTransaction below,
                // linking the audit records to the update transaction. UserId and UserLoginName
                // stay null when no user is authenticated.
                var auditTrailSession = new AuditTrailSession
                         {
                             Id = Guid.NewGuid(),
                             Origin = AuditTrailSignatures.MaintenanceFixEnhancedScreeningPresets,
                             Timestamp = _dateTimeInformationService.Now,
                             UserId = _userInformationService.AuthenticationUserInformation?.UserId,
                             UserLoginName = _userInformationService.AuthenticationUserInformation?.UserLoginName
                         };

                // The entry id is generated before the entry exists so every field created below
                // can point back to it.
                var auditTrailDataEntryId = Guid.NewGuid();
                // All affected presets are recorded in one modification entry with sequence 0, not
                // one entry per preset.
                var auditTrailDataEntry = new DtoAuditTrailDataEntry
                                   {
                                       Id = auditTrailDataEntryId,
                                       SessionId = auditTrailSession.Id,
                                       Sequence = 0,
                                       EntityName = "InstrumentMeasurementPreset",
                                       Operation = AuditTrailOperation.Modification,
                                       Fields = affectedTestPresetsHavingNoCategory.SelectMany(p => new[]
                                                                                                    {
                                                                                                        new AuditTrailEntityField
                                                                                                        {
                                                                                                            // Each affected preset contributes exactly one "@Id"
                                                                                                            // field whose value is its id in quotes, so three
                                                                                                            // affected presets give three fields; a null entry
                                                                                                            // contributes an empty quoted value.
                                                                                                            Id = Guid.NewGuid(),
                                                                                                            DataEntryId = auditTrailDataEntryId,
                                                                                                            Name = "@Id",
                                                                                                            Value = $"\"{p?.Id}\""
                                                                                                        }
                                                                                                    })
                                                   .ToList()
                                   };

                // The audit information holds the single session and its single entry.
                var auditTrailInformation = new DtoAuditTrailInformation
                              {
                                  Session = auditTrailSession,
                                  Entries = new[] { auditTrailDataEntry }
                              };

                // The second transaction is opened with the audit session before the audit save,
                // and the preset update below runs after it, so both happen while this transaction
                // is open.
                configurationDataStoreService.StartTransaction(auditTrailSession);
                (bool hasSaveSucceeded, Guid? errorSignature) = await _auditTrailInformationSaveService.SaveAsync(auditTrailInformation, cancellationToken);

                // A failed save is turned into an exception so the catch below marks Failure and
                // the finally block rolls back; a null error signature is interpolated as empty
                // text.
                if (!hasSaveSucceeded)
                {
                    throw new ApplicationException($"Audit trail save failed with message: {errorSignature}");
                }

                // Null entries kept in the affected list are dropped here, so with [A, null] only
                // A's id is passed to the update while the counts below still report 2.
                var presetIdsToUpdate = affectedTestPresetsHavingNoCategory.Where(p => p != null)
                                                                           .Select(p => p.Id)
                                                                           .ToList();

                // The update runs only after the audit trail was saved; if it throws, the catch
                // marks Failure and the transaction started above is rolled back.
                await _updateInstrumentPresetService.UpdateAsync(presetIdsToUpdate, cancellationToken);

                // The N0 format uses the current culture, so a count of 1234 appears as "1,234"
                // under an English culture.
                messageContainer.Add(FixFactoryDefaultEnhancedScreeningPresetsCategory.AffectedPresetsUpdated, message: $"{StringResources.FixFactoryDefaultEnhancedScreeningPresetsMessageCategory_AffecteTestPresetsUpdated} {affectedTestPresetsHavingNoCategory.Count:N0}");

                // Successfully is added only after both the audit save and the update have
                // completed without an exception.
                jobExecutionInformation.Result |= JobExecutionResult.Successfully;
            }
            catch (Exception ex)
            {
                // As in the first phase, Failure must be set before the finally block so it
                // chooses rollback.
                jobExecutionInformation.Result |= JobExecutionResult.Failure;

                // Both phases log the same message text, so the exception details are what tell a
                // load failure from an audit or update failure.
                _logger.Error(ex, "Failure while running maintenance update to set basic screening presets.");

                // Rethrowing hands the exception to the job runner after rollback and the failed
                // summary have been done in the finally block.
                throw;
            }
            finally
            {
                // On success the second transaction is committed and the summary reports how many
                // presets were counted as affected.
                if (!HasJobFailures(jobExecutionInformation))
                {
                    configurationDataStoreService.Commit();

                    _containerManagerService.SetSummary(messageContainerSourceId,
                                                        FixFactoryDefaultEnhancedScreeningPresetsSummary.Successfully,
                                                        $"{StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_Successfully_DetailMessage} {affectedTestPresetsHavingNoCategory.Count:N0}");
                }
                else
                {
                    // Rollback undoes the second transaction; the failed summary uses the same
                    // fixed detail text as the first phase.
                    configurationDataStoreService.Rollback();

                    _containerManagerService.SetSummary(messageContainerSourceId,
                                                        FixFactoryDefaultEnhancedScreeningPresetsSummary.Failed,
                                                        StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_Failed_DetailMessage);
                }
            }

            // Reached only after a successful second phase, because any failure there has already
            // propagated as an exception.
            return jobExecutionInformation;
        }

        /// <summary>
        /// Method to check if fix must be executed.
        /// </summary>
        /// <returns>Returns the <see cref="JobRequirementState" />.</returns>
        private JobRequirementState IsSeedingRequired()
        {
            // Uses the synchronous Load because the framework calls this check through a plain
            // delegate rather than awaiting it.
            try
            {
                // Any stops at the first preset without a category. A null entry throws inside the
                // lambda here, unlike the null-conditional filter in RunAsync, and ends up in the
                // catch below.
                var isFixRequired = _loadPresetsService.Load().Any(p => p.Category == null);

                return isFixRequired ? JobRequirementState.Required : JobRequirementState.NotRequired;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while checking if test presets must be updated to basic screening category.");
            }

            // After a failed check the job is still reported as required, so RunAsync runs and
            // decides from its own load whether anything must change.
            return JobRequirementState.Required;
        }

        /// <summary>
        /// Method to check if the job execution information has at least one failure.
        /// </summary>
        /// <param name="jobExecutionInformation">The <see cref="JobExecutionInformation" /> instance.</param>
        /// <returns><c>true</c> if there is at least one failure, otherwise <c>false</c>.</returns>
        private bool HasJobFailures(JobExecutionInformation jobExecutionInformation)
        {
            // A null record is a caller error and is rejected instead of being read as "no
            // failures".
            if (jobExecutionInformation == null) throw new ArgumentNullException(nameof(jobExecutionInformation));

            // A null Result counts as no failure. HasFlag checks only the Failure bit, so
            // Successfully | Failure still returns true.
            return jobExecutionInformation.Result != null && jobExecutionInformation.Result.Value.HasFlag(JobExecutionResult.Failure);
        }
    }
}
