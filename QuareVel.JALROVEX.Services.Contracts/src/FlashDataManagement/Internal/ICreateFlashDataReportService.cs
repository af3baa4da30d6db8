namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

using QuareVel.JALROVEX.Model.Contracts.FlashData;

/// <summary>
/// Gets a service with report specific methods that are not part of the <see cref="ICreateFlashDataService"/> interface.
/// </summary>
public interface ICreateFlashDataReportService<out T>
{
    /// <summary>
    /// Creates a flash data report interface for the provided <see cref="IFlashData"/>.
    /// </summary>
    /// <param name="flashData">The flash data to create the report for.</param>
    T GetFlashReport(IFlashData flashData);
}
