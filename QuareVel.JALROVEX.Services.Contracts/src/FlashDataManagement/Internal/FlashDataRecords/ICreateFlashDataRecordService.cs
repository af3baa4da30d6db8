namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords;

using Model.Contracts.FlashData;

/// <summary>
/// Gets a service to create an empty flash data record.
/// </summary>
public interface ICreateFlashDataRecordService
{
    /// <summary>
    /// Creates an empty flash data record.
    /// </summary>
    IFlashDataRecord Create();
}
