namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;

using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.FlashData;

/// <summary>
/// Provides an interface retrieving enum from test type Guid.
/// </summary>
public interface IConvertTestTypeService
{
    /// <summary>
    /// Gets test type enum from <paramref name="flashRecordIdentifier"/>.
    /// </summary>
    /// <param name="flashRecordIdentifier">The flash data record identifier.</param>
    TestType Convert(FlashDataRecordIdentifier flashRecordIdentifier);
}
