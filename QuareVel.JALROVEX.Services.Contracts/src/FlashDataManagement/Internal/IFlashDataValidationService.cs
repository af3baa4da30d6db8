namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

using QuareVel.JALROVEX.Model.Contracts.FlashData;

/// <summary>
/// Gets a service to recalculate and analyze all available flash regions and fields. 
/// </summary>
public interface IFlashDataValidationService
{
    /// <summary>
    /// Performs all flash routine ease tests and validates all whether all provided field, region and flash content CRCs are matching the provided values.
    /// Its then possibly to determine whether all expected fields and regions are available.
    /// </summary>
    /// <param name="flashData">The flash data to analyze.</param>
    void Analyze(IFlashData flashData);
}
