/*
 * Uploads prepared data-exchange content to a connected device over a communication channel and
 * then reboots the device. Both public methods follow the same sequence: verify readiness under a
 * fresh source id, load full device information, write a risk summary onto each patient record in
 * the device language, upload through a dependent service, then reboot. A failed step returns an
 * error code early, while missing device information throws instead. The patient-and-test path
 * also uploads comment photos and reboots only when none of them reports a failed upload. Two
 * static helpers look up localized resource strings and fall back to English once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using System.Resources;
using System.Globalization;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;

namespace QuareVel.JALROVEX.DeviceServices.PatientManagement
{
    /// <summary>
    /// All fields are readonly injected services, so each call builds its own source id and device
    /// entity. The configuration path uploads device configuration; the patient-and-test path
    /// uploads patient, test and comment-photo data.
    /// </summary>
    internal class DeviceApiUploadDataService : IDeviceApiUploadDataService
    {
        private readonly IProvideDeviceInformationService _provideDeviceInformationService;
        private readonly IVerifyDeviceReadinessService _deviceReadinessVerificationService;
        private readonly IUploadDeviceConfigurationService _asagUploadDeviceConfigurationService;
        private readonly IUploadPatientAndTestService _asagUploadPatientAndTestService;
        private readonly IProvideCommentPhotoDeviceTransmissionService _commentPhotoDeviceTransmissionService;
        private readonly IRebootDeviceService _asagDeviceBootService;

        /// <summary>
        /// Every dependency is mandatory: a null argument throws ArgumentNullException naming that
        /// parameter, so the methods below never check the fields for null.
        /// </summary>
        public DeviceApiUploadDataService(IProvideDeviceInformationService provideDeviceInformationService,
            IVerifyDeviceReadinessService deviceReadinessVerificationService,
            IUploadDeviceConfigurationService asagUploadDeviceConfigurationService,
            IUploadPatientAndTestService asagUploadPatientAndTestService,
            IProvideCommentPhotoDeviceTransmissionService commentPhotoDeviceTransmissionService,
            IRebootDeviceService asagDeviceBootService)
        {
            _provideDeviceInformationService = provideDeviceInformationService ??
                                               throw new ArgumentNullException(nameof(provideDeviceInformationService));
            _deviceReadinessVerificationService = deviceReadinessVerificationService ?? throw new ArgumentNullException(nameof(deviceReadinessVerificationService));
            _asagUploadPatientAndTestService = asagUploadPatientAndTestService ?? throw new ArgumentNullException(nameof(asagUploadPatientAndTestService));
            _asagUploadDeviceConfigurationService = asagUploadDeviceConfigurationService ?? throw new ArgumentNullException(nameof(asagUploadDeviceConfigurationService));
            _commentPhotoDeviceTransmissionService = commentPhotoDeviceTransmissionService ?? throw new ArgumentNullException(nameof(commentPhotoDeviceTransmissionService));
            _asagDeviceBootService = asagDeviceBootService ?? throw new ArgumentNullException(nameof(asagDeviceBootService));
        }

        /// <inheritdoc cref="IDeviceApiUploadDataService.TryUploadConfigurationAsync" />
        public async Task<DeviceErrorCode> TryUploadConfigurationAsync(ICommunicationChannelService communicationChannelService,
            IDataExchangeResultSet dataExchangeResultSet, CancellationToken cancellationToken)
        {
            // One id per call is passed to readiness verification, the upload and the reboot,
            // tying those device commands to the same operation.
            var sourceId = Guid.NewGuid();

            var deviceReadinessErrorCode = await _deviceReadinessVerificationService.VerifyAsync(communicationChannelService, sourceId, cancellationToken);

            // Any readiness result other than None is returned unchanged, so the device is neither
            // queried nor written to when it is not ready.
            if (deviceReadinessErrorCode != DeviceErrorCode.None)
            {
                return deviceReadinessErrorCode;
            }

            var asagDevice = await LoadAsagDeviceInformation(communicationChannelService, cancellationToken);

            // Null here covers a missing result, a non-None error code and a
            // CommunicationChannelException; all of these become an exception rather than an error
            // code.
            if (asagDevice == null)
            {
                throw new System.ApplicationException("Full device information loading failed");
            }

            //This section is here to count the number of true and false risks per patient
            var patientEntities = dataExchangeResultSet.GetEntities<PatientFlashRecord>();
            foreach (var patientFlashRecord in patientEntities)
            {
                // Associations are matched to a patient by ReferenceId equal to the patient's
                // PrimaryRecordId, and the full association set is filtered again for every
                // patient.
                var assignedRisks = dataExchangeResultSet.GetEntities<RiskIndicatorAssociationFlashRecord>()
                    .Where(ria => ria.ReferenceId == patientFlashRecord.PrimaryRecordId)
                    .ToList();

                // Patients with no matching associations keep whatever RiskFactorSummary they
                // already had.
                if (assignedRisks.Any())
                {
                    // The null-conditional makes null entries count toward neither total; values
                    // other than 1 and 2 are ignored as well.
                    int numberOfRisksAssigned = assignedRisks.Count(ria => ria?.RiskIndicatorValue == 1);
                    int numberOfRisksAssignedFalse = assignedRisks.Count(ria => ria?.RiskIndicatorValue == 2);
                    
                    // An empty or whitespace device language falls back to the neutral English
                    // culture; a name GetCultureInfo does not recognize throws
                    // CultureNotFoundException out of this method.
                    var culture = !string.IsNullOrWhiteSpace(asagDevice.Language) ? CultureInfo.GetCultureInfo(asagDevice.Language) : CultureInfo.GetCultureInfo("en");
                    var yesString = GetNonEmptyStringForResourceName(AsagModelResources.ResourceManager, "PatientRiskIndicators_NumberOfAssignedRisks_Yes", culture);
                    var noString = GetNonEmptyStringForResourceName(AsagModelResources.ResourceManager, "PatientRiskIndicators_NumberOfAssignedRisks_No", culture);
                    // Example: three associations with value 2 and one with value 1 give "3" +
                    // yesString + ";" + "1" + noString; a null resource string is concatenated as
                    // empty.
                    patientFlashRecord.RiskFactorSummary = numberOfRisksAssignedFalse + yesString + ";" + numberOfRisksAssigned + noString;
                }
            }

            // Only the success flag of the returned tuple decides the outcome; a false flag is
            // reported as CommunicationError whatever the cause.
            var isPatientAndTestDataUploaded = await _asagUploadDeviceConfigurationService.TryUploadConfigurationDataAsync(communicationChannelService, dataExchangeResultSet, asagDevice, null, sourceId);

            if (!isPatientAndTestDataUploaded.success)
            {
                return DeviceErrorCode.CommunicationError;
            }
            
            // The reboot runs only after a successful upload, and its error code becomes the
            // method's result, so None means verification, upload and reboot all succeeded.
            var rebootErrorCode = await _asagDeviceBootService.RebootAsync(
                communicationChannelService,
                sourceId,
                cancellationToken);

            return rebootErrorCode;

        }

        /// <inheritdoc cref="IDeviceApiUploadDataService.TryUploadPatientAndTestAsync" />
        public async Task<DeviceErrorCode> TryUploadPatientAndTestAsync(ICommunicationChannelService communicationChannelService,
            IDataExchangeResultSet dataExchangeResultSet, CancellationToken cancellationToken)
        {
            // As in the configuration path, this id links the readiness check, the upload and the
            // reboot.
            var sourceId = Guid.NewGuid();

            var deviceReadinessErrorCode = await _deviceReadinessVerificationService.VerifyAsync(communicationChannelService, sourceId, cancellationToken);

            if (deviceReadinessErrorCode != DeviceErrorCode.None)
            {
                return deviceReadinessErrorCode;
            }

            var asagDevice = await LoadAsagDeviceInformation(communicationChannelService, cancellationToken);

            if (asagDevice == null)
            {
                throw new System.ApplicationException("Full device information loading failed");
            }
            
            //This section is here to count the number of true and false risks per patient
            var patientEntities = dataExchangeResultSet.GetEntities<PatientFlashRecord>();
            // Same summary preparation as the configuration path, except that the string lookups
            // use the helper that does not reject an empty resource name.
            foreach (var patientFlashRecord in patientEntities)
            {
                var assignedRisks = dataExchangeResultSet.GetEntities<RiskIndicatorAssociationFlashRecord>()
                    .Where(ria => ria.ReferenceId == patientFlashRecord.PrimaryRecordId)
                    .ToList();

                if (assignedRisks.Any())
                {
                    int numberOfRisksAssigned = assignedRisks.Count(ria => ria?.RiskIndicatorValue == 1);
                    int numberOfRisksAssignedFalse = assignedRisks.Count(ria => ria?.RiskIndicatorValue == 2);
                    
                    var culture = !string.IsNullOrWhiteSpace(asagDevice.Language) ? CultureInfo.GetCultureInfo(asagDevice.Language) : CultureInfo.GetCultureInfo("en");
                    var yesString = GetNonEmptyStringForNonNullResourceName(AsagModelResources.ResourceManager, "PatientRiskIndicators_NumberOfAssignedRisks_Yes", culture);
                    var noString = GetNonEmptyStringForNonNullResourceName(AsagModelResources.ResourceManager, "PatientRiskIndicators_NumberOfAssignedRisks_No", culture);
                    patientFlashRecord.RiskFactorSummary = numberOfRisksAssignedFalse + yesString + ";" + numberOfRisksAssigned + noString;
                }
            }

            //There is not onDeviceConfig upload here because the config is irrelevant to the device for ICM

            var isPatientAndTestDataUploaded = await _asagUploadPatientAndTestService.TryUploadPatientAndTestDataAsync(communicationChannelService, dataExchangeResultSet, asagDevice, sourceId);

            // A failed patient and test upload stops before any comment photos are sent or the
            // device is rebooted.
            if (!isPatientAndTestDataUploaded.success)
            {
                return DeviceErrorCode.CommunicationError;
            }

            bool isCommentPhotoDataUploaded;
            IEnumerable<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>> uploadResults;
            
            // Any exception from the photo upload or from inspecting its results is mapped to
            // CommunicationError, so a cancellation raised here also surfaces as an error code
            // rather than an exception.
            try
            {
                (isCommentPhotoDataUploaded, uploadResults) = await _commentPhotoDeviceTransmissionService.TryUploadCommentPhotosAsync(
                    communicationChannelService,
                    dataExchangeResultSet,
                    false,
                    cancellationToken);
                
                // A null result sequence is treated as empty, and materializing it means the
                // sequence is enumerated only once.
                var resultList = uploadResults?.ToList() ?? new List<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>>();

                // The overall flag is checked before the individual results, so a false flag takes
                // precedence over any per-photo outcome.
                if (!isCommentPhotoDataUploaded)
                {
                    return DeviceErrorCode.CommunicationError;
                }

                // Check whether any comment photo upload failed
                foreach (var result in resultList)
                {
                    // Null entries are skipped; only an explicit UploadFailed state stops the
                    // method, with CommandExecutionError, and the first such entry ends the scan.
                    if (result != null)
                    {
                        var transmissionResult = result.TransmissionResult;
                        if (transmissionResult == CommentPhotoDeviceUploadResultStateType.UploadFailed)
                        {
                            return DeviceErrorCode.CommandExecutionError;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return DeviceErrorCode.CommunicationError;
            }
            
            // Reached only when the patient and test upload succeeded and no photo reported
            // UploadFailed; the reboot result is returned as is.
            var rebootErrorCode =  await _asagDeviceBootService.RebootAsync(
                communicationChannelService,
                sourceId,
                cancellationToken);

            return rebootErrorCode;
        }

        /// <summary>
        /// Try to get the os-version and the hardware versions of a device on top of the standard addressing information and build an asag device entity.
        /// </summary>
        /// <param name="communicationChannelService">The communication channel service to communicate with the device.</param>
        /// <param name="cancellationToken">The cancellation token to handle the process cancellation.</param>
        /// <returns>A task than can be awaited. If the device cloud be accessed a device entity is returned.</returns>
        private async Task<AsagDevice> LoadAsagDeviceInformation(ICommunicationChannelService communicationChannelService,
            CancellationToken cancellationToken)
        {
            try
            {
                // Only CommunicationChannelException is caught; any other exception from the
                // information service propagates to the caller.
                var deviceInformationTryResult = await _provideDeviceInformationService.TryGetAsync(communicationChannelService, cancellationToken);

                // Item1 is used only when Item2 is None, so a device entity returned alongside an
                // error code is discarded.
                var asagDevice = deviceInformationTryResult != null &&
                                 deviceInformationTryResult.Item2 ==
                                 DeviceErrorCode.None
                    ? deviceInformationTryResult.Item1 : null;

                return asagDevice;
            }
            catch (CommunicationChannelException)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Returns null for a null or empty name. Otherwise it reads the string for the given
        /// culture, and ResourceManager itself walks parent cultures to the neutral resources. If
        /// the result is null or whitespace and the culture is not exactly "en", it retries once
        /// with "en". Example: "de-DE" without the key retries with "en"; "en-US" also retries,
        /// because its Name is not "en". The retry cannot recurse again, and its result is returned
        /// even when null or whitespace.
        /// </summary>
        internal static string GetNonEmptyStringForResourceName(ResourceManager resourceManger, string resourceName, CultureInfo cultureInfo) 
        {
            if (string.IsNullOrEmpty(resourceName)) return null;
    
            // A null manager yields null, which passes through the fallback to a null result; a
            // null culture makes GetString use the current UI culture.
            string localizedString = resourceManger?.GetString(resourceName, cultureInfo);
    
            // Check if resource not found for a valid culture, fallback to English
            if (string.IsNullOrWhiteSpace(localizedString))
            {
                if (cultureInfo?.Name != "en")
                {
                    // Recursive call with "en" culture
                    return GetNonEmptyStringForResourceName(resourceManger, resourceName, CultureInfo.GetCultureInfo("en"));
                }
            }
    
            return localizedString;
        }
        
        
        /// <summary>
        /// Differs from the helper above only in its guard: an empty name is not rejected and is
        /// passed to GetString. The English fallback works the same way, with at most one retry.
        /// </summary>
        internal static string GetNonEmptyStringForNonNullResourceName(ResourceManager resourceManger, string resourceName, CultureInfo cultureInfo) 
        {
            if (resourceName == null) return null;
    
            string localizedString = resourceManger?.GetString(resourceName, cultureInfo);

            // Check if resource not found for a valid culture, fallback to English
            if (string.IsNullOrWhiteSpace(localizedString))
            {
                // A null cultureInfo has no Name, so it compares unequal to "en" and the lookup is
                // repeated with English.
                if (cultureInfo?.Name != "en")
                {
                    // Recursive call with "en" culture
                    return GetNonEmptyStringForNonNullResourceName(resourceManger, resourceName, CultureInfo.GetCultureInfo("en"));
                }
            }
            
            return localizedString;
        }
    }
}
