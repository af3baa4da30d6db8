/*
 * Downloads the data of one patient from a device over a given channel and returns it as a data
 * exchange result set together with a device error code. The steps run in a fixed order: a
 * readiness check, a license check, a command that prepares the device flash for the patient id,
 * and a command that downloads the prepared flash. Each command stage ends early on cancellation
 * or on a command that did not reach the Performed state. The downloaded set is then filtered so
 * that only data related to the patients it contains is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.LicenseManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.DeviceServices.PatientManagement
{
    /// <summary>
    /// The default implementation of the <see cref= "QuareVel.ASAG.DeviceServices.Contracts.PatientManagement.IDownloadSinglePatientDataService"/> service contract as device-agnostic service.
    /// </summary>
    internal class SinglePatientDownloadService : IDownloadSinglePatientDataService
    {
        #region Properties

        /// <summary>
        /// The command execution service holds the channel as a property, so calls made through it
        /// depend on the assignment made at the start of DownloadPatientAsync.
        /// </summary>
        private readonly IQueryDeviceLicenseService _deviceLicenseQueryService;
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;
        private readonly IProvidePatientRelatedDataExchangeResultSetCopyService _patientRelatedDataCopyService;
        private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;

        #endregion


        #region Constructor

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="deviceLicenseQueryService">The <see cref="IQueryDeviceLicenseService"/> service used to query the license.</param>
        /// <param name="deviceCommandExecutionService">The <see cref="IDeviceCommandExecutionService"/> service used to send commands.</param>
        /// <param name="deviceRawDataDeserializationService">The service used to deserialize the raw data from the device.</param>
        /// <param name="deviceRawDataSerializationService">The service used to serialize the patient id for the device.</param>
        /// <param name="patientRelatedDataCopyService">The <see cref="IProvidePatientRelatedDataExchangeResultSetCopyService"/> service used to copy patient related data.</param>
        /// <param name="createDataExchangeResultSetService">The <see cref="ICreateDataExchangeResultSetService"/> service used to create new data exchange result sets.</param>
        public SinglePatientDownloadService(IQueryDeviceLicenseService deviceLicenseQueryService, IDeviceCommandExecutionService deviceCommandExecutionService, IDeserializeDeviceRawDataService deviceRawDataDeserializationService, ISerializeDeviceRawDataService deviceRawDataSerializationService, IProvidePatientRelatedDataExchangeResultSetCopyService patientRelatedDataCopyService, ICreateDataExchangeResultSetService createDataExchangeResultSetService)
        {
            _deviceLicenseQueryService = deviceLicenseQueryService ?? throw new ArgumentNullException(nameof(deviceLicenseQueryService));
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _deviceRawDataDeserializationService = deviceRawDataDeserializationService ?? throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
            _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
            _patientRelatedDataCopyService = patientRelatedDataCopyService ?? throw new ArgumentNullException(nameof(patientRelatedDataCopyService));
            _createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));
        }

        #endregion


        #region Functions

        /// <summary>
        /// Errors are reported through the tuple's error code rather than by throwing. Only a null
        /// channel or an empty patient id throws.
        /// </summary>
        public async Task<Tuple<IDataExchangeResultSet, DeviceErrorCode>> DownloadPatientAsync(ICommunicationChannelService communicationChannelService, Guid patientId, CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
                throw new ArgumentNullException(nameof(communicationChannelService));

            if (patientId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(patientId));

            // Every early return before the download hands back this empty set.
            var dataExchangeResultSet = _createDataExchangeResultSetService.Create();

            // This must be set before any ExecuteAsync call, because the execution service sends
            // commands over the channel stored here.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            //check readiness of the device
            var checkReadinessCommand = DeviceCommands.DeviceReady;
            // Each command in this method allows at most 2 package retransmissions.
            checkReadinessCommand.MaximumNumberOfPackageRetransmissions = 2;
            await _deviceCommandExecutionService.ExecuteAsync(checkReadinessCommand, cancellationToken);

            // Cancellation is checked after each command, and it is reported as OperationCancelled
            // instead of being rethrown.
            if (cancellationToken.IsCancellationRequested)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.OperationCancelled);

            // Any state other than Performed counts as a communication error for this command.
            if (checkReadinessCommand.ExecutionState != DeviceCommandState.Performed)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.CommunicationError);

            // A readiness reply with no payload returns a freshly created empty set with no error,
            // and nothing is downloaded.
            if (!checkReadinessCommand.ReceivedPayloadData.Any())
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(_createDataExchangeResultSetService.Create(), DeviceErrorCode.None);

            // The readiness payload is read as a ushort device error code and compared with the
            // numeric values of the DeviceErrorCode members. Values other than the two checked
            // here go on to the license check.
            var deviceError = _deviceRawDataDeserializationService.Deserialize<ushort>(checkReadinessCommand.ReceivedPayloadData.ToArray());
            if (deviceError == (int)DeviceErrorCode.DeviceInMeasuringMode)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.DeviceInMeasuringMode);
            if (deviceError == (int)DeviceErrorCode.DeviceWaitsForUserLogin)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.DeviceWaitsForUserLogin);

            var licenseResult = await _deviceLicenseQueryService.GetLicenseAsync(communicationChannelService, cancellationToken);
            // A missing license result counts the same as having no communication license.
            if (licenseResult == null || !licenseResult.HasCommunicationLicense)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.NoCommunicationLicense);

            //query patient by id
            var deviceRawData = _deviceRawDataSerializationService.Serialize<Guid>(patientId);
            // The serialized patient id becomes the command payload. When serialization returns
            // null, the payload is an empty list.
            var prepareFlashWithPatientCommand = DeviceCommands.PrepareFlashForDownload;
            prepareFlashWithPatientCommand.MaximumNumberOfPackageRetransmissions = 2;
            prepareFlashWithPatientCommand.DeviceRawDataPayLoad = deviceRawData?.ToList() ?? new();

            await _deviceCommandExecutionService.ExecuteAsync(prepareFlashWithPatientCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.OperationCancelled);

            if (prepareFlashWithPatientCommand.ExecutionState != DeviceCommandState.Performed)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.CommunicationError);

            // The same variable is reused for the download command, which returns the flash
            // contents that the previous command prepared.
            prepareFlashWithPatientCommand = DeviceCommands.DownloadPreparedFlash;
            prepareFlashWithPatientCommand.MaximumNumberOfPackageRetransmissions = 2;

            await _deviceCommandExecutionService.ExecuteAsync(prepareFlashWithPatientCommand, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.OperationCancelled);

            if (prepareFlashWithPatientCommand.ExecutionState != DeviceCommandState.Performed)
                return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(dataExchangeResultSet, DeviceErrorCode.CommunicationError);

            // When the download returns no bytes, dataExchangeResultSet stays the empty set from
            // the start, and the filtering below then yields an empty result.
            var receivedData = prepareFlashWithPatientCommand.ReceivedPayloadData.ToArray();
            if (receivedData.Any())
                dataExchangeResultSet = _deviceRawDataDeserializationService.Deserialize(receivedData);

            //copy all data that belong to patient
            var filteredDataExchangeResultSet = _createDataExchangeResultSetService.Create();

            // If GetEntities throws InvalidOperationException, the exception is swallowed and
            // patients stays null, so nothing is copied.
            IEnumerable<Patient> patients = null;
            try
            {
                patients = dataExchangeResultSet.GetEntities<Patient>();
            }
            catch (InvalidOperationException) { }

            // The ids come from the patients found in the downloaded set, not from the requested
            // patientId.
            var patientIds = patients?.Select(p => p.Id).ToList();
            // Copying only happens when at least one patient was found. It moves the data tied to
            // those ids into the filtered set.
            if (patientIds != null && patientIds.Any())
                await _patientRelatedDataCopyService.CopyAsync(patientIds, dataExchangeResultSet, filteredDataExchangeResultSet, false, cancellationToken);

            // The filtered set is returned with no error even when it is empty. Downloaded data
            // not related to a found patient is not returned.
            return new Tuple<IDataExchangeResultSet, DeviceErrorCode>(filteredDataExchangeResultSet, DeviceErrorCode.None);
        }

        #endregion
    }
}
