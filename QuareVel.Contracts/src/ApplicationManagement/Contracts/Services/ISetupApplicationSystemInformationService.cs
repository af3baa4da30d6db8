using QuareVel.ApplicationManagement.Model;

namespace QuareVel.ApplicationManagement.Contracts.Services
{
    /// <summary>
    /// Provides information about the current system.
    /// </summary>
    public interface ISetupApplicationSystemInformationService
    {
        /// <summary>
        /// Initializes current system information.
        /// </summary>
        /// <param name="applicationSystem">Identifies the current application.</param>
        /// <param name="applicationBranding">Application branding (e.g. IntelliHear)</param>
        /// <param name="applicationTitle">Application title</param>
        /// <returns>Returns false when there is no sufficient information to setup application system</returns>
        bool Setup(ApplicationSystem applicationSystem, ApplicationBranding applicationBranding, string applicationTitle);

        /// <summary>
        /// Setup application dependants from the configured connection string
        /// </summary>
        /// <returns>Returns false provided connection string is null/empty</returns>
        bool SetupDbDependant();
    }
}
