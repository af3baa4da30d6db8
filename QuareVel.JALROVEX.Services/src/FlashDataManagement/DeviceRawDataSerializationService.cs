/*
 * Turns a data exchange result set meant for an ASAG device into one byte array, and also encodes
 * single values, value sequences and field-numbered values into bytes. The main Serialize fills a
 * flash data container, adding a configuration record first. It then walks the result set's entity
 * types and hands each kind to its own injected converter, which either adds flash records to the
 * container or writes settings into that shared configuration record. Audiology tests are
 * collected separately as raw bytes and placed in front of the bytes produced from the container.
 * A language list, built once per call and ordered with the base language first, feeds the
 * translation converters and the configuration record's predefined languages.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.AudiologyTestManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.InstrumentManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.SiteFacilityManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.UserProfileManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Dto.SiteFacilityManagement;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.InstrumentManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserManagement.Model;
using QuareVel.ProfileManagement.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;

#endregion

namespace QuareVel.JALROVEX.Services.FlashDataManagement;

/// <summary>
/// Represents a device raw data serialization service.
/// </summary>
internal sealed class DeviceRawDataSerializationService : ISerializeDeviceRawDataService
{
	#region Fields

	/// <summary>
	/// Used only inside the Instrument branch, to look up device-specific configuration converters
	/// at serialization time; when one is not registered, its settings are skipped without error.
	/// </summary>
	private readonly ITypeResolverService _typeResolverService;
	/// <summary>
	/// Supplies the empty flash data container that each call to the main Serialize fills.
	/// </summary>
	private readonly ICreateFlashDataService _flashDataCreationService;
	/// <summary>
	/// Turns the filled flash data container into the final byte array; a failure here becomes a
	/// SerializationException.
	/// </summary>
	private readonly ICreateInstrumentRawDataService _instrumentRawDataCreationService;
	/// <summary>
	/// Does the byte encoding behind the generic Serialize overloads; each supported value type is
	/// first mapped to a data exchange type.
	/// </summary>
	private readonly IConvertPcToFlashDataValueService _pcToFlashDataConversionService;
	/// <summary>
	/// Maps the ordered language list to firmware culture codes, which are stored in the
	/// configuration record's PredefinedLanguages.
	/// </summary>
	private readonly IConvertFirmwareCultureService _firmwareCultureConverterService;
	private readonly IConvertDtoDevicePatientService _dtoDevicePatientConverterService;
	private readonly IConvertPatientService _patientConverterService;
	private readonly IConvertPatientStatusInformationService _patientStatusInformationConverterService;
	private readonly IConvertFreeTextCommentService _freeTextCommentConverterService;
	private readonly IConvertPredefinedCommentAssociationService _predefinedCommentAssociationConverterService;
	private readonly IConvertPatientRiskFactorAssociationService _patientRiskFactorAssociationConverterService;
	/// <summary>
	/// Unlike most converters here, its output is a byte sequence that is kept out of the flash
	/// data container and placed before the container's bytes in the result.
	/// </summary>
	private readonly IConvertTestDetailService _audiologyTestConverterService;
	private readonly IConvertTestResultAggregationRuleService _testResultAggregationRuleConverterService;
	private readonly IConvertPatientToDoListRemoveRuleService _patientToDoListRemovalRuleConverterService;
	private readonly IConvertQrBarCodeConfigurationService _qrBarCodeConfigurationConverterService;
	private readonly IConvertTrackingSystemInformationService _trackingSystemInformationConverterService;
	private readonly IConvertPatientFieldConfigurationSetService _patientFieldConfigurationConverterService;
	private readonly IConvertDtoPredefinedCommentTranslationService _predefinedCommentTranslationConverterService;
	private readonly IConvertDtoRiskIndicatorTranslationService _riskIndicatorTranslationConverterService;
	private readonly IConvertRaceTypeService _raceTypeConverterService;
	private readonly IConvertUserService _userConverterService;
	private readonly IConvertUserProfileService _userProfileConverterService;
	private readonly IConvertSiteInformationService _siteInformationConverterService;
	private readonly IConvertFacilityLocationTypeService _facilityLocationTypeConverterService;
	private readonly IConvertPatientScreeningInformationService _patientScreeningInformationConverterService;
	/// <summary>
	/// Maps an instrument's device type and parsed hardware version to a device type ID, which
	/// decides whether algo or QScreen settings are written.
	/// </summary>
	private readonly IProvideAsagInstrumentTypeService _asagDeviceGroupProviderService;
	private readonly IConvertInstrumentMeasurementPresetService _instrumentMeasurementPresetConverterService;
	private readonly IConvertCommonDeviceConfigurationService _commonDeviceSettingsProviderService;
	private readonly IConvertApplicationHostInformationService _applicationHostInformationConverterService;
	private readonly IConvertUserManagementConfigurationService _userManagementConfigurationConverterService;
	/// <summary>
	/// Deferred so the system configuration is loaded on first use of CommonSystemConfiguration
	/// rather than in the constructor; with the default Lazy mode it is loaded once and then reused
	/// for the life of this instance.
	/// </summary>
	private readonly Lazy<CommonSystemConfiguration> _lazyCommonSystemConfiguration;
	/// <summary>
	/// The language that is always part of the device language list and always sorted first.
	/// </summary>
	private readonly string _deviceBaseLanguage;

	#endregion

	#region Properties

	/// <summary>
	/// First access runs the configuration loader; with the default Lazy mode an exception thrown
	/// by the loader is cached and rethrown on every later access.
	/// </summary>
	private CommonSystemConfiguration CommonSystemConfiguration => this._lazyCommonSystemConfiguration.Value;

	#endregion

	#region Constructors

	/// <summary>
	/// Initializes a new device raw data serialization service instance.
	/// </summary>
	/// <param name="typeResolverService">The type resolver service</param>
	/// <param name="flashDataCreationService">The flash data creation service</param>
	/// <param name="instrumentRawDataCreationService">The instrument data creation service</param>
	/// <param name="pcToFlashDataConversionService">The PC to Flash data conversion service</param>
	/// <param name="firmwareCultureConverterService">The firmware culture converter service</param>
	/// <param name="patientConverterService">The patient converter service</param>
	/// <param name="dtoDevicePatientConverterService">The dto device patient converter service</param>
	/// <param name="patientStatusInformationConverterService">The patient status information converter service</param>
	/// <param name="freeTextCommentConverterService">The free text converter service</param>
	/// <param name="predefinedCommentAssociationConverterService">The predefined comment association converter service</param>
	/// <param name="patientRiskFactorAssociationConverterService">The patient risk factor association converter service</param>
	/// <param name="audiologyTestConverterService">The audiology test converter service</param>
	/// <param name="testResultAggregationRuleConverterService">The test result aggregation rule converter service</param>
	/// <param name="patientToDoListRemovalRuleConverterService">The patient to do list removal rule converter service</param>
	/// <param name="qrBarCodeConfigurationConverterService">The qr bar code converter service</param>
	/// <param name="trackingSystemInformationConverterService">The tracking system configuration converter service</param>
	/// <param name="patientFieldConfigurationConverterService">The patient field configuration converter service</param>
	/// <param name="predefinedCommentTranslationConverterService">The predefined comment translation converter service</param>
	/// <param name="riskIndicatorTranslationConverterService">The risk indicator translation converter service</param>
	/// <param name="raceTypeConverterService">The race type converter service</param>
	/// <param name="userConverterService">The user converter service</param>
	/// <param name="userProfileConverterService">The user profile converter service</param>
	/// <param name="siteInformationConverterService">The site information converter service</param>
	/// <param name="facilityLocationTypeConverterService">The facility location type converter service</param>
	/// <param name="patientScreeningInformationConverterService">The device to do information converter service converter service</param>
	/// <param name="asagDeviceGroupProviderService">The ASAG device group provider service</param>
	/// <param name="instrumentMeasurementPresetConverterService">The instrument measurement preset converter service</param>
	/// <param name="commonDeviceSettingsProviderService">The common device settings provider service</param>
	/// <param name="applicationHostInformationConverterService">The application host information converter service</param>
	/// <param name="userManagementConfigurationConverterService">The user management configuration converter service</param>
	/// <param name="loadSystemConfigurationService">The load system configuration service</param>
	public DeviceRawDataSerializationService(ITypeResolverService typeResolverService,
		ICreateFlashDataService flashDataCreationService, ICreateInstrumentRawDataService instrumentRawDataCreationService,
		IConvertPcToFlashDataValueService pcToFlashDataConversionService,
		IConvertFirmwareCultureService firmwareCultureConverterService,
		IConvertPatientService patientConverterService,
		IConvertDtoDevicePatientService dtoDevicePatientConverterService,
		IConvertPatientStatusInformationService patientStatusInformationConverterService,
		IConvertFreeTextCommentService freeTextCommentConverterService,
		IConvertPredefinedCommentAssociationService predefinedCommentAssociationConverterService,
		IConvertPatientRiskFactorAssociationService patientRiskFactorAssociationConverterService,
		IConvertTestDetailService audiologyTestConverterService,
		IConvertTestResultAggregationRuleService testResultAggregationRuleConverterService,
		IConvertPatientToDoListRemoveRuleService patientToDoListRemovalRuleConverterService,
		IConvertQrBarCodeConfigurationService qrBarCodeConfigurationConverterService,
		IConvertTrackingSystemInformationService trackingSystemInformationConverterService,
		IConvertPatientFieldConfigurationSetService patientFieldConfigurationConverterService,
		IConvertDtoPredefinedCommentTranslationService predefinedCommentTranslationConverterService,
		IConvertDtoRiskIndicatorTranslationService riskIndicatorTranslationConverterService,
		IConvertRaceTypeService raceTypeConverterService,
		IConvertUserService userConverterService,
		IConvertUserProfileService userProfileConverterService,
		IConvertSiteInformationService siteInformationConverterService,
		IConvertFacilityLocationTypeService facilityLocationTypeConverterService,
		IConvertPatientScreeningInformationService patientScreeningInformationConverterService,
		IProvideAsagInstrumentTypeService asagDeviceGroupProviderService,
		IConvertInstrumentMeasurementPresetService instrumentMeasurementPresetConverterService,
		IConvertCommonDeviceConfigurationService commonDeviceSettingsProviderService,
		IConvertApplicationHostInformationService applicationHostInformationConverterService,
		IConvertUserManagementConfigurationService userManagementConfigurationConverterService,
		ILoadConfigurationService<CommonSystemConfiguration> loadSystemConfigurationService)
	{
		// Fixed base language: it is added to every language list and ordered ahead of all others
		// by FirmwareConfigurationCultureComparer.
		this._deviceBaseLanguage = "en";
		// Each dependency is checked here, so a missing one fails at construction rather than
		// midway through a serialization.
		this._typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
		this._flashDataCreationService = flashDataCreationService ?? throw new ArgumentNullException(nameof(flashDataCreationService));
		this._instrumentRawDataCreationService = instrumentRawDataCreationService ?? throw new ArgumentNullException(nameof(instrumentRawDataCreationService));
		this._pcToFlashDataConversionService = pcToFlashDataConversionService ?? throw new ArgumentNullException(nameof(pcToFlashDataConversionService));
		this._firmwareCultureConverterService = firmwareCultureConverterService ?? throw new ArgumentNullException(nameof(firmwareCultureConverterService));
		this._patientConverterService = patientConverterService ?? throw new ArgumentNullException(nameof(patientConverterService));
		this._dtoDevicePatientConverterService = dtoDevicePatientConverterService ?? throw new ArgumentNullException(nameof(dtoDevicePatientConverterService));
		this._patientStatusInformationConverterService = patientStatusInformationConverterService ?? throw new ArgumentNullException(nameof(patientStatusInformationConverterService));
		this._freeTextCommentConverterService = freeTextCommentConverterService ?? throw new ArgumentNullException(nameof(freeTextCommentConverterService));
		this._predefinedCommentAssociationConverterService = predefinedCommentAssociationConverterService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationConverterService));
		this._patientRiskFactorAssociationConverterService = patientRiskFactorAssociationConverterService ?? throw new ArgumentNullException(nameof(patientRiskFactorAssociationConverterService));
		this._audiologyTestConverterService = audiologyTestConverterService ?? throw new ArgumentNullException(nameof(audiologyTestConverterService));
		this._testResultAggregationRuleConverterService = testResultAggregationRuleConverterService ?? throw new ArgumentNullException(nameof(testResultAggregationRuleConverterService));
		this._patientToDoListRemovalRuleConverterService = patientToDoListRemovalRuleConverterService ?? throw new ArgumentNullException(nameof(patientToDoListRemovalRuleConverterService));
		this._qrBarCodeConfigurationConverterService = qrBarCodeConfigurationConverterService ?? throw new ArgumentNullException(nameof(qrBarCodeConfigurationConverterService));
		this._trackingSystemInformationConverterService = trackingSystemInformationConverterService ?? throw new ArgumentNullException(nameof(trackingSystemInformationConverterService));
		this._patientFieldConfigurationConverterService = patientFieldConfigurationConverterService ?? throw new ArgumentNullException(nameof(patientFieldConfigurationConverterService));
		this._predefinedCommentTranslationConverterService = predefinedCommentTranslationConverterService ?? throw new ArgumentNullException(nameof(predefinedCommentTranslationConverterService));
		this._riskIndicatorTranslationConverterService = riskIndicatorTranslationConverterService ?? throw new ArgumentNullException(nameof(riskIndicatorTranslationConverterService));
		this._raceTypeConverterService = raceTypeConverterService ?? throw new ArgumentNullException(nameof(raceTypeConverterService));
		this._userConverterService = userConverterService ?? throw new ArgumentNullException(nameof(userConverterService));
		this._userProfileConverterService = userProfileConverterService ?? throw new ArgumentNullException(nameof(userProfileConverterService));
		this._siteInformationConverterService = siteInformationConverterService ?? throw new ArgumentNullException(nameof(siteInformationConverterService));
		this._facilityLocationTypeConverterService = facilityLocationTypeConverterService ?? throw new ArgumentNullException(nameof(facilityLocationTypeConverterService));
		this._patientScreeningInformationConverterService = patientScreeningInformationConverterService ?? throw new ArgumentNullException(nameof(patientScreeningInformationConverterService));
		this._asagDeviceGroupProviderService = asagDeviceGroupProviderService ?? throw new ArgumentNullException(nameof(asagDeviceGroupProviderService));
		this._instrumentMeasurementPresetConverterService = instrumentMeasurementPresetConverterService ?? throw new ArgumentNullException(nameof(instrumentMeasurementPresetConverterService));
		this._commonDeviceSettingsProviderService = commonDeviceSettingsProviderService ?? throw new ArgumentNullException(nameof(commonDeviceSettingsProviderService));
		this._applicationHostInformationConverterService = applicationHostInformationConverterService ?? throw new ArgumentNullException(nameof(applicationHostInformationConverterService));
		this._userManagementConfigurationConverterService = userManagementConfigurationConverterService ?? throw new ArgumentNullException(nameof(userManagementConfigurationConverterService));

		// Only the loader itself is checked here; it is not called until the configuration is
		// first needed.
		if (loadSystemConfigurationService == null) throw new ArgumentNullException(nameof(loadSystemConfigurationService));
		// Passing the method group defers Load until Value is first read.
		this._lazyCommonSystemConfiguration = new Lazy<CommonSystemConfiguration>(loadSystemConfigurationService.Load);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Serializes a ASAG device with its data exchange result set.
	/// </summary>
	/// <param name="asagDevice">The ASAG device</param>
	/// <param name="dataExchangeResultSet">The data exchange result set which contains the entities.</param>
	/// <param name="deviceLocalizationInformation">The device localization information</param>
	/// <param name="deviceUiCulture">The device UI culture</param>
	/// <returns>An array of byte that represents the result set data</returns>
	public byte[] Serialize(AsagDevice asagDevice, IDataExchangeResultSet dataExchangeResultSet,
		Dictionary<int, string> deviceLocalizationInformation,
		string deviceUiCulture)
	{
		// Records are added in the order of the entity type loop, so after the configuration
		// record the container follows the order GetEntityTypes returns.
		var flashData = this._flashDataCreationService.CreateEmptyFlashData();
		// Collects audiology test bytes, which bypass the flash data container and end up in front
		// of its bytes.
		var secureRawData = new List<byte>();

		// Read once before the loop because both the DtoDevicePatient branch and the
		// PatientRiskIndicator branch use it, in whichever order their types come up.
		List<PatientRiskIndicator> patientRiskIndicators = dataExchangeResultSet.GetEntities<PatientRiskIndicator>().ToList();

		// Read before the loop because the language list below is built from these users.
		var users = dataExchangeResultSet.GetEntities<User>().ToList();
		// Keeps distinct, non-empty user languages that also appear among the device's
		// localization values; when deviceLocalizationInformation is null the condition is never
		// true and no user language is kept. Example: users with fr, de and fr plus a localization
		// map holding en and fr give [fr].
		var usedUserLanguages = users.Where(u => !string.IsNullOrEmpty(u?.Language)).Select(u => u.Language).Distinct()
			.Where(l => deviceLocalizationInformation?.ContainsValue(l) == true).ToList();
		// The base language is added even when no user has it or the device map lacks it, so the
		// list is never empty.
		if (!usedUserLanguages.Contains(this._deviceBaseLanguage))
		{
			usedUserLanguages.Add(this._deviceBaseLanguage);
		}

		// The system language is added without the device localization check that user languages
		// must pass.
		string? systemLanguage = this.CommonSystemConfiguration?.SystemLanguage;
		if (!usedUserLanguages.Contains(systemLanguage))
		{
			usedUserLanguages.Add(systemLanguage);
		}
		// Sorts with the base language first and the rest in ordinal order; for example [fr, de,
		// en] becomes [en, de, fr]. The translation and race type converters receive this list,
		// and it sets PredefinedLanguages.
		usedUserLanguages = usedUserLanguages.OrderBy(u => u, new FirmwareConfigurationCultureComparer(this._deviceBaseLanguage)).ToList();

		// Shared configuration record: it is added to the container first, and later branches
		// write their settings into this same object instead of adding records of their own.
		var applicationHost = new DeviceConfigurationFlashRecord();
		this._applicationHostInformationConverterService.AppendToFlash(applicationHost);
		flashData.Add(applicationHost);

		// Read before the loop because the DtoDeviceFacilityInformation branch needs it for the
		// site lookup and that type may come up before Instrument. Only the first instrument in
		// the result set is used.
		Instrument? registeredInstrument = dataExchangeResultSet.GetEntities<Instrument>().FirstOrDefault();

		// Each entity type in the result set is handled by at most one branch; a type that matches
		// none adds nothing, apart from the PredefinedLanguages assignment inside the final else
		// block.
		foreach (Type entityType in dataExchangeResultSet.GetEntityTypes())
		{
			if (entityType == typeof(User))
			{
				// Users
				// Uses the user list read above the loop, so users are enumerated from the result
				// set only once.
				IEnumerable<UserFlashRecord> userFlashRecords = this._userConverterService.Convert(users, true);
				flashData.Add(userFlashRecords);
			}
			else if (entityType == typeof(ProfileAccessPermissionAssociation))
			{
				List<ProfileAccessPermissionAssociation> userProfileFlashRecords
					= dataExchangeResultSet.GetEntities<ProfileAccessPermissionAssociation>().ToList();

				// Profile association records are added only when at least one association exists.
				if (userProfileFlashRecords.Any())
				{
					IEnumerable<UserProfileFlashRecord> usersFlashRecords =
						this._userProfileConverterService.Convert(userProfileFlashRecords);
					flashData.Add(usersFlashRecords);
				}
			}
			else if (entityType == typeof(DtoDevicePatient))
			{
				// Patients list
				List<DtoDevicePatient> dtoDevicePatients
					= dataExchangeResultSet.GetEntities<DtoDevicePatient>().ToList();
				// Patient records get the risk indicators read before the loop and the device UI
				// culture.
				IEnumerable<PatientFlashRecord> patientFlashRecords
					= this._dtoDevicePatientConverterService.Convert(dtoDevicePatients, patientRiskIndicators, deviceUiCulture);
				flashData.Add(patientFlashRecords);

				// Todo List Patient information
				var devicePatientsInformation =
					this._patientScreeningInformationConverterService.Convert(dtoDevicePatients).ToList();

				// To-do list records from the same patients follow the patient records and are
				// added only when the converter returns any.
				if (devicePatientsInformation.Any())
				{
					flashData.Add(devicePatientsInformation);
				}
			}
			else if (entityType == typeof(Patient))
			{
				// Patients list
				IEnumerable<Patient> patients
					= dataExchangeResultSet.GetEntities<Patient>();
				// Unlike the DtoDevicePatient path, these patients are converted without risk
				// indicators or a culture.
				IEnumerable<PatientFlashRecord> patientFlashRecords
					= this._patientConverterService.Convert(patients);
				flashData.Add(patientFlashRecords);
			}
			else if (entityType == typeof(PatientStatusInformation))
			{

				// Patients status information list
				IEnumerable<PatientStatusInformation> patientStatusInformationItems
					= dataExchangeResultSet.GetEntities<PatientStatusInformation>();
				IEnumerable<PatientStatusInformationFlashRecord> statusFlashRecords
					= this._patientStatusInformationConverterService.Convert(patientStatusInformationItems);
				flashData.Add(statusFlashRecords);
			}
			else if (entityType == typeof(FreeTextComment))
			{
				// Patients free text comment list
				IEnumerable<FreeTextComment> freeTextCommentItems
					= dataExchangeResultSet.GetEntities<FreeTextComment>();
				IEnumerable<FreeTextCommentFlashRecord> freeTextCommentFlashRecords
					= this._freeTextCommentConverterService.Convert(freeTextCommentItems);
				flashData.Add(freeTextCommentFlashRecords);
			}
			else if (entityType == typeof(PredefinedCommentAssociation))
			{
				// Patients predefined comment list
				IEnumerable<PredefinedCommentAssociation> patientCommentItems
					= dataExchangeResultSet.GetEntities<PredefinedCommentAssociation>();
				IEnumerable<PredefinedCommentAssociationFlashRecord> predefinedCommentFlashRecords
					= this._predefinedCommentAssociationConverterService.Convert(patientCommentItems);
				flashData.Add(predefinedCommentFlashRecords);
			}
			else if (entityType == typeof(PatientRiskIndicator))
			{
				// Risk factors
				IEnumerable<PatientRiskIndicator> patientRiskIndicatorItems = patientRiskIndicators;
				// Converts the list read before the loop rather than querying the result set
				// again.
				IEnumerable<RiskIndicatorAssociationFlashRecord> riskIndicatorFlashRecords
					= this._patientRiskFactorAssociationConverterService.Convert(patientRiskIndicatorItems);
				flashData.Add(riskIndicatorFlashRecords);
			}
			else
			{
				// Audiology tests are converted straight to bytes and never enter the flash data
				// container.
				if (entityType == typeof(AudiologyTestInformation))
				{
					// Audiology tests
					IEnumerable<AudiologyTestInformation> dbAudiologyTests
						= dataExchangeResultSet.GetEntities<AudiologyTestInformation>();
					List<byte>? audiologyTestsFlashData =
						this._audiologyTestConverterService.Convert(dbAudiologyTests)?.ToList();
					// A null or empty conversion result adds nothing.
					if (audiologyTestsFlashData != null && audiologyTestsFlashData.Any())
					{
						// Kept in secureRawData; once the container has been turned into bytes,
						// these are placed in front of them.
						secureRawData.AddRange(audiologyTestsFlashData);
					}
				}
				else if (entityType == typeof(DtoPatientManagementConfiguration))
				{
					// Patient configuration
					DtoPatientManagementConfiguration? dtoConfig
						= dataExchangeResultSet.GetEntities<DtoPatientManagementConfiguration>().FirstOrDefault();

					// Only the first patient management configuration in the result set is used.
					if (dtoConfig != null)
					{
						// The field configuration record is written only when tracking field
						// configurations exist; otherwise the medical record number and list view
						// settings are not written either.
						if (dtoConfig.TrackingPatientFields?.FieldConfigurations?.Any() == true)
						{
							PatientConfigurationFlashRecord patientFieldConfRec
								= this._patientFieldConfigurationConverterService
									.Convert(dtoConfig.MedicalRecordNumberConfiguration,
										dtoConfig.PatientListViewConfigurationSet,
										dtoConfig.TrackingPatientFields);
							flashData.Add(patientFieldConfRec);
						}
					}

					// The aggregation rule and the to-do removal rule both read
					// PatientManagementConfiguration and write into the shared configuration
					// record rather than adding records.
					if (dtoConfig?.PatientManagementConfiguration != null)
					{
						this._testResultAggregationRuleConverterService.ConvertToFlash(dtoConfig.PatientManagementConfiguration, applicationHost);
					}

					if (dtoConfig?.PatientManagementConfiguration != null)
					{
						this._patientToDoListRemovalRuleConverterService.ConvertToFlash(dtoConfig.PatientManagementConfiguration, applicationHost);
					}

					// Written into the shared record when present, whether or not the field
					// configuration record above was added.
					if (dtoConfig?.QrBarCodeConfiguration != null)
					{
						this._qrBarCodeConfigurationConverterService.ConvertToFlash(dtoConfig.QrBarCodeConfiguration, applicationHost);
					}
				}

				// Runs for every entity type that reaches this else block, matched below or not,
				// so it is set as soon as one such type exists; if the result set holds only the
				// types handled above, it is never assigned here. The value is the same each time
				// because the language list does not change during the loop.
				applicationHost.PredefinedLanguages = this._firmwareCultureConverterService
					.GetFirmwareCultureCodes(usedUserLanguages.ToArray());

				if (entityType == typeof(DtoPredefinedCommentTranslations))
				{
					List<DtoPredefinedCommentTranslations> dtoTranslations
						= dataExchangeResultSet.GetEntities<DtoPredefinedCommentTranslations>().ToList();

					// Translations are converted for every language in the ordered list and added
					// only when the converter returns records.
					if (dtoTranslations.Any())
					{
						var commentTranslations
							= this._predefinedCommentTranslationConverterService
								.Convert(dtoTranslations, usedUserLanguages)
							.ToList();

						if (commentTranslations.Any())
						{
							flashData.Add(commentTranslations);
						}
					}
				}
				else if (entityType == typeof(DtoRiskIndicatorTranslations))
				{
					List<DtoRiskIndicatorTranslations> dtoTranslations
						= dataExchangeResultSet.GetEntities<DtoRiskIndicatorTranslations>().ToList();

					if (dtoTranslations.Any())
					{
						// Same pattern as the comment translations: converted against the ordered
						// language list and skipped when empty.
						var riskIndicatorTranslations
							= this._riskIndicatorTranslationConverterService
								.Convert(dtoTranslations, usedUserLanguages)
							.ToList();

						if (riskIndicatorTranslations.Any())
						{
							flashData.Add(riskIndicatorTranslations);
						}
					}
				}
				else if (entityType == typeof(RaceType))
				{
					List<RaceType> raceTypes = dataExchangeResultSet.GetEntities<RaceType>().ToList();
					if (raceTypes != null && raceTypes.Any())
					{
						// Race types are converted per language in the same ordered list; an empty
						// result adds nothing.
						var raceTypeFlashRecords = this._raceTypeConverterService.Convert(raceTypes, usedUserLanguages).ToList();
						if (raceTypeFlashRecords != null && raceTypeFlashRecords.Any())
						{
							flashData.Add(raceTypeFlashRecords);
						}
					}
				}
				else if (entityType == typeof(TrackingSystemConfiguration))
				{
					// Only the first tracking system configuration is used, and its settings go
					// into the shared record.
					TrackingSystemConfiguration? transConfig =
						dataExchangeResultSet.GetEntities<TrackingSystemConfiguration>()?.FirstOrDefault();

					if (transConfig != null)
					{
						this._trackingSystemInformationConverterService.ConvertToFlash(transConfig, applicationHost);
					}
				}
				else if (entityType == typeof(DtoDeviceFacilityInformation))
				{
					// Facility.LocationType
					List<DtoDeviceFacilityInformation>? currentSiteAllFacLocTypes
						= dataExchangeResultSet.GetEntities<DtoDeviceFacilityInformation>()?.ToList();
					// The converter splits the facility information into facility records and
					// location type records, each added only when non-empty.
					var (facilities, locationTypes)
						= this._facilityLocationTypeConverterService.Convert(currentSiteAllFacLocTypes);
					if (facilities?.Any() == true)
					{
						flashData.Add(facilities);
					}
					if (locationTypes?.Any() == true)
					{
						flashData.Add(locationTypes);
					}

					// Site
					if (registeredInstrument?.SiteId != null)
					{
						// Takes the first facility entry whose site ID equals the instrument's
						// SiteId and uses its site; if none matches, no site information is
						// written.
						Site? site = currentSiteAllFacLocTypes?.Where(flt => flt.Site != null)
							.FirstOrDefault(flt => flt.Site?.Id == registeredInstrument.SiteId)?.Site;
						if (site != null)
						{
							this._siteInformationConverterService.ConvertToFlash(site, applicationHost);
						}
					}
				}
				else if (entityType == typeof(Instrument))
				{
					// A missing or whitespace-only name leaves the record's InstrumentName as it
					// was.
					if (!string.IsNullOrWhiteSpace(registeredInstrument?.Name))
					{
						applicationHost.InstrumentName = registeredInstrument.Name;
					}
					// Device-specific settings need both a device type and a hardware version that
					// parses as an unsigned integer; for example "3" parses to 3, while "3.1"
					// fails and skips both device-specific blocks below.
					if (registeredInstrument?.DeviceType != null
						&& uint.TryParse(registeredInstrument.HardwareVersion, out uint intDeviceHwVersion))
					{
						Guid? asagDeviceTypeId = this._asagDeviceGroupProviderService.Get(
							registeredInstrument.DeviceType.Value,
							intDeviceHwVersion);

						// Algo settings are written only for this device type ID, using the first
						// AlgoCommonSettings entity in the result set.
						if (asagDeviceTypeId == Signatures.QuareVelAlgo7iGeneration1)
						{
							AlgoCommonSettings? algoCommonSettings = dataExchangeResultSet.GetEntities<AlgoCommonSettings>().FirstOrDefault();
							if (algoCommonSettings != null)
							{
								// The converter is optional: when it is not registered, the algo
								// settings are skipped without error.
								var algoConfigurationConversionService = this._typeResolverService.IsResolvable<IConvertAlgoDeviceConfigurationService>() ? this._typeResolverService.Resolve<IConvertAlgoDeviceConfigurationService>() : null;
								algoConfigurationConversionService?.ConvertToFlash(registeredInstrument, algoCommonSettings, applicationHost);
							}
						}

						// Same pattern for QScreen: the first QScreenConfigurationSettings entity,
						// passed to an optional converter resolved at this point.
						if (asagDeviceTypeId == Signatures.QuareVelQScreenGeneration1)
						{
							QScreenConfigurationSettings? qScreenConfigurationSettings = dataExchangeResultSet.GetEntities<QScreenConfigurationSettings>().FirstOrDefault();
							if (qScreenConfigurationSettings != null)
							{
								var qScreenConfigurationConversionService = this._typeResolverService.IsResolvable<IConvertQScreenConfigurationSettingsService>() ? this._typeResolverService.Resolve<IConvertQScreenConfigurationSettingsService>() : null;
								qScreenConfigurationConversionService?.ConvertToFlash(registeredInstrument, qScreenConfigurationSettings, applicationHost);
							}
						}
					}

					// Device settings
					CommonDeviceSettings? deviceSettings = dataExchangeResultSet.GetEntities<CommonDeviceSettings>()?.FirstOrDefault();
					// Common device settings, like the user management configuration below, are
					// read only in this branch, so they reach the record only when the result set
					// contains the Instrument type; both converters also receive the ASAG device.
					if (deviceSettings != null)
					{
						this._commonDeviceSettingsProviderService.ConvertToFlash(asagDevice, deviceSettings, applicationHost);
					}

					UserManagementConfiguration? userManagementConfiguration = dataExchangeResultSet.GetEntities<UserManagementConfiguration>()?.FirstOrDefault();
					if (userManagementConfiguration != null)
					{
						this._userManagementConfigurationConverterService.ConvertToFlash(asagDevice, userManagementConfiguration, applicationHost);
					}
				}
				else if (entityType == typeof(InstrumentMeasurementPreset))
				{
					// Presets are ordered by name before conversion, so their flash records follow
					// that order whatever the result set order.
					var instrumentMeasurementPresets
						= dataExchangeResultSet.GetEntities<InstrumentMeasurementPreset>().OrderBy(p => p.Name).ToList();

					var flashRecords = this._instrumentMeasurementPresetConverterService.Convert(instrumentMeasurementPresets);

					// Added even when the preset list is empty, unlike most branches above, which
					// skip empty results.
					flashData.Add(flashRecords);
				}
			}
		}

		// All records, including the configuration record with every setting written into it
		// during the loop, are encoded here; a failure throws SerializationException.
		if (!this._instrumentRawDataCreationService.TryCreateRawData(flashData, out byte[]? result))
		{
			throw new SerializationException("Can't create instrument raw data from the result set.");
		}

		// When audiology bytes exist, the result becomes those bytes followed by the container
		// bytes; for example 10 audiology bytes and 200 container bytes give 210 bytes, audiology
		// first.
		if (secureRawData != null && secureRawData.Any())
        {
            secureRawData.AddRange(result);
            result = secureRawData.ToArray();
        }

		return result;
	}

	/// <summary>
	/// Serializes a <see cref="Nullable{T}" />.
	/// </summary>
	/// <typeparam name="T">The value type.</typeparam>
	/// <param name="value">The value.</param>
	/// <returns>An array of byte or <c>null</c>.</returns>
	/// <exception cref="InvalidOperationException">
	/// The type <typeparamref name="T" /> is not supported.
	/// </exception>
	public byte[] Serialize<T>(T? value) where T : struct
	{
		// Only primitive numeric types, decimal, Guid and DateTime are supported. Anything else
		// throws InvalidOperationException.
		byte[] result;

		// Only primitive numeric types and decimal reach the switch; bool, char and the
		// pointer-sized integers are primitive too, but they fall to the default case and throw.
		if ((typeof(T).IsPrimitive || typeof(T) == typeof(decimal)) && !typeof(T).IsEnum)
		{
			// The type code comes from T, not from the value, so the branch is fixed per T and a
			// null value is passed on unchanged to the converter.
			switch (Type.GetTypeCode(typeof(T)))
			{
				case TypeCode.Byte:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(
							QuareVel.DataExchange.Model.DataExchangeDataType.UInt8, value);
						break;
					}
				case TypeCode.SByte:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(QuareVel.DataExchange.Model.DataExchangeDataType.Int8,
							value);
						break;
					}
				case TypeCode.UInt16:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(
							QuareVel.DataExchange.Model.DataExchangeDataType.UInt16, value);
						break;
					}
				case TypeCode.UInt32:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(
							QuareVel.DataExchange.Model.DataExchangeDataType.UInt32, value);
						break;
					}
				case TypeCode.UInt64:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(
							QuareVel.DataExchange.Model.DataExchangeDataType.UInt64, value);
						break;
					}
				case TypeCode.Int16:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(
							QuareVel.DataExchange.Model.DataExchangeDataType.Int16, value);
						break;
					}
				case TypeCode.Int32:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(
							QuareVel.DataExchange.Model.DataExchangeDataType.Int32, value);
						break;
					}
				case TypeCode.Int64:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(
							QuareVel.DataExchange.Model.DataExchangeDataType.Int64, value);
						break;
					}
				// Decimal shares the Float data exchange type with float rather than having its
				// own encoding.
				case TypeCode.Decimal:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(QuareVel.DataExchange.Model.DataExchangeDataType.Float,
							value);
						break;
					}
				case TypeCode.Double:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(
							QuareVel.DataExchange.Model.DataExchangeDataType.Double, value);
						break;
					}
				case TypeCode.Single:
					{
						result = this._pcToFlashDataConversionService.GetByteArray(QuareVel.DataExchange.Model.DataExchangeDataType.Float,
							value);
						break;
					}
				default:
					{
						throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
					}
			}

			return result;
		}

		// Guid and DateTime are tested on the value, so a null value matches neither pattern and
		// throws, unlike null numeric values, which reach the converter.
		if (value is Guid)
		{
			result = this._pcToFlashDataConversionService.GetByteArray(
				QuareVel.DataExchange.Model.DataExchangeDataType.Guid, value);
		}
		else if (value is DateTime)
		{
			result = this._pcToFlashDataConversionService.GetByteArray(
				QuareVel.DataExchange.Model.DataExchangeDataType.DateTime, value);
		}
		else
		{
			throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
		}

		return result;
	}

	/// <summary>
	/// Serializes all value in an <see cref="IEnumerable{T}" />.
	/// </summary>
	/// <param name="values">The enumerable with values</param>
	/// <typeparam name="T">The value type</typeparam>
	/// <returns>An array of byte or <c>null</c> if the type is not supported</returns>
	public byte[] Serialize<T>(IEnumerable<T>? values) where T : struct
	{
		// Materialized once so the emptiness check and the loop enumerate the source only once.
		var inProperties = values?.ToList();
		// Null and empty input both give an empty array, without checking whether T is supported.
		if (inProperties?.Any() != true)
		{
			return Array.Empty<byte>();
		}

		var result = new List<byte>();

		foreach (T currentProp in inProperties)
		{
			// Each element goes through the single-value overload, so an unsupported T throws on
			// the first element; element bytes are concatenated with no separator or count. If
			// each ushort encodes to two bytes, three values give six bytes.
			byte[] elementBytes = this.Serialize<T>(currentProp);
			if (elementBytes?.Any() == true)
			{
				result.AddRange(elementBytes);
			}
		}

		return result.ToArray();
	}

	/// <summary>
	/// Serializes a <see cref="Nullable{T}" />.
	/// </summary>
	/// <typeparam name="T">The value type.</typeparam>
	/// <param name="ufn">The unique field number</param>
	/// <param name="value">The value.</param>
	/// <returns>An array of byte or <c>null</c>.</returns>
	public byte[] Serialize<T>(UniqueFieldNumber ufn, T? value) where T : struct
	{
		// Encodes a field as field number, then value length, then value bytes; the field number
		// is cast to ushort before encoding.
		byte[] ufnAsByte = this.Serialize<ushort>((ushort)ufn) ?? Array.Empty<byte>();

		byte[] valueBytes = this.Serialize(value) ?? Array.Empty<byte>();
		// The length header counts only the value bytes, not the four header bytes.
		byte[] valueLengthBytes = this.Serialize<ushort>((ushort)valueBytes.Length) ?? Array.Empty<byte>();

		// The fixed 4 assumes the field number and the length each encode to two bytes. Example:
		// an int value encoded as 4 bytes yields 8 bytes, holding field number, length 4, then the
		// value.
		byte[] result = new byte[4 + valueBytes.Length];

		System.Buffer.BlockCopy(ufnAsByte, 0, result, 0, ufnAsByte.Length);
		// The length is written right after the field number, at an offset equal to the field
		// number's byte count.
		System.Buffer.BlockCopy(valueLengthBytes, 0, result, ufnAsByte.Length, valueLengthBytes.Length);

		if (valueBytes.Length > 0) // it can be an empty object, we dont need this
		{
			System.Buffer.BlockCopy(valueBytes, 0, result, ufnAsByte.Length + valueLengthBytes.Length, valueBytes.Length);
		}

		return result;
	}

	/// <summary>
	/// Orders language codes with the base language ahead of all others and the rest ordinally; it
	/// is used only to sort the device language list.
	/// </summary>
	private class FirmwareConfigurationCultureComparer : IComparer<string>
	{
		private readonly string _deviceBaseLanguage;

		public FirmwareConfigurationCultureComparer(string deviceBaseLanguage)
		{
			this._deviceBaseLanguage = deviceBaseLanguage ?? throw new ArgumentNullException(nameof(deviceBaseLanguage));
		}

		public int Compare(string x, string y)
		{
			// The base language match ignores case, so "EN" would also sort first; returning -1 as
			// soon as x matches ranks the base language below everything, which holds for the
			// distinct list it sorts.
			if (string.Compare(x, this._deviceBaseLanguage, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return -1;
			}
			if (string.Compare(y, this._deviceBaseLanguage, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				return 1;
			}

			// Ordinal comparison is case-sensitive, so uppercase codes sort before lowercase ones,
			// for example "De" before "de".
			return string.CompareOrdinal(x, y);
		}
	}

	#endregion
}
