namespace QuareVel.JALROVEX.Model.AudiologyTestInformation
{
    /// <summary>
    /// Raw result codes as stored by the firmware. Several of them map one-to-one onto
    /// JalrovexTestResultDetail values.
    /// </summary>
    internal enum FirmwareTestResult : int
    {
        /// <summary>
        /// Final outcomes use two-byte codes such as 0x3377. Intermediate states in the 0x10xx
        /// block start at 0x1003.
        /// </summary>
        TEST_RESULT_PASS = 0x3377,
        TEST_RESULT_REFER = 0x7777,
        TEST_FINISHED = 0x9977,
        TEST_RESULT_UNDEFINED = 0x77FF,
        TEST_RESULT_PROBE_ERROR = 0x7373,
        TEST_RESULT_ABORTED = 0x4142,
        TEST_RESULT_CAL_ABORTED = 0x4143,
        TEST_RESULT_CAL_ERROR = 0x4345,
        TEST_RESULT_CAL_TIMEOUT = 0x4354,
        TEST_RESULT_IMP_TIMEOUT = 0x4954,
        TEST_RESULT_CLIPPED = 0x434C,
        TEST_RESULT_NOISY = 0x4E4F,
        TEST_RESULT_ELECTRODE_LOOSE = 0x454C,
        TEST_RESULT_CAL_NOISY = 0x4E43,
        TEST_RESULT_NO_PROBE = 0x4E50,
        TEST_RESULT_WRONG_PROBE = 0x5750,
        TEST_RESULT_PAUSE_TIMEOUT = 0x5054,
        TEST_RESULT_CAL_OK = 0x1003,
        TEST_RESULT_CAL_FAIR = 0x1008,
        TEST_RESULT_RUNNING = 0x1004,
        TEST_RESULT_PAUSED = 0x1005,
        TEST_RESULT_OFF = 0x1007,
        TEST_RESULT_EEG_REJECTED = 0x100a,
        TEST_RESULT_IGNORING = 0x100b,
        /// <summary>
        /// 0x10FF and 0x10FE correspond to JalrovexTestResultDetail.NoResult (4351) and Unclear
        /// (4350).
        /// </summary>
        TEST_RESULT_NORESULT = 0x10ff,
        TEST_RESULT_UNCLEAR = 0x10fe,
        TEST_RESULT_LEADS_REV = 0x1010,
    }
}
