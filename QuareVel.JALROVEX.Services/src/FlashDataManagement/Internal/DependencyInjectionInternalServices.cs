using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataFields;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataFields;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.SiteFacilityManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.SiteFacilityManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.AudiologyTestManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.AudiologyTest;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.RawData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.JALROVEX.Services.PatientManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal.Helper;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.Helper;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal;

/// <summary>
/// Registers the internal flash data services in one place, so the public setup code only needs to
/// call these methods and never the concrete types.
/// </summary>
internal static class DependencyInjectionInternalServices
{
   /// <summary>
   /// Call this before the Anna or Device API registration methods. The services they register are
   /// expected to resolve the readers, writers, converters and validators registered here.
   /// </summary>
   public static void Register(ITypeRegistrationService typeRegistrationService)
   {
      // A null registration service is rejected at once rather than failing on the first
      // registration call.
      if (typeRegistrationService is null)
      {
         throw new ArgumentNullException(nameof(typeRegistrationService));
      }

      // Converter Service to convert flash data fields
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateFlashDataFieldService, FlashDataFieldCreationService>();

      // Converter Service to convert flash data records
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateFlashDataRecordService, FlashDataRecordCreationService>();

      // Validation Service for flash data records
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateFlashDataRecordService, FlashDataRecordValidationService>();

      // Converter Service to convert patient
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPatientService, PatientConverterService>();

      // Converter Service to convert dto device patient
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertDtoDevicePatientService, DtoDevicePatientConverterService>();

      // Converter Service to convert patient status information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPatientStatusInformationService, PatientStatusInformationConverterService>();

      // Converter Service to convert patient screening information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPatientScreeningInformationService, PatientScreeningInformationConverterService>();

      // Converter Service to convert patient free text comment
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertFreeTextCommentService, FreeTextCommentConverterService>();

      // Converter Service to convert patient predefined comment
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPredefinedCommentAssociationService, PredefinedCommentAssociationConverterService>();

      // Converter Service to convert patient risk factor
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPatientRiskFactorAssociationService, PatientRiskFactorAssociationConverterService>();

      // Converter Service to convert Dto Message Translation
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertDtoPredefinedCommentTranslationService, DtoPredefinedCommentTranslationConverterService>();

      // Converter Service to convert Dto Risk Factor Translation
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertDtoRiskIndicatorTranslationService, DtoRiskIndicatorTranslationConverterService>();

      // Converter Service to convert race type
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertRaceTypeService, RaceTypeConverterService>();

      // Converter Service to convert patient field configuration set
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPatientFieldConfigurationSetService, PatientFieldConfigurationSetConverterService>();

      // Converter Service to convert device information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertDeviceInformationService, DeviceInformationConverterService>();

      // Converter Service to convert device license information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertDeviceLicenseInformationFlashRecordService, DeviceLicenseInformationConverterService>();

      // Converter Service to convert user
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertUserService, UserConverterService>();

      // Converter Service to convert user profile
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertUserProfileService, UserProfileConverterService>();

      // Converter Service to convert site information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertFacilityLocationTypeService, FacilityLocationTypeConverterService>();

      // Converter Service to convert instrument raw data
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateInstrumentRawDataService, InstrumentRawDataCreationService>();

      // Converter Service to convert instrument rawdata field
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateInstrumentRawDataFieldService, InstrumentRawDataFieldCreationService>();

      // Converter Service to convert instrument rawdata record
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateInstrumentRawDataRecordService, InstrumentRawDataRecordCreationService>();

      //Converter Service to Create Flash Data
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateFlashDataService, CreateFlashDataService>();

      //Loader Service to convert byte[] to Flash Data
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFlashDataService, FlashDataLoadService>();

      // Service to convert Flash Data to collections
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFlashDataReaderService, FlashDataReaderService>();

      //Service to validate flash data
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFlashDataValidationService, FlashDataValidationService>();

      // Service to convert flash data to byte[] data
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFlashDataWriterService, FlashDataWriterService>();

      // Service to convert patient field number to UFN number
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPatientFieldNumberToUfnService, PatientFieldNumberToUfnConverterService>();

      // Converter Service to convert Algo Configuation information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAlgoDeviceConfigurationService, AlgoConfigurationConverterService>();

      // Converter service to convert QScreenSettings information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertQScreenConfigurationSettingsService, QScreenConfigurationSettingsConverterService>();

      // Converter Service to convert culture code
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertFirmwareCultureService, FirmwareCultureConverterService>();

      // Converter Service to convert TestResultAggregationRule information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertTestResultAggregationRuleService, TestResultAggregationRuleConverterService>();

      // Converter Service to convert PatientToDoListRemoveRule information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPatientToDoListRemoveRuleService, PatientToDoListRemoveRuleConverterService>();

      // Converter Service to convert QrBarCode information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertQrBarCodeConfigurationService, QrBarCodeConfigurationConverterService>();

      // Converter Service to convert TrackingSystemInformation information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertTrackingSystemInformationService, TrackingSystemInformationConverterService>();

      // Converter Service to convert SiteInformation information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertSiteInformationService, SiteInformationConverterService>();

      // Converter Service to convert EnergyOptions information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertEnergyOptionsService, EnergyOptionsConverterService>();

      // Converter Service to convert ApplicationHost information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertApplicationHostInformationService, ConvertApplicationHostInformationService>();

      // Converter Service to convert CommonDeviceSettings information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertCommonDeviceConfigurationService, CommonDeviceSettingsConverterService>();

      // Converter Service to convert UserManagement information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertUserManagementConfigurationService, UserManagementConfigurationConverterService>();

      // Converter Service to convert Instrument Measurement Preset information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertInstrumentMeasurementPresetService, InstrumentMeasurementPresetConverterService>();

      // Converter Service to convert Specific ABR Instrument Measurement Preset information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertSpecificInstrumentMeasurementPresetService, InstrumentMeasurementAbrPresetConverterService>(Signatures.InstrumentMeasurementPresetAbr);

      // Converter Service to convert Specific ASSR Instrument Measurement Preset information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertSpecificInstrumentMeasurementPresetService, InstrumentMeasurementAssrPresetConverterService>(Signatures.InstrumentMeasurementPresetAssr);

      // Converter Service to convert Specific AEPS Instrument Measurement Preset information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertSpecificInstrumentMeasurementPresetService, InstrumentMeasurementAepsPresetConverterService>(Signatures.InstrumentMeasurementPresetAeps);

      // Converter Service to convert Specific DPOAE Instrument Measurement Preset information
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertSpecificInstrumentMeasurementPresetService, InstrumentMeasurementDpoaePresetConverterService>(Signatures.InstrumentMeasurementPresetDpoae);

      // Localization Service for flash data records and fields
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILocalizeFlashDataRecordService, FlashDataRecordLocalizationService>();
   }

   /// <summary>
   /// Registers the services for the Anna path: downloaded result filtering by tracking patient,
   /// deserialization including audiology tests, and conversion of patient and test details. These
   /// services also depend on the internal services registered by Register.
   /// </summary>
   public static void RegisterAnnaServices(ITypeRegistrationService typeRegistrationService)
   {
      // Same null guard as Register, so a missing registration service fails before any partial
      // registration is made.
      if (typeRegistrationService is null)
      {
         throw new ArgumentNullException(nameof(typeRegistrationService));
      }

      // Downloaded Data Exchange result set Service - Patient and its Flashrecord Paths
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFilterDownloadedDataExchangeResultSetService, DtoTrackingPatientFilterDownloadedDataExchangeResultSetService>();

      // Service to convert/Deserialize byte[] to flash data
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeserializeDeviceRawDataService, AnnaDeviceRawDataDeserializationService>(Signatures.SerializerPathFlashDataWithAudiologyTests);

      // Converter Service to convert Patientinformation
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertDtoPatientInformationService, DtoPatientInformationInformationConvertService>();

      // Converter Service to convert Test details
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertTestDetailService, AudiologyTestInformationConverterService>();
   }

   /// <summary>
   /// Registers the services for the Device API path. The filter and deserializer contracts are the
   /// same ones RegisterAnnaServices uses, with different implementations and a different signature
   /// key. Whether calling both methods on one container keeps the first or the second registration
   /// depends on how TryRegisterTypeAsLifetimeScope treats an existing entry, so check that before
   /// combining them.
   /// </summary>
   public static void RegisterDeviceApiServices(ITypeRegistrationService typeRegistrationService)
   {
      // This filter is registered without a signature key, like the Anna filter, so only one of
      // the two can be the unnamed registration for the contract.
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFilterDownloadedDataExchangeResultSetService, PatientFlashRecordNoFilterDownloadedDataExchangeResultSetService>();

      // Service to convert Flash Data to byte[] data with raw data(if it is present)
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISerializeDeviceRawDataService, DeviceApiRawDataSerializationService>(Signatures.SerializerPathFlashDataWithRaw);

      // Service to convert/Deserializer byte[] to flash data with raw data(if it is present)
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeserializeDeviceRawDataService, DeviceApiRawDataDeserializationService>(Signatures.SerializerPathFlashDataWithRaw);
   }
}
