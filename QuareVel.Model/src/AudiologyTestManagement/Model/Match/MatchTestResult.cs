namespace QuareVel.AudiologyTestManagement.Model.Match
{
    /// <summary>
    /// Defines the test result of a MATCH test.
    /// </summary>
    public enum MatchTestResult
    {
        /// <summary>
        /// Is an invalid test result.
        /// </summary>
        None = 0,

        /// <summary>
        /// Valid response test result (example on screen text: pass).
        /// </summary>
        ValidResponse = 13175,

        /// <summary>
        /// Invalid response and passed (example on screen text: referral).
        /// </summary>
        InvalidResponse = 30583,
    }
}
