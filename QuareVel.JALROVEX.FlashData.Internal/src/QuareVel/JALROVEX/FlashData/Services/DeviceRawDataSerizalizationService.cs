/*
 * Turns data-exchange content into instrument raw bytes. The result-set overload converts its
 * patients and users into flash-data records, gathers them in an empty flash-data object and hands
 * that to the raw-data creator. The generic overloads encode single struct values through the
 * PC-to-flash converter. The UFN overload builds a field image on top of the value overload: a
 * ushort token, then a ushort payload length, then the payload bytes. All four collaborators are
 * required at construction and kept for the life of the instance.
 */
namespace QuareVel.JALROVEX.FlashData.Services
{
  using System;
  using System.Runtime.Serialization;

  using QuareVel.JALROVEX.FlashData.Contracts.Services;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.RawData;
  using QuareVel.DataExchangeManagement.Extentsions.DataExchangeResultSets;
  using QuareVel.DataExchangeManagement.Model;
  using QuareVel.DataExchangeManagement.Model.DataExchangeResultSets;
  using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
  using QuareVel.Infrastructure.Annotations;
  using QuareVel.InstrumentManagement.Model;
  using QuareVel.PatientManagement.Model;
  using QuareVel.UserManagement.Model;

  internal sealed class DeviceRawDataSerizalizationService : ISerializeDeviceRawDataService
  {
    private readonly ICreateFlashDataService _flashDataCreationService;

    private readonly IConvertFlashDataRecordsService _flashDataRecordConverterService;

    private readonly ICreateInstrumentRawDataService _instrumentRawDataCreationService;         

    private readonly IConvertPcToFlashDataValueService _pcToFlashDataConversionService;

    /// <summary>
    /// Each dependency is checked in turn, so the first null argument names itself in the
    /// ArgumentNullException and no field is assigned.
    /// </summary>
    public DeviceRawDataSerizalizationService(
      [NotNull] ICreateFlashDataService flashDataCreationService,            
      [NotNull] IConvertFlashDataRecordsService flashDataRecordConverterService,      
      [NotNull] ICreateInstrumentRawDataService instrumentRawDataCreationService,
      [NotNull] IConvertPcToFlashDataValueService pcToFlashDataConversionService)
    {
      if (flashDataCreationService == null)
      {
        throw new ArgumentNullException(nameof(flashDataCreationService));
      }

      if (flashDataRecordConverterService == null)
      {
        throw new ArgumentNullException(nameof(flashDataRecordConverterService));
      }

      if (instrumentRawDataCreationService == null)
      {
        throw new ArgumentNullException(nameof(instrumentRawDataCreationService));
      }

      if (pcToFlashDataConversionService == null)
      {
        throw new ArgumentNullException(nameof(pcToFlashDataConversionService));
      }

      this._flashDataCreationService = flashDataCreationService;      
      this._flashDataRecordConverterService = flashDataRecordConverterService;      
      this._instrumentRawDataCreationService = instrumentRawDataCreationService;      
      this._pcToFlashDataConversionService = pcToFlashDataConversionService;
    }
    
    public byte[] Serialize(DataExchangeResultSet dataExchangeResultSet)
    {
      var flashData = this._flashDataCreationService.CreateEmptyFlashData();
      // Enumerating the result set yields the types it holds. Only Patient and User are converted,
      // and any other type is passed over without error. Records are added in the order the types
      // are enumerated.
      foreach (var type in dataExchangeResultSet)
      {
        if (type == typeof(Patient))
        {
          var patients = dataExchangeResultSet.Get<Patient>();
          var patientRecords = this._flashDataRecordConverterService.Convert(patients);
          flashData.Add(patientRecords);
        }
        else if (type == typeof(User))
        {
          var users = dataExchangeResultSet.Get<User>();
          var userRecords = this._flashDataRecordConverterService.Convert(users, true);
          flashData.Add(userRecords);
        }
      }

      // A failed raw-data build becomes a SerializationException, so this method has no failure
      // return value.
      if (!this._instrumentRawDataCreationService.TryCreateRawData(flashData, out var rawData))
      {
        throw new SerializationException("Can't create instrument raw data from the result set.");
      }

      return rawData;
    }
    
    /// <summary>
    /// Enums are rejected even though their underlying type is primitive; only primitive numeric
    /// types, decimal and Guid are accepted. Decimal is written as Float, so it loses precision.
    /// </summary>
    public byte[] Serialize<T>(T? value) where T : struct
    {
      byte[] valueRawData;

      // T is the underlying struct type, so typeof(T) is int for an int? argument. bool and char
      // pass the IsPrimitive test but reach the default case and throw.
      if ((typeof(T).IsPrimitive || typeof(T) == typeof(decimal)) && (!typeof(T).IsEnum))
      {
        // Each numeric type code maps to the data-exchange type of the same width and signedness;
        // for example, a ushort value takes the UInt16 branch.
        switch (Type.GetTypeCode(typeof(T)))
        {
          case TypeCode.Byte:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.UInt8, value);
            break;

          case TypeCode.SByte:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Int8, value);
            break;

          case TypeCode.UInt16:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.UInt16, value);
            break;

          case TypeCode.UInt32:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.UInt32, value);
            break;

          case TypeCode.UInt64:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.UInt64, value);
            break;

          case TypeCode.Int16:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Int16, value);
            break;

          case TypeCode.Int32:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Int32, value);
            break;

          case TypeCode.Int64:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Int64, value);
            break;

          case TypeCode.Decimal:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Float, value);
            break;

          case TypeCode.Double:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Double, value);
            break;

          case TypeCode.Single:
            valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Float, value);
            break;

          default:
            throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
        }
      }
      else if (value is Guid)
      {
        valueRawData = this._pcToFlashDataConversionService.GetByteArray(DataExchangeDataType.Guid, value);
      }
      else
      {
        throw new InvalidOperationException($"Type {typeof(T)} is not supported!");
      }

      return valueRawData;
    }

    public byte[] Serialize<T>(UniqueFieldNumbers ufn, T? value) where T : struct
    {
      // The token is cast to ushort and encoded through the UInt16 branch of the value overload. A
      // null result becomes an empty array, so the copies below still run.
      var ufnRawData = this.Serialize<ushort>((ushort)ufn) ?? new byte[0];
      var valueRawData = this.Serialize(value) ?? new byte[0];
      // The length prefix records how many payload bytes follow, measured after encoding rather
      // than from the size of T.
      var sizeRawData = this.Serialize<ushort>((ushort)valueRawData.Length) ?? new byte[0];

      // The buffer reserves four bytes for the token and length prefixes. With two-byte prefixes
      // and a four-byte payload it is eight bytes long: the token at offsets 0-1, the length 4 at
      // offsets 2-3 and the payload at 4-7.
      byte[] rawData = new byte[4 + valueRawData.Length];
      System.Buffer.BlockCopy(ufnRawData, 0, rawData, 0, ufnRawData.Length);
      System.Buffer.BlockCopy(sizeRawData, 0, rawData, ufnRawData.Length, sizeRawData.Length);
      // An empty payload leaves only the header, with a length of zero.
      if (valueRawData.Length > 0)
      {
        System.Buffer.BlockCopy(valueRawData, 0, rawData, ufnRawData.Length + sizeRawData.Length, valueRawData.Length);
      }

      return rawData;
    }
  }                   
}
