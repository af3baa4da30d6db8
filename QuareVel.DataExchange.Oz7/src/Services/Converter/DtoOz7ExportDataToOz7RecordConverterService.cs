/*
 * Converts one export DTO into an Oz7Record. Patient fields are filled first: ID, record number
 * and a combined name. If the test type maps to an Oz7 code, the test ID, type code, side, result
 * and date follow. An unmapped test type still returns success with only the patient fields set
 * and AudiologyTestId left null. Any exception during filling is logged with the record number and
 * IDs, and the call returns (false, null), so a half-filled record is never returned.
 */
using System;
using System.Text;
using QuareVel.DataExchange.Oz7.Contracts.Services;
using QuareVel.DataExchange.Oz7.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataExchange.Oz7.Services.Converter;

internal class DtoOz7ExportDataToOz7RecordConverterService
  : IConvertDtoOz7ExportDataToOz7RecordService
{
  private readonly ILogger _logger;
  private readonly IProvideStringBuilderExtensionsService _stringBuilderService;

  /// <summary>
  /// Null dependencies throw here, and the logger is created once under the shared Oz7 logger name.
  /// </summary>
  public DtoOz7ExportDataToOz7RecordConverterService(
    ILogFactoryService logFactoryService,
    IProvideStringBuilderExtensionsService stringBuilderService)
  {
    if (Equals(logFactoryService, null))
    {
      throw new ArgumentNullException(nameof(logFactoryService));
    }

    _stringBuilderService = (stringBuilderService ??
                              throw new ArgumentNullException(nameof(stringBuilderService)));

    _logger = logFactoryService.Create(Constants.LoggerName);
  }

  public (bool success, Oz7Record? record) TryConvert(QuareVel.Dto.DataExchange.Oz7.DtoOz7ExportData oz7ExportData)
  {
    // A null DTO throws rather than returning (false, null), because the catch below covers only
    // the filling steps.
    if (Equals(oz7ExportData, null))
    {
      throw new ArgumentNullException(nameof(oz7ExportData));
    }

    Oz7Record record = new();
    try
    {
      // Patient fields go first so they are still set when InjectTest returns early for an
      // unmapped test type.
      InjectPatient(oz7ExportData, record);
      InjectTest(oz7ExportData, record);
    }
    catch (Exception exception)
    {
      _logger.Error(
        $"Oz7: Could not export a dtoOz7ExportData for patient with MRN '{oz7ExportData.PatientRecordNumber}' (internal IDs {oz7ExportData.AudiologyTestId}/{oz7ExportData.PatientId}).",
        exception);
      return (false, null);
    }

    return (true, record);
  }

  private void InjectPatient(QuareVel.Dto.DataExchange.Oz7.DtoOz7ExportData patient, Oz7Record record)
  {
    record.PatientId = patient.PatientId;
    record.MedicalNumber = patient.PatientRecordNumber;
    record.Name =
      GetFullname(patient.Surname, patient.Forename1, patient.Forename2, patient.Initial);
  }

  /// <summary>
  /// Joins the forenames with a space, then appends them to the surname after ", ". For example,
  /// surname Doe with forename1 Jo and initial A puts Jo and A into the forenames builder, and that
  /// text follows Doe after the comma. How null or empty parts and their separators are handled
  /// depends on AppendWithSeparator. The result is not shortened to the 30-character Name limit.
  /// </summary>
  private string GetFullname(string? surname, string? forename1, string? forename2, string? initial)
  {
    StringBuilder forenames = new(forename1);
    _stringBuilderService.AppendWithSeparator(forenames, " ", forename2);
    _stringBuilderService.AppendWithSeparator(forenames, " ", initial);

    StringBuilder fullname = new(surname);
    _stringBuilderService.AppendWithSeparator(fullname, ", ", forenames.ToString());
    return fullname.ToString();
  }

  private void InjectTest(QuareVel.Dto.DataExchange.Oz7.DtoOz7ExportData dtoOz7ExportData, Oz7Record oz7Record)
  {
    // The DTO stores the test type as an int. It is cast to TestType for the mapping, and
    // unmatched values return before any test field is written.
    var (canConvertTestType, testType) =
      ConvertToOz7TestCode((QuareVel.AudiologyTestManagement.Model.Enums.TestType)dtoOz7ExportData.TestType);

    // only test types which we can convert are exported
    if (!canConvertTestType)
    {
      return;
    }

    oz7Record.AudiologyTestId = dtoOz7ExportData.AudiologyTestId;
    oz7Record.TestType = testType;

    // Side is written only for LeftEar or RightEar; any other test object leaves it null.
    var (canConvertEar, ear) =
      ConvertToOz7EarCode((QuareVel.AudiologyTestManagement.Model.Enums.TestObject)dtoOz7ExportData.TestObject);
    if (canConvertEar)
    {
      oz7Record.Side = ear;
    }

    // Result is taken from the ear that TestObject names. For any other test object neither branch
    // runs, so Result stays 0 rather than the unknown code 3.
    if (dtoOz7ExportData.TestObject ==
        (int)QuareVel.AudiologyTestManagement.Model.Enums.TestObject.LeftEar)
    {
      oz7Record.Result =
        ConvertToOz7ResultCode(
          (QuareVel.AudiologyTestManagement.Model.Enums.AudiologyTestResult?)
          dtoOz7ExportData.LeftEarTestResult);
    }

    if (dtoOz7ExportData.TestObject ==
        (int)QuareVel.AudiologyTestManagement.Model.Enums.TestObject.RightEar)
    {
      oz7Record.Result =
        ConvertToOz7ResultCode(
          (QuareVel.AudiologyTestManagement.Model.Enums.AudiologyTestResult?)
          dtoOz7ExportData.RightEarTestResult);
    }

    InjectTestDate(dtoOz7ExportData.TestDate, oz7Record);
  }

  private void InjectTestDate(DateTime? date, Oz7Record record)
  {
    // A missing date leaves all six date fields at 0.
    if (!date.HasValue)
    {
      return;
    }

    DateTime value = date.Value;
    try
    {
      record.Month = Convert.ToUInt16(value.Month);
      record.Day = Convert.ToUInt16(value.Day);
      record.Year = Convert.ToUInt16(value.Year);
      record.Hour = Convert.ToUInt16(value.Hour);
      record.Minute = Convert.ToUInt16(value.Minute);
      record.Second = Convert.ToUInt16(value.Second);
    }
    catch (OverflowException overflowException)
    {
      // The date parts are logged and the exception is rethrown, so TryConvert reports the
      // conversion as failed.
      _logger.Error(overflowException,
        $"Failure while converting TestDate ({value.Year},{value.Month},{value.Day},{value.Hour},{value.Minute},{value.Second})");
      throw;
    }
  }

  /// <summary>
  /// Pass maps to 1 and Refer to 2; a null result or any other value gives 3.
  /// </summary>
  private ushort ConvertToOz7ResultCode(QuareVel.AudiologyTestManagement.Model.Enums.AudiologyTestResult? result)
  {
    if (result.HasValue)
    {
      switch (result)
      {
        case QuareVel.AudiologyTestManagement.Model.Enums.AudiologyTestResult.Pass:
          return 1;
        case QuareVel.AudiologyTestManagement.Model.Enums.AudiologyTestResult.Refer:
          return 2;
      }
    }

    return 3; // Unkown
  }

  /// <summary>
  /// Oz7 codes: vestibular 1 (no test type of the program), basic 2 (ABR screening), diagnostics 3
  /// (ABR diagnostic); zero with false means the test is not exported.
  /// </summary>
  private (bool, ushort) ConvertToOz7TestCode(QuareVel.AudiologyTestManagement.Model.Enums.TestType testType)
  {
    switch (testType)
    {
      case QuareVel.AudiologyTestManagement.Model.Enums.TestType.AbrScreening:
        return (true, 2);
      case QuareVel.AudiologyTestManagement.Model.Enums.TestType.AbrDiagnostic:
        return (true, 3);
      default:
        return (false, 0); // not convertable
    }
  }

  /// <summary>
  /// Maps the test object to the one-letter Side column: LeftEar gives "L", RightEar gives "R", and
  /// anything else returns (false, null), so the caller leaves Side unset.
  /// </summary>
  private (bool, string?) ConvertToOz7EarCode(QuareVel.AudiologyTestManagement.Model.Enums.TestObject ear)
  {
    switch (ear)
    {
      case QuareVel.AudiologyTestManagement.Model.Enums.TestObject.LeftEar:
        return (true, "L");
      case QuareVel.AudiologyTestManagement.Model.Enums.TestObject.RightEar:
        return (true, "R");
    }
    return (false, null);
  }
}
