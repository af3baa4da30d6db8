namespace QuareVel.JALROVEX.Model.AudiologyTestInformation
{
    /// <summary>
    /// Values match FirmwareTestResult codes: Pass 13175 is 0x3377, Referred 30583 is 0x7777, Abort
    /// 16706 is 0x4142. A value added here must use the same raw number as the firmware code.
    /// </summary>
    public enum JalrovexTestResultDetail
    {
        /// <summary>
        /// 0 means no result was recorded. It is not a firmware code.
        /// </summary>
        Empty = 0,
        Pass = 13175,
        Finished = 39287,
        Referred = 30583,
        ProbeError = 29555,
        Abort = 16706,
        CalibrationAbort = 16707,
        CalibrationError = 17221,
        CalibrationTimeout = 17236,
        ElectrodeLoose = 17740,
        /// <summary>
        /// 19526 is 0x4C46, which has no entry in FirmwareTestResult.
        /// AssrPointResult.CalibrationLeaky uses the same value.
        /// </summary>
        CalibrationLeaky = 19526,
        CalibrationNoisy = 20035,
        /// <summary>
        /// 4350 and 4351 are 0x10FE and 0x10FF. They match the firmware codes for unclear and no
        /// result.
        /// </summary>
        Unclear = 4350,
        NoResult = 4351,
        Undefined = 30719,
        Abr_Age_Diagnostic = 4352, // free value: its firmware code is not in the repository
        NbAbr_Age_Diagnostic = 4353, // free value: its firmware code is not in the repository
        ProtocolError = 4354, // free value: its firmware code is not in the repository
    }
}
