namespace QuareVel.UserInterface.Model.Reports.SubReports
{
    /// <summary>
    /// Enumerates content types for sub-reports.
    /// </summary>
    public enum SubReportContentType
    {
        /// <summary>
        /// Indicates that no specific content is defined in the report.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates that a sub-report printing the patient's full demographics is printed.
        /// </summary>
        FullPatientDemographics = 10,

        /// <summary>
        /// Indicates that a sub-report printing a patient's condensed demographics is printed.
        /// </summary>
        CondensedPatientDemographics = 11,

        /// <summary>
        /// Indicates that a sub-report printing a patient's comment is printed.
        /// </summary>
        PatientComment = 12,

        /// <summary>
        /// Indicates that a sub-report printing a test's details is printed.
        /// </summary>
        TestDetail = 20,

        /// <summary>
        /// Indicates that a sub-report printing a test's comment is printed.
        /// </summary>
        TestComment = 21,

        /// <summary>
        /// Indicates that a sub-report printing a test's settings is printed.
        /// </summary>
        TestSettings = 22,
    }
}
