namespace QuareVel.AudiologyTestManagement.Model.Maus
{
    /// <summary>
    /// Defines the test result of a MAUS test.
    /// </summary>
    public enum MausTestResult
    {
        /// <summary>
        /// Is an invalid test.
        /// </summary>
        None = 0,

        /// <summary>
        /// Valid response test result (example on screen text: pass).
        /// </summary>
        ValidResponse = 13175,

        /// <summary>
        /// Invalid response test result (example on screen text: referral).
        /// </summary>
        InvalidResponse = 30583,
    }
}
