/*
 * Builds one eSP test result record from a stored audiology test and a caller-supplied patient
 * object. CreateS4HTestExportRecord maps the test into a single-element test array on the patient
 * and wraps it with the transmission id as message reference. It then fills screener, equipment
 * and test location from four lookup maps (users, instruments, facilities, location types). Each
 * map is built lazily on first access and then reused for the life of the instance, so later
 * changes to that data are not seen. Data that cannot be mapped is left out rather than failing
 * the export, and non-numeric user logins or instrument codes are logged and reported through the
 * context's tracking service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Compression.ZLib.Contracts.Services;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.PRISARIA.England;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.Model.Internals;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using AudiologyTestType = QuareVel.AudiologyTestManagement.Model.Enums.TestType;
using IAsagTestInformation = QuareVel.JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation;
using TestType = QuareVel.DataExchange.PRISARIA.England.TestType;

namespace PATH.DataExchange.PRISARIA.England.Services.Export
{
	/// <summary>
	/// S4H test export record service implementation.
	/// </summary>
	internal class S4HTestExportRecordService : ICreateS4HTestExportRecordService
	{
		private readonly ILogger _logger;
		private readonly QuareVel.IoC.Contracts.Services.ITypeResolverService _typeResolverService;
		private readonly IEntitySerializationProviderService<string> _entitySerializationProviderService;
		private readonly IProvideZLibCompressionService _zlibCompressionService;
		private readonly IS4HTestIdProviderService _s4HTestIdProviderService;
		/// <summary>
		/// Read once in the constructor; SetImage uses it to decide whether the test image is
		/// zlib-compressed.
		/// </summary>
		private readonly ApplicationBranding _applicationBranding;

		// Mappings:
		private readonly Lazy<UserMap> _userMap;
		/// <summary>
		/// Lazy&lt;T&gt; runs each factory at most once and caches the result; if a factory throws,
		/// such as CreateInstrumentMap on a failed load, the same exception is rethrown on every
		/// later access.
		/// </summary>
		private readonly Lazy<InstrumentMap> _instrumentMap;
		private readonly Lazy<FacilityMap> _facilityMap;
		private readonly Lazy<LocationTypeMap> _locationTypeMap;
		
		/// <summary>
		/// Reading any of these properties triggers the corresponding map load, so a map that is
		/// never needed by any test is never loaded.
		/// </summary>
		private UserMap UserIdToInfoMap => _userMap.Value;
		private InstrumentMap InstrumentIdToInfoMap => _instrumentMap.Value;
		private FacilityMap FacilityIdToCodesMap => _facilityMap.Value;
		private LocationTypeMap LocationIdToInfoMap => _locationTypeMap.Value;

		/// <summary>
		/// All arguments are null-checked, but only the application system information service is
		/// called here; the list and management services are captured by the map factories and used
		/// on first map access.
		/// </summary>
		public S4HTestExportRecordService(
			ILogFactoryService logFactoryService,
			IS4HTestIdProviderService s4HTestIdProviderService,
			IProvideFacilityManagementService facilityManagementService,
			IProvideSiteManagementService siteManagementService,
			ILoadLocationListService loadLocationListService,
			ILoadUserListService loadUserListService,
			ILoadInstrumentListService loadInstrumentListService,
			IApplicationSystemInformationService applicationSystemInformationService,
			QuareVel.IoC.Contracts.Services.ITypeResolverService typeResolverService,
			IEntitySerializationProviderService<string> entitySerializationProviderService,
			IProvideZLibCompressionService zlibCompressionService)
		{
			if (logFactoryService == null)
			{
				throw new ArgumentNullException(nameof(logFactoryService));
			}

			if (facilityManagementService == null)
			{
				throw new ArgumentNullException(nameof(facilityManagementService));
			}

			if (siteManagementService == null)
			{
				throw new ArgumentNullException(nameof(siteManagementService));
			}

			if (loadLocationListService == null)
			{
				throw new ArgumentNullException(nameof(loadLocationListService));
			}

			if (loadUserListService == null)
			{
				throw new ArgumentNullException(nameof(loadUserListService));
			}

			if (loadInstrumentListService == null)
			{
				throw new ArgumentNullException(nameof(loadInstrumentListService));
			}

			if (applicationSystemInformationService == null)
			{
				throw new ArgumentNullException(nameof(applicationSystemInformationService));
			}

			_s4HTestIdProviderService = s4HTestIdProviderService ?? throw new ArgumentNullException(nameof(s4HTestIdProviderService));
			_typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
			_entitySerializationProviderService = entitySerializationProviderService ?? throw new ArgumentNullException(nameof(entitySerializationProviderService));
			_zlibCompressionService = zlibCompressionService ?? throw new ArgumentNullException(nameof(zlibCompressionService));

            // The lambdas capture the load services instead of storing them as fields, which is
            // why those services have no fields of their own.
            _userMap = new Lazy<UserMap>(() => CreateUserMap(loadUserListService));
            _instrumentMap = new Lazy<InstrumentMap>(() => CreateInstrumentMap(loadInstrumentListService));
            _facilityMap = new Lazy<FacilityMap>(() => CreateFacilityMap(facilityManagementService, siteManagementService));
            _locationTypeMap = new Lazy<LocationTypeMap>(() => CreateLocationMap(loadLocationListService));

			_applicationBranding = applicationSystemInformationService.Get().ApplicationBranding;

			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		/// <summary>
		/// Mutates s4HPatient by replacing its Tests, so the same patient object should not be
		/// shared between records that must keep different tests. The test fields are mapped first,
		/// then the transmission wrapper is filled; each Set method only assigns its own property
		/// and leaves it null when nothing can be mapped.
		/// </summary>
		public eSPTestResultType CreateS4HTestExportRecord(
			Guid s4HTransmissionId,
			PatientType s4HPatient,
			AudiologyTestInformation audiologyTestInformation,
			IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			// Map the test:
			TestType s4HTest = GetEspTest(audiologyTestInformation);
			// Any tests already on the patient are replaced, so every record carries exactly one
			// test.
			s4HPatient.Tests = new TestType[] { s4HTest };

			// Transmission:
			eSPTestResultType s4HTestResult = new eSPTestResultType
			{
				// Test transmission UUID:
				MessageRef = Convert
					.ToString(s4HTransmissionId),
				// Patient:
				Patient = s4HPatient,
			};

			SetScreener(s4HTestResult, audiologyTestInformation, dataExchangeContext);
			SetEquipment(s4HTestResult, audiologyTestInformation, dataExchangeContext);
			SetLocationType(s4HTestResult, audiologyTestInformation);

			return s4HTestResult;
		}

		private void SetScreener(
			eSPTestResultType s4HTestResult,
			AudiologyTestInformation audiologyTestInformation,
			IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			// Screener stays unset, with no log or tracking message, when the test has no user id
			// or the id is not in the user map.
			if (audiologyTestInformation.UserAccountId.HasValue
			    && UserIdToInfoMap.TryGetValue(audiologyTestInformation.UserAccountId.Value, out var userTuple))
			{
				// The login id must parse as an int: "1234" becomes espUserID 1234, while "abc" is
				// logged and tracked and no screener is written.
				if (!int.TryParse(userTuple.LoginId, out var espUserId))
				{
					_logger.Info(
						$"Ignoring test user '{userTuple.LoginName}' because login id '{userTuple.LoginId}' is not numerical.");

					// The literal format is used only when the resource string is null; it takes
					// login name and login id in that order.
					dataExchangeContext.TrackingService.TrackMessage(
						dataExchangeContext,
						EspDataExchangeMessageCategory.ExportIgnoredTestUser,
						string.Format(
							EspResources.Esp_ExportIgnoredTestUser ?? "'{0}' / '{1}'",
							userTuple.LoginName,
							userTuple.LoginId));
				}
				else
				{
					// Set screener:
					s4HTestResult.Screener = new ScreenerType
					{
						// Service/user ID = CAP / ASAG user login (if int)
						espUserID = espUserId,
						// Screener ID = CAP / ASAG user name
						ScreenerId = userTuple.LoginName,
					};
				}
			}
		}

		/// <summary>
		/// Equipment is written only when the instrument id is mapped and its code is numeric; the
		/// probe id is an optional extra taken from the deserialized raw test data.
		/// </summary>
		private void SetEquipment(
			eSPTestResultType s4HTestResult,
			AudiologyTestInformation audiologyTestInformation,
			IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			// eSP device / instrument:
			if (audiologyTestInformation.InstrumentId.HasValue
			    && InstrumentIdToInfoMap.TryGetValue(audiologyTestInformation.InstrumentId.Value, out string code))
			{
				// Convert to numerical device code:
				if (!int.TryParse(code, out int espDeviceCode))
				{
					Guid instrumentId = audiologyTestInformation.InstrumentId.Value;
					Guid testId = audiologyTestInformation.Id;

					_logger.Info(
						$"Skipping instrument with ID '{instrumentId}' for test ID '{testId}' because code '{code}' is not numerical.");

					dataExchangeContext.TrackingService.TrackMessage(
						dataExchangeContext,
						EspDataExchangeMessageCategory.ExportIgnoredTestInstrument,
						string.Format(
							EspResources.Esp_ExportIgnoredTestInstrument ?? "'{0}' / '{1}' / '{2}'",
							instrumentId,
							testId,
							code));
				}
				else
				{
					// Get "rich" test information, which fortunately contains a LOT of the test data:
					IAsagTestInformation? testDetails = default;

					// Deserialization exists here only to find a probe serial, so any failure is
					// downgraded to a warning and the equipment record is still written without a
					// probe id.
					try
					{
						if (audiologyTestInformation.TestRawData != null)
						{
							// The deserializer is resolved by the test's own serializer id, and
							// the result is cast with 'as', so a detail object of any other type
							// also leaves testDetails null.
							testDetails = _typeResolverService.Resolve<IDeserializeTestDetailDataService>(audiologyTestInformation.TestRawDataSerializerId)
								.Deserialize(
									audiologyTestInformation.TestRawData,
									audiologyTestInformation.TestRawDataType,
									audiologyTestInformation.TestRawDataSerializerConfigurationId) as IAsagTestInformation;
						}
					}
					catch (Exception e)
					{
						_logger.Warning(e, $"Could not retrieve probe information for test ID '{audiologyTestInformation.Id}'.");
						testDetails = default;
					}

					// Set equipment:
					s4HTestResult.Equipment = new EquipmentType
					{
						// Summit device code (Known numerical code to identify which model of equipment used to perform test)
						espDeviceCode = espDeviceCode,
					};

					if (testDetails != null)
					{
						// Probe ID:
						s4HTestResult.Equipment.ProbeId = GetProbeSerial(testDetails);
					}
				}
			}
		}

		/// <summary>
		/// The first transducer serial takes priority over the single probe serial: list [5501,
		/// 5502] gives "5501"; an empty or null list with ProbeSerialNumber 77 gives "77". When
		/// neither is present, Convert.ToString receives a null object and returns an empty string.
		/// </summary>
		private string GetProbeSerial(IAsagTestInformation? testDetails)
		{
			if (testDetails == null)
			{
				return string.Empty;
			}

			long? probeSerial =
				testDetails.TransducerSerialNumberList is { Length: > 0 }
					? testDetails.TransducerSerialNumberList[0]
					: testDetails.ProbeSerialNumber;

			return Convert.ToString(probeSerial);
		}

		/// <summary>
		/// TestLocation is written only when the facility id is mapped. SiteCode may still be null
		/// when the facility's site is not among the active sites, and FacilityLocation is added
		/// only when the location id maps to one of the known location types.
		/// </summary>
		private void SetLocationType(eSPTestResultType s4HTestResult, AudiologyTestInformation test)
		{
			if (test.FacilityId.HasValue
			    && FacilityIdToCodesMap.TryGetValue(test.FacilityId.Value, out var facilityCodes))
			{
				TestLocationType s4HLocationInfo = new TestLocationType
				{
					FacilityId = facilityCodes.FacilityCode,
					SiteCode = facilityCodes.SiteCode,
				};

				if (test.FacilityLocationId.HasValue)
				{
					if (LocationIdToInfoMap.TryGetValue(test.FacilityLocationId.Value, out var facilityLocationType))
					{
						s4HLocationInfo.FacilityLocation = facilityLocationType;
					}
				}

				s4HTestResult.TestLocation = s4HLocationInfo;
			}
		}

		/// <summary>
		/// TestId comes from the id provider using the test detail id, and EndDate is the stored
		/// test date; the Set methods below then fill optional fields, each leaving its field unset
		/// when the source data does not allow a mapping.
		/// </summary>
		private TestType GetEspTest(AudiologyTestInformation audiologyTestInformation)
		{
			TestType s4HTest = new TestType
			{
				// TestID (3.7 "Test ID")
				TestId = _s4HTestIdProviderService.GetS4HTestId(audiologyTestInformation.TestDetailId),
				EndDate = audiologyTestInformation.TestDate,
			};

			SetDuration(s4HTest, audiologyTestInformation);
			SetEar(s4HTest, audiologyTestInformation);
			SetTestType(s4HTest, audiologyTestInformation);
			SetTestResult(s4HTest, audiologyTestInformation);
			SetImage(s4HTest, audiologyTestInformation);

			return s4HTest;
		}

		/// <summary>
		/// Duration and StartDate are set only when the test date is not default and a duration
		/// exists.
		/// </summary>
		private static void SetDuration(TestType espTest, AudiologyTestInformation test)
		{
			// Test duration:
			if (test.TestDate != default
			    && test.Duration.HasValue)
			{
				// One problem: Caps durations are in milliseconds: But eSP expects seconds:
				DateTime testDate = test.TestDate;
				int testDurationInMs = test.Duration.Value;

				// Stored durations are milliseconds and integer division truncates, with a floor
				// of one second: 2500 ms gives 2, and 300 ms gives 0, raised to 1. The same
				// seconds value is subtracted from the end date, so StartDate and Duration always
				// agree.
				int testDurationInSeconds = Math.Max(testDurationInMs / 1000, 1);

				espTest.Duration = Convert.ToString(testDurationInSeconds);
				espTest.StartDate = testDate.AddSeconds(-testDurationInSeconds);
			}
		}

		/// <summary>
		/// Only left and right ear tests set Ear; any other test object leaves it unset.
		/// </summary>
		private static void SetEar(TestType espTest, AudiologyTestInformation test)
		{
			// Test ear:
			switch (test.ETestObject)
			{
				case TestObject.LeftEar:
					espTest.Ear = EarType.Left;
					break;
				case TestObject.RightEar:
					espTest.Ear = EarType.Right;
					break;
			}
		}

		private static void SetTestType(TestType espTest, AudiologyTestInformation test)
		{
			// Test types other than these three give a null TestType1 rather than an error.
			espTest.TestType1 = test.ETestType switch
			{
				// AMP => ABR:
				AudiologyTestType.AbrScreening => TestTypeType.AABR,
				// TOAE => Transient:
				AudiologyTestType.TeoaeScreening => TestTypeType.Transient,
				// DPOAE => DP
				AudiologyTestType.DPOAE => TestTypeType.Dp,

				// Not supported:
				_ => default(TestTypeType?),
			};
		}

		/// <summary>
		/// The result is taken from the ear that was tested. Test objects other than left or right
		/// ear return early with TestOutcome unset, while a null result or anything other than Pass
		/// or Refer maps to Incomplete.
		/// </summary>
		private static void SetTestResult(TestType espTest, AudiologyTestInformation test)
		{
			AudiologyTestResult? testResult;

			switch (test.ETestObject)
			{
				case TestObject.LeftEar:
					testResult = test.ELeftEarTestResult;
					break;
				case TestObject.RightEar:
					testResult = test.ERightEarTestResult;
					break;
				default:
					return;
			}

			// Test result:
			espTest.TestOutcome = testResult switch
			{
				AudiologyTestResult.Pass => TestTypeTestOutcome.CR,
				AudiologyTestResult.Refer => TestTypeTestOutcome.NCR,
				_ => TestTypeTestOutcome.Incomplete,
			};
		}

		/// <summary>
		/// Packs the raw data together with its type, serializer id and configuration id, so the
		/// receiver has what it needs to deserialize it again. The package is serialized to text
		/// and encoded as UTF-8 bytes. Without raw data, on an empty serialization or on any
		/// exception, TestImageArray stays unset; failures are logged as errors but do not stop the
		/// export.
		/// </summary>
		private void SetImage(TestType espTest, AudiologyTestInformation audiologyTestInformation)
		{
			byte[]? testRawData = audiologyTestInformation.TestRawData;

			if (testRawData == null)
			{
				return;
			}

			// TestImage:
			EspTestImage espTestImage = new EspTestImage
			{
				RawData = testRawData,
				RawType = audiologyTestInformation.TestRawDataType,
				SerializerId = audiologyTestInformation.TestRawDataSerializerId,
				ConfigId = audiologyTestInformation.TestRawDataSerializerConfigurationId,
			};

			try
			{
				// All other fields can go into the test image:
				string serializedText = _entitySerializationProviderService
					.Serialize(espTestImage);
				if (!string.IsNullOrEmpty(serializedText))
				{
					byte[] testImage = Encoding.UTF8.GetBytes(serializedText);

					// Client version: Compress data:
					if (_applicationBranding == ApplicationBranding.Pulse)
					{
						testImage = _zlibCompressionService.Compress(testImage);
					}

					espTest.TestImageArray = testImage;
				}
			}
			catch (Exception e)
			{
				_logger.Error(e, $"Could not serialize test raw data for test ID {audiologyTestInformation.Id}.");
			}
		}

		/// <summary>
		/// Maps user id to login id and login name; a duplicate id keeps the last entry loaded.
		/// </summary>
		private UserMap CreateUserMap(ILoadUserListService loadUserListService)
		{
			var userMap = new UserMap();

			foreach (var user in loadUserListService.Load(false))
			{
				userMap[user.Id] = (user.LoginId, user.LoginName);
			}

			return userMap;
		}

		/// <summary>
		/// Unlike the other map factories, this one throws when loading fails. Because the map is
		/// read only for tests that have an instrument id, the exception surfaces from SetEquipment
		/// and stays cached in the Lazy.
		/// </summary>
		private static InstrumentMap CreateInstrumentMap(ILoadInstrumentListService loadInstrumentListService)
		{
			var dtoInstrumentUsersAndFacilitiesLoadResults = loadInstrumentListService.Load();
			if (!dtoInstrumentUsersAndFacilitiesLoadResults.IsOperationSuccessful)
			{
				throw new DataExchangeException(
					$"Could not load instruments: {dtoInstrumentUsersAndFacilitiesLoadResults.MessageId}");
			}

			var instrumentMap = new InstrumentMap();

			foreach (var dtoInstrumentUsersAndFacilitiesLoadResult in dtoInstrumentUsersAndFacilitiesLoadResults.Entities)
			{
				QuareVel.InstrumentManagement.Model.Instrument instrument = dtoInstrumentUsersAndFacilitiesLoadResult
					.Instrument;

				instrumentMap[instrument.Id] = instrument.Code;
			}

			return instrumentMap;
		}

		/// <summary>
		/// Site codes are collected only from active sites, so a facility whose site is not active,
		/// or is unknown, is stored with a null SiteCode instead of being dropped.
		/// </summary>
		private static FacilityMap CreateFacilityMap(
			IProvideFacilityManagementService facilityManagementService,
			IProvideSiteManagementService siteManagementService)
		{
			var siteMap = new Dictionary<Guid, string>();

			foreach ((Guid siteId, string siteCode) in siteManagementService.GetCodesFromActiveSites())
			{
				siteMap[siteId] = siteCode;
			}

			var facilityMap = new FacilityMap();

			foreach ((Guid facilityId, string facilityCode, Guid siteId) in facilityManagementService.GetCodesAndSiteIds())
			{
				siteMap.TryGetValue(siteId, out string? siteCode);

				facilityMap[facilityId] = (
					FacilityCode: facilityCode,
					SiteCode: siteCode);
			}

			return facilityMap;
		}

		/// <summary>
		/// Location names are matched case-insensitively against three known names: "home visit"
		/// maps to HomeVisit, while a name such as "Day Clinic" matches none and is left out of the
		/// map, so tests at that location get no FacilityLocation.
		/// </summary>
		private static LocationTypeMap CreateLocationMap(ILoadLocationListService loadLocationListService)
		{
			var locationTypeMap = new LocationTypeMap();

			var knownLocationTypeMappings = new Dictionary<string, FacilityLocationType>
			{
				{ "Inpatient", FacilityLocationType.Inpatient },
				{ "Outpatient", FacilityLocationType.Outpatient },
				{ "Home Visit", FacilityLocationType.HomeVisit },
			};

			foreach (var locationType in loadLocationListService.Load(false))
			{
				string locationName = locationType.Name;

				foreach (var (knownLocationName, facilityLocationType) in knownLocationTypeMappings)
				{
					if (string.Compare(locationName, knownLocationName, StringComparison.OrdinalIgnoreCase) == 0)
					{
						locationTypeMap[locationType.Id] = facilityLocationType;
						break;
					}
				}
			}

			return locationTypeMap;
		}

		// Mapping implementations:
		internal class UserMap : Dictionary<Guid, (string LoginId, string LoginName)>
		{
			// Left empty on purpose
		}

		/// <summary>
		/// Values are the raw instrument codes; whether a code is numeric is checked only at export
		/// time in SetEquipment.
		/// </summary>
		internal class InstrumentMap : Dictionary<Guid, string>
		{
			// Left empty on purpose
		}

		/// <summary>
		/// Mapping from facility IDs to codes.
		/// </summary>
		internal class FacilityMap : Dictionary<Guid, (string FacilityCode, string? SiteCode)>
		{
			// Left empty on purpose
		}

		/// <summary>
		/// Contains only locations whose names matched a known location type.
		/// </summary>
		internal class LocationTypeMap : Dictionary<Guid, FacilityLocationType>
		{
			// Left empty on purpose
		}
	}
}
