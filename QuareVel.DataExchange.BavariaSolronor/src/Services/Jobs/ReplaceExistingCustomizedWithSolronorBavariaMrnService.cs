using QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;

using ServiceContracts = QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Jobs;

/// <summary>
/// Replace an existing, customized Patient MRN with SOLRONOR Bavaria MRN when this site is using the dataexchange service for SOLRONOR.
/// </summary>
public class ReplaceExistingCustomizedWithSolronorBavariaMrnService : IProvideAsyncJobService
{
  #region Constructors

  /// <summary>
  /// Create an instance of this class.
  /// </summary>
  /// <param name="logFactoryService">A log factory service that is used by this service.</param>
  /// <param name="dataStoreFactoryService">A service that provides the ability to create a data storage service.</param>
  /// <param name="loadTrackingSystemConfigurationService">The service that loads the tracking system configuration service.</param>
  /// <param name="loadMedicalRecordNumberConfigurationService">A service that provides the ability to load MRN configuration.</param>
  /// <param name="saveMedicalRecordNumberConfigurationService">A service that provides the ability to save MRN configuration.</param>
  /// <param name="userInformationService">A service that provides the ability to access user information.</param>
  /// <param name="containerManagerService">A service that provides the ability to manager internal messaging service.</param>
  /// <param name="dateTimeInformationService">A service that provides information about the current date and time.</param>
  public ReplaceExistingCustomizedWithSolronorBavariaMrnService(
    ServiceContracts.ILogFactoryService logFactoryService,
    IProvideDataStoreFactoryService dataStoreFactoryService,
    ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService,
    ILoadConfigurationService<MedicalRecordNumberConfiguration> loadMedicalRecordNumberConfigurationService,
    ISaveConfigurationService<MedicalRecordNumberConfiguration> saveMedicalRecordNumberConfigurationService,
    IUserManagementSystemInformationService userInformationService,
    IMessagingContainerManagerService containerManagerService,
    IProvideDateTimeInformation dateTimeInformationService)
  {
    // logFactoryService is used without a null check, so passing null only fails when Create is
    // called at the end of the constructor.
    _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
    _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
    _loadMedicalRecordNumberConfigurationService = loadMedicalRecordNumberConfigurationService ?? throw new ArgumentNullException(nameof(loadMedicalRecordNumberConfigurationService));
    _saveMedicalRecordNumberConfigurationService = saveMedicalRecordNumberConfigurationService ?? throw new ArgumentNullException(nameof(saveMedicalRecordNumberConfigurationService));
    _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));
    _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
    _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

    // Create the job information that describes the responsibilities of this service.
    JobInformation = new()
    {
      Name = "Replace updated Screening ID",
      Description = "Replaced an existing customizable MRN with a Screening ID.",
      Signature = ReplaceSolronorMedicalRecordNumberJob,
      AccessPermissions = Array.Empty<Guid>(),
      DependencyIds = Array.Empty<Guid>(),
      IsExecutionRequired = IsCustomizedMrnForSolronorActive,
      IsAutomaticExecution = true
    };

    // Runs last, so a null logFactoryService throws a NullReferenceException instead of an
    // ArgumentNullException.
    _logger = logFactoryService.Create(Model.Constants.LoggerName);
  }

  #endregion Constructors

  #region Methods

  /// <summary>
  /// Run asynchronously the job that switches the MRN configuration to the SOLRONOR Bavaria MRN format.
  /// </summary>
  /// <param name="cancellationToken">The cancellation token for the job's task.</param>
  /// <returns>The asynchronous task for the job.</returns>
  public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
  {
    // Result starts out without any flag, and only the try or catch block below sets Success or
    // Failure.
    JobExecutionInformation jobExecutionInformation = new(JobInformation);

    Guid containerId = Guid.NewGuid();
    // The container is created up front and is deleted in the finally block when it ends up
    // holding no messages.
    IMessagingService<ReplaceSolronorBavariaMrnCategory> messagingService = _containerManagerService.CreateMessageContainer<ReplaceSolronorBavariaMrnCategory>(containerId);
    // This stays false when an exception occurs, because Any() is only evaluated on the success
    // path; a failure keeps the container through the failure flag and gets a failed summary.
    bool messagingResults = false;

    // Obtained outside the try block. An exception here propagates to the caller without any
    // rollback or container cleanup.
    IProvideDataStoreService dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);

    try
    {
      // Start database transaction session
      AuditTrailSession auditTrailSession = new()
      {
        Id = Guid.NewGuid(),
        Origin = AuditTrailSignatures.UpdateSolronorBavariaMrnType,
        Timestamp = _dateTimeInformationService.Now,
        UserId = _userInformationService.AuthenticationUserInformation?.UserId,
        UserLoginName = _userInformationService.AuthenticationUserInformation?.UserLoginName,
      };
      // The configuration load and save below run inside this audited transaction, which is
      // committed or rolled back in the finally block.
      dataStore.StartTransaction(auditTrailSession);

      MedicalRecordNumberConfiguration medicalRecordNumberConfiguration = _loadMedicalRecordNumberConfigurationService.Load();
      // Only the MRN type is switched. All other settings of the loaded configuration are saved
      // back unchanged.
      medicalRecordNumberConfiguration.MedicalRecordType = MedicalRecordTypes.SolronorBavaria;
      _saveMedicalRecordNumberConfigurationService.Save(medicalRecordNumberConfiguration);

      // Add a message to the messaging service for further processing.
      messagingService.Add(ReplaceSolronorBavariaMrnCategory.PatientConfigurationUpdatedSuccessfully, null);
      // This flag is ORed in, so a Failure flag, once set, would still make HasJobFailures report
      // a failure.
      jobExecutionInformation.Result |= JobExecutionResult.Successfully;
      messagingResults = messagingService.Any();
    }
    catch (Exception ex)
    {
      // Add a message to the messaging service for further processing.
      messagingService.Add(ReplaceSolronorBavariaMrnCategory.PatientConfigurationUpdateFailed, ex.ToString());
      _logger.Error(ex, "Failure while updating MRN for SOLRONOR");
      jobExecutionInformation.Result |= JobExecutionResult.Failure;
    }
    finally
    {
      // If StartTransaction itself threw, the Rollback below still runs on a transaction that
      // never started.
      bool hasErrors = HasJobFailures(jobExecutionInformation);
      if (!hasErrors)
      {
        // Commit the data store transaction
        dataStore.Commit();
      }
      else // There was a failure
      {
        dataStore.Rollback();
      }

      if (messagingResults || hasErrors)
      {
        if (!hasErrors)
        {
          // Create a summary for the message container to help with which kind of toast message will be presented.
          _containerManagerService.SetSummary(containerId, ReplaceSolronorBavariaMrnSummary.ReplaceSolronorBavariaMrnSuccessfully);
        }
        else
        {
          // Create a summary for the message container to help with which kind of toast message will be presented.
          _containerManagerService.SetSummary(containerId, ReplaceSolronorBavariaMrnSummary.ReplaceSolronorBavariaMrnFailed);
        }
      }
      else // No messages were provided, therefore remove the message container
      {
        _containerManagerService.DeleteMessageContainer(containerId);
      }
    }

    return jobExecutionInformation;
  }

  /// <summary>
  /// Decides whether the scheduler has to run the job. The job is treated as needed only when a
  /// customized MRN format is active under the SOLRONOR Bavaria tracking system, and every other case
  /// reports NotRequired.
  /// </summary>
  private JobRequirementState IsCustomizedMrnForSolronorActive()
  {
    TrackingSystemConfiguration trackingSystemConfiguration = _loadTrackingSystemConfigurationService.Load();
    // Sites that use a different tracking system never need the switch.
    if(trackingSystemConfiguration.TrackingSystemConfigurationId != Signatures.DataExchangeBavariaSolronor)
        return JobRequirementState.NotRequired;

    MedicalRecordTypes medicalRecordType = _loadMedicalRecordNumberConfigurationService.Load().MedicalRecordType;

    // The MRN format already is the SOLRONOR Bavaria standard.
    if (medicalRecordType == MedicalRecordTypes.SolronorBavaria)
        return JobRequirementState.NotRequired;

    // A customized MRN format is active, the replacement is required.
    return JobRequirementState.Required;
  }

  /// <summary>
  /// Determine whether the specified jobExecutionInformation has job failures. 
  /// </summary>
  /// <param name="jobExecutionInformation">The job execution information.</param>
  /// <returns>True if the execution failed, false otherwise.</returns>
  private bool HasJobFailures(JobExecutionInformation jobExecutionInformation)
  {
    if (jobExecutionInformation is null)
      throw new ArgumentNullException(nameof(jobExecutionInformation));

    // A null Result, meaning the job never reached the try or catch block, counts as having no
    // failure.
    return jobExecutionInformation.Result is not null
        && jobExecutionInformation.Result.Value.HasFlag(JobExecutionResult.Failure);
  }
  #endregion Methods

  /// <summary>
  /// Unique job identification number.
  /// </summary>
  public static readonly Guid ReplaceSolronorMedicalRecordNumberJob = new("246174BC-9B57-4221-8031-0501B9D09582");

  /// <summary>
  /// Information about the replacement job.
  /// </summary>
  public JobInformation JobInformation { get; }

  #region Private/Constant/Fields

  /// <summary>
  /// The service that provide the ability to log.
  /// </summary>
  private readonly ServiceContracts.ILogger _logger;

  /// <summary>
  /// A service that provides the ability to access the database.
  /// </summary>
  private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

  /// <summary>
  /// A service that provides the ability to access tracking system configuration.
  /// </summary>
  private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackingSystemConfigurationService;

  /// <summary>
  /// A service that provides the ability to access MRN configuration.
  /// </summary>
  private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _loadMedicalRecordNumberConfigurationService;

  /// <summary>
  /// A service that provides the ability to save MRN configuration.
  /// </summary>
  private readonly ISaveConfigurationService<MedicalRecordNumberConfiguration> _saveMedicalRecordNumberConfigurationService;

  /// <summary>
  /// A service that provides the ability to access user information.
  /// </summary>
  private readonly IUserManagementSystemInformationService _userInformationService;

  /// <summary>
  /// A service that provides access to manage internal messaging service.
  /// </summary>
  private readonly IMessagingContainerManagerService _containerManagerService;

  /// <summary>
  /// Provides information about the current date and time.
  /// </summary>
  private readonly IProvideDateTimeInformation _dateTimeInformationService;
  #endregion Private/Constant/Fields
}
