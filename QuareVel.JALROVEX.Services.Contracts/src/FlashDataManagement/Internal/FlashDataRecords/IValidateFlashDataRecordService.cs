namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords;

using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;

/// <summary>
/// Gets a service to validate flash data records. 
/// </summary>
public interface IValidateFlashDataRecordService
{
    /// <summary>
    /// Validates a flash data record in a way that it is possible to check if all mandatory fields are available.
    /// </summary>
    /// <param name="flashDataRecord">The flash data record to validate.</param>
    FlashDataRecordValidationResult Validate(IFlashDataRecord flashDataRecord);
}
