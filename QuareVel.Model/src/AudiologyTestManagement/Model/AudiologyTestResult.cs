namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// Categorizes the test outcome.
    /// </summary>
    public enum AudiologyTestResult : short
    {
        /// <summary>
        /// No test Result
        /// </summary>
        Empty = 0,
        
        /// <summary>
        /// The tested devices were not referred to diagnostic.
        /// </summary>
        Pass = 2,

        /// <summary>
        /// The tested devices were referred to diagnostic.
        /// </summary>
        Refer = 4,

        /// <summary>
        /// The test could not be finished.
        /// </summary>
        Incomplete = 8,

        /// <summary>
        /// The patient was referred to diagnostic without a test being performed.
        /// </summary>
        Diagnostic = 16,

        /// <summary>
        /// A diagnostic test has been conducted, the electrodes have been placed correctly, and the test result is valid.
        /// </summary>
        DiagnosticValidResponse = 32,

        /// <summary>
        /// A diagnostic test has been conducted, the electrodes have been placed correctly, but the test result is invalid.
        /// </summary>
        DiagnosticInvalidResponse = 64,
        
        /// <summary>
        /// A diagnostic test has been conducted, but the electrodes have not been placed correctly. Retest required. Do not refer.
        /// </summary>
        DiagnosticIncompleteResponse = 128
    }
}
