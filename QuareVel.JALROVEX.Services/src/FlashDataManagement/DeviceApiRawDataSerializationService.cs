#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.LicenseManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.SiteManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.DataExchangeResultSets;

namespace QuareVel.JALROVEX.Services.FlashDataManagement {
	/// <summary>
	/// Device api raw data serialization service implementation.
	/// </summary>
	internal sealed class DeviceApiRawDataSerializationService : ISerializeDeviceRawDataService {
		/// <summary>
		/// The flash data creation service used by the device api raw data serialization service.
		/// </summary>
		private readonly ICreateFlashDataService _flashDataCreationService;

		/// <summary>
		/// The instrument raw data creation service used by the device api raw data serialization service.
		/// </summary>
		private readonly ICreateInstrumentRawDataService _instrumentRawDataCreationService;

		/// <summary>
		/// The pc to flash data conversion service used by the device api raw data serialization service.
		/// </summary>
		private readonly IConvertPcToFlashDataValueService _pcToFlashDataConversionService;

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceApiRawDataSerializationService"/> class.
		/// </summary>
		/// <param name="flashDataCreationService">The flash data creation service used by the device api raw data serialization service.</param>
		/// <param name="instrumentRawDataCreationService">The instrument raw data creation service used by the device api raw data serialization service.</param>
		/// <param name="pcToFlashDataConversionService">The pc to flash data conversion service.</param>
		public DeviceApiRawDataSerializationService(ICreateFlashDataService flashDataCreationService, ICreateInstrumentRawDataService instrumentRawDataCreationService, IConvertPcToFlashDataValueService pcToFlashDataConversionService) {
			// All three services are required. A missing one fails here at construction instead of
			// at the first serialization.
			_flashDataCreationService = flashDataCreationService ?? throw new ArgumentNullException(nameof(flashDataCreationService));
			_instrumentRawDataCreationService = instrumentRawDataCreationService ?? throw new ArgumentNullException(nameof(instrumentRawDataCreationService));
			_pcToFlashDataConversionService = pcToFlashDataConversionService ?? throw new ArgumentNullException(nameof(pcToFlashDataConversionService));
		}

		/// <summary>
		/// Serializes the provided data exchange result set to a byte array with item types defined by the <see cref="QuareVel.DataExchange.Model.DataExchangeDataType"/>.
		/// </summary>
		/// <param name="asagDevice">The instance representing the target device.</param>
		/// <param name="dataExchangeResultSet">The data exchange result set containing entities which needs to be serialized.</param>
		/// <param name="deviceLocalizationInformation">The dictionary containing the localized strings of the device.</param>
		/// <param name="deviceUiCulture">The current UI culture of the device.</param>
		/// <returns>The serialized data exchange result set.</returns>
		public byte[] Serialize(AsagDevice asagDevice, IDataExchangeResultSet dataExchangeResultSet, Dictionary<int, string> deviceLocalizationInformation, string deviceUiCulture) {
			// Each call starts from a new empty flash data container, so nothing from an earlier
			// serialization carries over.
			IFlashData flashData = _flashDataCreationService.CreateEmptyFlashData();

			// Only the entity types listed below are copied into the flash data. Any other type in
			// the result set is skipped without an error, so a new record type needs its own
			// branch here or it never reaches the device.
			foreach (Type typeOfEntity in dataExchangeResultSet.GetEntityTypes()) {
				if (typeOfEntity == typeof(PatientConfigurationFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<PatientConfigurationFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(UserFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<UserFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(UserProfileFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<UserProfileFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(FacilityFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<FacilityFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(LocationTypeFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<LocationTypeFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(DeviceInformationFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<DeviceInformationFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(DeviceConfigurationFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<DeviceConfigurationFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(LicenseInformationFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<LicenseInformationFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(RiskIndicatorFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<RiskIndicatorFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(PredefinedCommentFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<PredefinedCommentFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(PatientFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<PatientFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(PatientTodoInformationFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<PatientTodoInformationFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(PatientStatusInformationFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<PatientStatusInformationFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(FreeTextCommentFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<FreeTextCommentFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(PredefinedCommentAssociationFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<PredefinedCommentAssociationFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(RiskIndicatorAssociationFlashRecord)) {
					var records = dataExchangeResultSet.GetEntities<RiskIndicatorAssociationFlashRecord>();
					flashData.Add(records);
				}
				else if (typeOfEntity == typeof(AlgoAbrTestInformation)) {
					// Test results are ordered by time stamp before they are added, so the device
					// receives them oldest first. All other record types are added in the order
					// the result set returns them.
					var records = dataExchangeResultSet.GetEntities<AlgoAbrTestInformation>().OrderBy(t => t.TestTimeStamp);
					flashData.Add(records);
				}
			}

			// If the raw data cannot be built, no partial byte array is returned. The caller gets
			// a SerializationException instead.
			if (!_instrumentRawDataCreationService.TryCreateRawData(flashData, out var rawData)) {
				throw new SerializationException("Can't create instrument raw data from the result set.");
			}

			return rawData;
		}

		/// <summary>
		/// Serializes the provided value.
		/// </summary>
		/// <typeparam name="T">Any structure type.</typeparam>
		/// <param name="value">The value that should be serialized.</param>
		/// <returns>The .NET value converted to a byte array.</returns>
		/// <exception cref="System.InvalidOperationException">The provided value type is not supported.</exception>
		public byte[] Serialize<T>(T? value) where T : struct {
			byte[] data;

			// Only the primitive type codes listed here are accepted. Other primitives, such as
			// Boolean or Char, fall through to the default case and throw.
			if ((typeof(T).IsPrimitive || typeof(T) == typeof(decimal)) && !typeof(T).IsEnum) {
				switch (Type.GetTypeCode(typeof(T))) {

					case TypeCode.Byte:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.UInt8, value);
						break;

					case TypeCode.SByte:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Int8, value);
						break;

					case TypeCode.UInt16:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.UInt16, value);
						break;

					case TypeCode.UInt32:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.UInt32, value);
						break;

					case TypeCode.UInt64:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.UInt64, value);
						break;

					case TypeCode.Int16:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Int16, value);
						break;

					case TypeCode.Int32:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Int32, value);
						break;

					case TypeCode.Int64:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Int64, value);
						break;

					case TypeCode.Decimal:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Float, value);
						break;

					case TypeCode.Double:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Double, value);
						break;

					case TypeCode.Single:
						data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Float, value);
						break;

					default:
						throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
				}
			}
			else if (value is Guid) {
				data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Guid, value);
			}
			else if (value is DateTime) {
				data = _pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.DateTime, value);
			}
			else {
				// Any other structure type, including enums, is rejected here.
				throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
			}

			return data;
		}

		/// <summary>
		/// Serialize a sequence of arbitrary value types to a concatenated array.
		/// </summary>
		/// <typeparam name="T">Any structure type.</typeparam>
		/// <param name="values">The enumerable which contains the values that should be serialized.</param>
		/// <returns>With the .NET value type converted byte arrays concatenated to a array or <paramref name="values"/> was <c>null</c>/empty. An empty byte array.</returns>
		public byte[] Serialize<T>(IEnumerable<T>? values) where T : struct {
			// The sequence is materialized once, so a lazy source is enumerated only a single
			// time.
			var valuesAsList = values?.ToList();

			// A null or empty sequence gives an empty array, not null, so callers can concatenate
			// the result directly.
			if (valuesAsList is null || !valuesAsList.Any()) {
				return Array.Empty<byte>();
			}

			var serializedValues = new List<byte>();

			// Each element is serialized on its own, and the results are appended with no count or
			// separator. A reader must know the width of each element from its type to split the
			// values again.
			foreach (T value in valuesAsList) {
				var valueBytes = Serialize<T>(value);
				// An element that converts to no bytes adds nothing, so it takes no space in the
				// output.
				if (valueBytes is not null && valueBytes.Any()) {
					serializedValues.AddRange(valueBytes);
				}
			}

			return serializedValues.ToArray();
		}

		/// <summary>
		/// Writes a tagged field laid out as the field number (ushort), then the value length in
		/// bytes (ushort), then the value bytes. For a value that converts to n bytes, the buffer
		/// is the size of the field number bytes, plus the size of the length bytes, plus n.
		/// </summary>
		public byte[] Serialize<T>(UniqueFieldNumber ufn, T? value) where T : struct {
			// Serialize UFN to bytes
			var ufnBytes = Serialize<ushort>((ushort)ufn) ?? Array.Empty<byte>();

			// Serialize the value to bytes
			var valueBytes = Serialize(value) ?? Array.Empty<byte>();

			// Serialize the length of the serialized value to bytes
			var valueLengthBytes = Serialize<ushort>((ushort)valueBytes.Length) ?? Array.Empty<byte>();

			// Create a buffer for the UFN, the serialized value, and the length of the serialized value
			var buffer = new byte[ufnBytes.Length + valueLengthBytes.Length + valueBytes.Length];

			// Concatenate the serialized UFN, the length of the serialized value, and the serialized value into the buffer
			Buffer.BlockCopy(ufnBytes, 0, buffer, 0, ufnBytes.Length);
			// The length follows the field number directly, so a reader can skip over an unknown
			// field by reading its length.
			Buffer.BlockCopy(valueLengthBytes, 0, buffer, ufnBytes.Length, valueLengthBytes.Length);
			// A value that converts to no bytes still produces a field, consisting of the field
			// number and a length of zero.
			if (valueBytes.Length > 0) {
				Buffer.BlockCopy(valueBytes, 0, buffer, ufnBytes.Length + valueLengthBytes.Length, valueBytes.Length);
			}

			return buffer;
		}
	}
}
