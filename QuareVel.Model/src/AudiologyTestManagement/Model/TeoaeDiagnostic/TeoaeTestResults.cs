namespace QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic
{
    /// <summary>
    /// Defines the test result of a TEOAE diagnostic test.
    /// </summary>
    public enum TeoaeDiagnosticTestResult
    {
        /// <summary>
        /// Is an invalid test result.
        /// </summary>
        None = 0,

        /// <summary>
        /// Valid response test result.
        /// </summary>
        ValidResponse = 13175,

        /// <summary>
        /// Incomplete response test result.
        /// </summary>
        IncompleteResponse = 16706,

        /// <summary>
        /// Invalid response test result.
        /// </summary>
        InvalidResponse = 30583,
    }
}

namespace QuareVel.AudiologyTestManagement.Model.TeoaeQuick
{
    /// <summary>
    /// Defines the test result of a TEOAE quick test.
    /// </summary>
    public enum TeoaeQuickTestResult
    {
        /// <summary>
        /// Is an invalid test result.
        /// </summary>
        None = 0,

        /// <summary>
        /// Valid response test result.
        /// </summary>
        ValidResponse = 13175,

        /// <summary>
        /// Incomplete response test result.
        /// </summary>
        IncompleteResponse = 16706,

        /// <summary>
        /// Invalid response test result.
        /// </summary>
        InvalidResponse = 30583,
    }
}
