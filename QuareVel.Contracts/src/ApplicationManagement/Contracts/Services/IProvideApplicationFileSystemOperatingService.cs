namespace QuareVel.ApplicationManagement.Contracts.Services
{
    /// <summary>
    ///    Defines the application file system operating service
    /// </summary>
    public interface IProvideApplicationFileSystemOperatingService
    {
        /// <summary>
        /// Create full file name for the specific application data.
        /// </summary>
        /// <example>
        /// Applications/&lt;application_name&gt;/Data/&lt;sub_folder&gt;/&lt;application_name&gt;_yyyy_MM_dd_HH_mm_ss_ddd.&lt;file_suffix&gt;
        /// </example>
        /// <param name="subFolder">Application data sub-folder.</param>
        /// <param name="dateTime">Date and time</param>
        /// <param name="fileSuffix">File suffix</param>
        /// <returns>Full file name of the application data</returns>
        string CreateFullApplicationDataFileName(string subFolder, DateTime dateTime, string fileSuffix);
    }
}
