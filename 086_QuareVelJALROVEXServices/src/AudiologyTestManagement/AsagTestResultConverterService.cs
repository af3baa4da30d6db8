using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement
{
    /// <summary>
    /// Reduces a device result code to the general screening outcome used across test types.
    /// </summary>
    internal class AsagTestResultConverterService : IConvertAsagTestResultService
    {
        public AudiologyTestResult Convert(AsagTestResultDetail testResultDetail)
        {
            switch (testResultDetail)
            {
                case AsagTestResultDetail.Pass:
                    return AudiologyTestResult.Pass;

                case AsagTestResultDetail.Referred:
                    return AudiologyTestResult.Refer;

                // Age-dependent ABR codes count as Diagnostic rather than Pass or Refer.
                case AsagTestResultDetail.Abr_Age_Diagnostic:
                case AsagTestResultDetail.NbAbr_Age_Diagnostic:
                    return AudiologyTestResult.Diagnostic;

                // Aborts, calibration faults, probe, electrode and protocol errors all mean no
                // valid measurement was completed.
                case AsagTestResultDetail.Abort:
                case AsagTestResultDetail.CalibrationAbort:
                case AsagTestResultDetail.CalibrationError:
                case AsagTestResultDetail.CalibrationTimeout:
                case AsagTestResultDetail.ElectrodeLoose:
                case AsagTestResultDetail.CalibrationLeaky:
                case AsagTestResultDetail.CalibrationNoisy:
                case AsagTestResultDetail.ProbeError:
                case AsagTestResultDetail.ProtocolError:
                    return AudiologyTestResult.TestNotFinished;

                case AsagTestResultDetail.Unclear:
                    return AudiologyTestResult.Unclear;

                // Any unlisted code, including codes added later, is treated as an unfinished
                // test, never as Pass or Refer.
                default:
                    return AudiologyTestResult.TestNotFinished;
            }
        }
    }
}
