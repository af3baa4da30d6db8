namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;

/// <summary>
/// Provides an interface providing localized names for the calibration result.
/// </summary>
public interface IProvideCalibrationResultStatusService
{
    /// <summary>
    /// Gets the calibration result.
    /// </summary>
    string GetCalibrationResult(int? calibrationResult);
}
