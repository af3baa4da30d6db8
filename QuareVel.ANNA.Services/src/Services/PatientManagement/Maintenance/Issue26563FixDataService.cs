/*
 * Runs a maintenance job that loads a set of patient IDs, writes them to the audit trail and hands
 * them to an update service, all against the patient-and-tests data store, while reporting
 * progress to a message container. The job framework gets IsFixRequired through
 * JobInformation.IsExecutionRequired; that check opens its own transaction and asks for candidates
 * only when the configured tracking system is HiTrack. RunAsync then works in two phases, each
 * with its own transaction: phase one reads and commits the candidate list, and phase two audits
 * and updates it. The Result flags on the shared JobExecutionInformation are the only signal the
 * finally blocks use, through HasJobFailures, to choose between commit and rollback and to pick
 * the summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement.Maintenance.I26563;
using QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.ANNA.Services.Services.PatientManagement.Maintenance
{
    /// <summary>
    /// A fix for case issue 26563.
    /// Updates information stored in the database for patient and tests.
    /// </summary>
    internal class Issue26563FixDataService : IProvideAsyncJobService
    {
        #region class fields

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Used twice: synchronously by IsFixRequired to decide whether the job should run, and
        /// asynchronously by RunAsync to get the IDs that are audited and updated.
        /// </summary>
        private readonly ILoadPatientWithScreeningConsentNoButTestsDataAccessService _loadPatientScreeningConsentCandidates;
        private readonly IUpdatePatientWithScreeningConsentNoButTestsDataAccessService _patientScreeningConsentUpdateService;
        private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackingSystemConfigurationService;
        private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        private readonly IUserManagementSystemInformationService _userInformationService;
        /// <summary>
        /// Creates the per-run message container and records its summary; RunAsync sets Skipped,
        /// Failed or Successfully for each outcome of its two phases.
        /// </summary>
        private readonly IMessagingContainerManagerService _containerManagerService;

        #endregion

        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Issue26563FixDataService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logging operations provider factory service object instance.</param>
        /// <param name="dataStoreFactoryService">The data storage provider service object instance.</param>
        /// <param name="patientScreeningConsentUpdateService">The method for updating the affected patient entities.</param>
        /// <param name="loadPatientScreeningConsentCandidates">The method for reading affected patient objects.</param>
        /// <param name="loadTrackingSystemConfigurationService">The service to read configured TrackingSystem.</param>
        /// <param name="auditTrailInformationSaveService">The audit trail information save service object instance for documenting performed changes.</param>
        /// <param name="userInformationService">The service for retrieving user information for documenting performed changes.</param>
        /// <param name="containerManagerService">The message handling hub management object instance.</param>
        /// <param name="dateTimeInformationService">The date and time information service object instance.</param>
        /// <exception cref="ArgumentNullException">An exception of type <see cref="ArgumentNullException"/> is thrown
        /// whenever one of the supplied parameters is <i>null</i>.</exception>
        public Issue26563FixDataService(ILogFactoryService logFactoryService,
                                                   IProvideDataStoreFactoryService dataStoreFactoryService,
                                                   ILoadPatientWithScreeningConsentNoButTestsDataAccessService loadPatientScreeningConsentCandidates,
                                                   IUpdatePatientWithScreeningConsentNoButTestsDataAccessService patientScreeningConsentUpdateService,
                                                   ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService,
                                                   ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
                                                   IUserManagementSystemInformationService userInformationService,
                                                   IMessagingContainerManagerService containerManagerService,
                                                   IProvideDateTimeInformation dateTimeInformationService)
        {
            // The log factory is only needed to create the logger below, so it is checked but not
            // stored.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadPatientScreeningConsentCandidates = loadPatientScreeningConsentCandidates ?? throw new ArgumentNullException(nameof(loadPatientScreeningConsentCandidates));
            _patientScreeningConsentUpdateService = patientScreeningConsentUpdateService ?? throw new ArgumentNullException(nameof(patientScreeningConsentUpdateService));
            _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
            _auditTrailInformationSaveService = auditTrailInformationSaveService ?? throw new ArgumentNullException(nameof(auditTrailInformationSaveService));
            _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));
            _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Model.Constants.LoggerName);

            // IsExecutionRequired receives the IsFixRequired method group, so the framework calls
            // it later on this instance with the injected services. Running requires the
            // RunMaintenanceJobs permission, and the job that seeds that permission is listed as a
            // dependency.
            JobInformation = new JobInformation
            {
                Signature = Signatures.FixIssue26563Job,
                Name = Dto.Resources.StringResources.Issue26563FixDataService_ServiceName,
                Description = Dto.Resources.StringResources.Issue26563FixDataService_ServiceDescription,
                AccessPermissions = new List<Guid> { JobManagementPermissions.RunMaintenanceJobs },
                DependencyIds = new List<Guid> { Signatures.SeedExecuteMaintenanceJobAccessPermissionJob },
                IsExecutionRequired = IsFixRequired,
                IsAutomaticExecution = true
            };
        }

        #endregion

        #region IProvideAsyncJobService
        
        /// <inheritdoc />
        public JobInformation JobInformation { get; }

        /// <inheritdoc />
        public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
        {
            // Result starts out null (HasJobFailures treats that as no failure), and each outcome
            // is ORed into it with |=.
            var jobExecutionInformation = new JobExecutionInformation(JobInformation);

            // A fresh ID links the container created here to every later SetSummary call for this
            // run.
            var messageContainerSourceId = Guid.NewGuid();
            var containerService = _containerManagerService
                .CreateMessageContainer<Issue26563MessageCategory>(messageContainerSourceId);

            // The same data store service carries both phase transactions; phase one is committed
            // or rolled back before phase two starts.
            var patientDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

            // Declared outside the try so phase two can still use the list after phase one's
            // finally block has closed its transaction.
            List<Guid> affectedPatientsIds; 
            try
            {
                // phase one, read candidates that are to be fixed ------------------
                patientDataStoreService.StartTransaction(null);
                // ToList fixes the IDs read inside the first transaction, so the later Select and
                // the two Count uses work on the same set.
                affectedPatientsIds = (await _loadPatientScreeningConsentCandidates.GetAsync(cancellationToken)).ToList();
                // With no candidates the run ends early as a success with a Skipped summary; the
                // finally block still runs and commits, because no Failure flag is set.
                if (!affectedPatientsIds.Any())
                {
                    jobExecutionInformation.Result |= JobExecutionResult.Successfully;
                    containerService.Add(Issue26563MessageCategory.NoPatientsAffected, Dto.Resources.StringResources.Issue26563MessageCategory_NoPatientsAffected);
                    _containerManagerService.SetSummary(messageContainerSourceId, Issue26563MessageSummary.Skipped);
                    return jobExecutionInformation;
                }

            }
            catch (Exception exception)
            {
                // The Failure flag is set before the rethrow so the finally block rolls back and
                // sets the Failed summary. The exception still reaches the caller, which then
                // receives no JobExecutionInformation.
                jobExecutionInformation.Result |= JobExecutionResult.Failure;
                _logger.Error(exception, "Failure while running maintenance update for issue 26563.");
                throw;
            }
            finally
            {
                if (HasJobFailures(jobExecutionInformation))
                {
                    patientDataStoreService.Rollback();
                    _containerManagerService.SetSummary(messageContainerSourceId, Issue26563MessageSummary.Failed, Dto.Resources.StringResources.Issue26563MessageSummary_Failed_DetailMessage);
                }
                else patientDataStoreService.Commit();
            }
            // ---------------------------------------------------------------------

            if(HasJobFailures(jobExecutionInformation))
                return jobExecutionInformation;

            // Phase two: audit first, then update, with both steps inside one transaction that the
            // finally block resolves.
            try
            {
                // write an audit trail entry for the potentially affected entities
                var auditTrailSession = new AuditTrailSession
                {
                    Id = Guid.NewGuid(),
                    Origin = AuditTrailSignatures.Maintenance26563,
                    Timestamp = _dateTimeInformationService.Now,
                    UserId = _userInformationService.AuthenticationUserInformation?.UserId,
                    UserLoginName = _userInformationService.AuthenticationUserInformation?.UserLoginName
                };

                // The entry ID is generated first so that every field created below can point back
                // to it through DataEntryId.
                var auditTrailDataEntryId = Guid.NewGuid();
                // One Edit entry with Sequence 0 and one field per patient, each named @PatientId,
                // whose value is the ID wrapped in double quotes. For example, three IDs give
                // three fields under this one entry.
                var auditTrailDataEntry = new DtoAuditTrailDataEntry
                {
                    Id = auditTrailDataEntryId,
                    SessionId = auditTrailSession.Id,
                    Sequence = 0,
                    EntityName = "Patient",
                    Operation = AuditTrailOperation.Edit,
                    Fields = affectedPatientsIds.Select(id => new AuditTrailEntityField
                    {
                        Id = Guid.NewGuid(),
                        DataEntryId = auditTrailDataEntryId,
                        Name = "@PatientId",
                        Value = $"\"{id}\""
                    })
                };

                // Bundles the session and its single entry into the shape the audit trail save
                // service expects.
                var auditTrailDtoEntry = new DtoAuditTrailInformation
                {
                    Session = auditTrailSession,
                    Entries = new[] { auditTrailDataEntry }
                };
                
                // Unlike phase one, this transaction is started with the audit session; the audit
                // save and the update below both run after it starts, and the finally block
                // commits or rolls it back.
                patientDataStoreService.StartTransaction(auditTrailSession);
                // The save reports failure through a tuple rather than an exception, so an
                // unsuccessful save is turned into an exception. That way the catch sets Failure
                // and the update never runs.
                var (successfully, message) = await _auditTrailInformationSaveService.SaveAsync(auditTrailDtoEntry, cancellationToken);
                if (!successfully)
                    throw new ApplicationException($"Audit trail save failed with message: {message}");
                
                // phase two, update candidates that are to be fixed -------------------
                await _patientScreeningConsentUpdateService.UpdateAsync(affectedPatientsIds, cancellationToken);
                // The count is formatted with N0, so 1234 patients appear as "1,234" under an
                // English culture.
                containerService.Add(Issue26563MessageCategory.AffectedPatientsUpdated, $"{Dto.Resources.StringResources.Issue26563MessageCategory_AffectedPatientsUpdated} {affectedPatientsIds.Count:N0}");
                // These two notification categories are added with null text; only the category
                // itself is recorded.
                containerService.Add(Issue26563MessageCategory.TrackingExportNotification, null);
                containerService.Add(Issue26563MessageCategory.AuditTrailNotification, null);
                // Successfully is set only after the update and all messages, so an exception
                // anywhere earlier in this block leaves only the Failure flag.
                jobExecutionInformation.Result |= JobExecutionResult.Successfully;

                // ---------------------------------------------------------------------
            }
            catch (Exception exception)
            {
                jobExecutionInformation.Result |= JobExecutionResult.Failure;
                _logger.Error(exception, "Failure while running maintenance update for issue 26563.");
                throw;
            }
            finally 
            {
                // The rollback or commit decision rests entirely on the Failure flag set in the
                // catch above; on success the summary repeats the updated patient count.
                if (HasJobFailures(jobExecutionInformation))
                {
                    patientDataStoreService.Rollback();
                    _containerManagerService.SetSummary(messageContainerSourceId, Issue26563MessageSummary.Failed, Dto.Resources.StringResources.Issue26563MessageSummary_Failed_DetailMessage);
                }
                else
                {
                    patientDataStoreService.Commit();
                    _containerManagerService.SetSummary(messageContainerSourceId, Issue26563MessageSummary.Successfully, $"{Dto.Resources.StringResources.Issue26563MessageSummary_Successfully_DetailMessage} {affectedPatientsIds.Count:N0}");
                }
            }

            return jobExecutionInformation;
        }

        /// <summary>
        /// Determines if affected entries have to be updated/changed to fulfill the requirement.
        /// </summary>
        /// <returns>A value indicating whether the required changes where already performed (<c>false</c>) or the application
        /// should proceed with changes to fulfill the software requirement (<c>true</c>).</returns>
        private JobRequirementState IsFixRequired()
        {
            // The requirement check uses its own transaction on the patient-and-tests store,
            // separate from those in RunAsync.
            var logDataService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);
            var success = true;

            try
            {
                // The tracking system is checked first, so candidates are queried only when
                // HiTrack is configured. Returning from inside the try still runs the finally
                // block, which commits because success is still true.
                logDataService.StartTransaction(null);
                // read the tracking system configured
                if (_loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId != Signatures.TrackingSystemHiTrack)
                    return JobRequirementState.NotRequired;

                // This is the synchronous candidate query; Any stops at the first result, so only
                // one matching patient needs to exist for Required.
                return _loadPatientScreeningConsentCandidates.Get().Any() ? JobRequirementState.Required : JobRequirementState.NotRequired;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while checking maintenance update for issue 26563.");
                success = false;
                // When the check itself fails, the job is still reported as Required, so it is not
                // skipped; in that case the transaction is rolled back.
                return JobRequirementState.Required;
            }
            finally
            {
                // Success is cleared only in the catch, so both NotRequired and Required returns
                // commit the read transaction.
                if (success)
                    logDataService.Commit();
                else 
                    logDataService.Rollback();
            }
        }

        /// <summary>
        /// Determines if a job execution failure occurred.
        /// </summary>
        /// <param name="jobExecutionInformation">The job execution information object for validation.</param>
        /// <returns>A value indicating whether job failures occurred (<i>true</i>) or not (<i>false</i>).</returns>
        /// <exception cref="ArgumentNullException">An exception of type <see cref="ArgumentNullException"/> is thrown when
        /// the parameter <paramref name="jobExecutionInformation"/> is <i>null</i>.</exception>
        private bool HasJobFailures(JobExecutionInformation jobExecutionInformation)
        {
            if(jobExecutionInformation == null) throw new ArgumentNullException(nameof(jobExecutionInformation));
            // A null Result means nothing has been recorded yet, for example at the start of a
            // run, and counts as no failure.
            if(jobExecutionInformation.Result == null) return false;
            // Only the Failure bit matters: Successfully alone gives false, while
            // Successfully|Failure gives true because the AND with Failure is non-zero.
            return (jobExecutionInformation.Result & JobExecutionResult.Failure) != 0;
        }

        #endregion
    }
}
