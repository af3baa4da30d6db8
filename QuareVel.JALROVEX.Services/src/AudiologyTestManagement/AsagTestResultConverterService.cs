/*
 * Maps each detailed Jalrovex result code onto the coarse AudiologyTestResult scale, which
 * GetCommonName then turns into text.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement
{
    /// <summary>
    /// Stateless, so a single instance can be shared.
    /// </summary>
    internal class AsagTestResultConverterService : IConvertAsagTestResultService
    {
        /// <summary>
        /// Codes that have no case fall into the default branch, which returns Incomplete.
        /// </summary>
        public AudiologyTestResult Convert(JalrovexTestResultDetail testResultDetail)
        {
            switch (testResultDetail)
            {
                case JalrovexTestResultDetail.Pass:
                    return AudiologyTestResult.Pass;

                case JalrovexTestResultDetail.Referred:
                    return AudiologyTestResult.Refer;

                // Both age-specific diagnostic codes share the Diagnostic result.
                case JalrovexTestResultDetail.Abr_Age_Diagnostic:
                case JalrovexTestResultDetail.NbAbr_Age_Diagnostic:
                    return AudiologyTestResult.Diagnostic;

                // Aborts, calibration failures, electrode and probe errors and protocol errors all
                // count as Incomplete.
                case JalrovexTestResultDetail.Abort:
                case JalrovexTestResultDetail.CalibrationAbort:
                case JalrovexTestResultDetail.CalibrationError:
                case JalrovexTestResultDetail.CalibrationTimeout:
                case JalrovexTestResultDetail.ElectrodeLoose:
                case JalrovexTestResultDetail.CalibrationLeaky:
                case JalrovexTestResultDetail.CalibrationNoisy:
                case JalrovexTestResultDetail.ProbeError:
                case JalrovexTestResultDetail.ProtocolError:
                    return AudiologyTestResult.Incomplete;

                // Converts to Uncertain, while the detail text shown for Unclear is the Diagnostic
                // text.
                case JalrovexTestResultDetail.Unclear:
                    return AudiologyTestResult.Uncertain;

                // Any code not listed is also treated as Incomplete, so a newly added code is
                // reported as incomplete until it is given its own case.
                default:
                    return AudiologyTestResult.Incomplete;
            }
        }
    }
}
