using QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.ConfigurationManagement
{
  /// <summary>
  ///   <para>Describes the <see cref="CleanupDeviceConfigurationDataService" /> class</para>
  /// </summary>
  /// <remarks>
  ///   <para>The <see cref="CleanupDeviceConfigurationDataService" /> class implements the <see cref="ICleanupDeviceConfigurationDataService" /> interface.</para>
  /// </remarks>
  internal class CleanupDeviceConfigurationDataService : ICleanupDeviceConfigurationDataService
  {
    #region private readonly Fields

    private readonly IDeleteDeviceRecordByTypeService _deleteDeviceRecordByTypeService;
    private readonly IMessagingContainerManagerService _containerManagerService;
    /// <summary>
    /// These are the configuration records that are always deleted: the ones the configuration
    /// upload writes again.
    /// </summary>
    private readonly List<FlashDataRecordIdentifier> _flashDataRecordIdentifiers = new List<FlashDataRecordIdentifier>()
    {
      FlashDataRecordIdentifier.UserRecord,
      FlashDataRecordIdentifier.UserProfile,
      FlashDataRecordIdentifier.RaceType,
      FlashDataRecordIdentifier.FacilityRecord,
      FlashDataRecordIdentifier.LocationTypeRecord,
      FlashDataRecordIdentifier.RiskIndicatorRecord,
      FlashDataRecordIdentifier.PredefinedCommentRecord,
      FlashDataRecordIdentifier.PatientFieldSetupRecord,
      FlashDataRecordIdentifier.PatientFieldSetupRecordNoTracking,
      FlashDataRecordIdentifier.InstrumentConfiguration,
      FlashDataRecordIdentifier.AbrScreeningPreset,
      FlashDataRecordIdentifier.AssrScreeningPreset,
      FlashDataRecordIdentifier.AepsScreeningPreset,
      FlashDataRecordIdentifier.DpoaeScreeningPreset,
      FlashDataRecordIdentifier.PresetTeoae,
    };

    #endregion

    #region Defaults

    /// <summary>Initializes a new instance of the <see cref="CleanupDeviceConfigurationDataService" /> class</summary>
    public CleanupDeviceConfigurationDataService(IDeleteDeviceRecordByTypeService deleteDeviceRecordByTypeService, IMessagingContainerManagerService containerManagerService)
    {
      _deleteDeviceRecordByTypeService = deleteDeviceRecordByTypeService ?? throw new ArgumentNullException("deleteDeviceRecordByTypeService");
      _containerManagerService = containerManagerService ?? throw new ArgumentNullException("containerManagerService");
    }

    #endregion

    #region ICleanupDeviceConfigurationDataService

    /// <summary>Cleanups configuration data on the device</summary>
    /// <remarks>
    ///   <para>Removes the configuration data and the patient/test data from the flash structure</para>
    /// </remarks>
    /// <param name="communicationChannel">The communication channel used for transferring the message to and from the device</param>
    /// <param name="deleteAllPatientsOnDevice">Flag to indicate if all patients should be deleted from the device</param>
    /// <param name="instrumentDataDeletionRule">Rule byte to indicate the deletion method</param>
    /// <param name="messageContainerSourceId">The message container source Guid</param>
    /// <param name="cancellationToken">The cancellation token</param>
    public async Task<bool> TryCleanupAsync(ICommunicationChannelService communicationChannel, bool deleteAllPatientsOnDevice, InstrumentDataDeletionRule instrumentDataDeletionRule, Guid messageContainerSourceId, CancellationToken cancellationToken)
    {
      if (communicationChannel == null)
      {
        throw new ArgumentNullException("communicationChannel");
      }

      // Failed deletions go into this container and not into the return value.
      var errorLogContainer = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerSourceId);

      var flashRecordIdentifiers = _flashDataRecordIdentifiers;
      // The deletion rule record is removed only when data is not kept. The selected patient
      // identification is cleared only when all patients are also being deleted.
      if (instrumentDataDeletionRule != InstrumentDataDeletionRule.Manual)
      {
        // Union builds a new list, so the shared field list is never modified. Union also removes
        // the duplicate identifiers for this call.
        flashRecordIdentifiers = flashRecordIdentifiers.Union(new[] { FlashDataRecordIdentifier.PatientStatusRecord }).ToList();
        if (deleteAllPatientsOnDevice)
        {
          flashRecordIdentifiers = flashRecordIdentifiers.Union(new[] { FlashDataRecordIdentifier.PatientScreeningInformation }).ToList();
        }
      }

      //Retrieve all the flash config data record identifiers
      foreach (var flashRecordIdentifier in flashRecordIdentifiers)
      {
        //delete config data
        var hasDeletedConfigurationRecord = await _deleteDeviceRecordByTypeService.TryDeleteAsync(communicationChannel, flashRecordIdentifier, cancellationToken);
        // A failed deletion is logged, and the loop moves on to the remaining records without
        // stopping.
        if (!hasDeletedConfigurationRecord)
        {
          errorLogContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeletedFlashRecordTypeFailed, string.Format(Resources.StringResources.AsagDeviceDataSynchronizationCategory_DeletedFlashRecordTypeFailed_ConfigurationRecordTypeDeleteFailedMessage, flashRecordIdentifier));
        }
      }

      // The method returns true even when some deletions failed. Callers have to read the error
      // log container to find out about failures.
      return true;
    }

    #endregion
  }
}
