/*
 * Contract that deletes a system configuration; unlike the other delete contracts here, it takes
 * the whole object rather than an ID.
 */
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services
{
    /// <summary>
    /// Deletes system configurations.
    /// </summary>
    public interface IDeleteSystemConfigurationAccessService
    {
        void DeleteSystemConfiguration(SystemConfiguration systemConfiguration);
        Task DeleteSystemConfigurationAsync(SystemConfiguration systemConfiguration, CancellationToken cancellationToken);
    }
}
