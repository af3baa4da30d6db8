using QuareVel.Dto.DataExchange.Oz7;

namespace QuareVel.DataExchange.Oz7.Contracts.Services;

/// <summary>
/// Turns one export DTO into an Oz7 row; a false result means the DTO was skipped for a conversion
/// failure.
/// </summary>
internal interface IConvertDtoOz7ExportDataToOz7RecordService
{
  /// <summary>
  /// Converts a DtoOz7ExportData object to an Oz7 data record.
  /// Returns a tuple with the converted record if successful or null if there was an
  /// error. The converter can also signal if the given dto should not be exported,
  /// e.g. for unconvertable tests.
  /// </summary>
  (bool success, QuareVel.DataExchange.Oz7.Model.Oz7Record? record) TryConvert(
    QuareVel.Dto.DataExchange.Oz7.DtoOz7ExportData oz7ExportData);
}
