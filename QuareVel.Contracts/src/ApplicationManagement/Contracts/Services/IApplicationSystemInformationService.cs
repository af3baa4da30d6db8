namespace QuareVel.ApplicationManagement.Contracts.Services
{
    /// <summary>
    /// Provides information about the current system.
    /// </summary>
    public interface IApplicationSystemInformationService
    {
        /// <summary>
        /// Get the current application system information.
        /// </summary>
        /// <returns>The current application system information.</returns>
        Model.ApplicationInformation Get();
    }
}
