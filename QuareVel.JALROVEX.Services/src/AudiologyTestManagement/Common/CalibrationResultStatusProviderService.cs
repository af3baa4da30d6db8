/*
 * Turns a nullable calibration code into display text. Null and any code other than CalibrationOk
 * or CalibrationSkipped give the not-applicable string.
 */
using QuareVel.JALROVEX.Model.FlashData;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Common;

internal class CalibrationResultStatusProviderService : Contracts.AudiologyTestManagement.Common.IProvideCalibrationResultStatusService
{
    public string GetCalibrationResult(int? calibrationResult)
    {
        if (calibrationResult == null)
        {
            return Resources.StringResources.Common_NotApplicable;
        }

        // The cases compare against FlashDataValue members cast to int, so the stored code must
        // use the same numbers as that enum.
        switch (calibrationResult)
        {
            case (int)FlashDataValue.CalibrationOk:
                return Resources.StringResources.Common_Calibration_Ok;
            case (int)FlashDataValue.CalibrationSkipped:
                return Resources.StringResources.Common_Calibration_Skipped;
            default:
                return Resources.StringResources.Common_NotApplicable;
        }
    }
}
