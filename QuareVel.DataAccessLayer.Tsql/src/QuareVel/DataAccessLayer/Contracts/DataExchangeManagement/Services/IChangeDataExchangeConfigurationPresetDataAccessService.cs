/*
 * Declares how an existing data exchange configuration preset is changed, blocking or
 * asynchronously with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services
{
    /// <summary>
    /// Changes a data exchange configuration preset.
    /// </summary>
    public interface IChangeDataExchangeConfigurationPresetDataAccessService
    {
        /// <summary>
        /// Receives the whole preset model; the preset to change is not passed as a separate ID.
        /// </summary>
        void ChangeDataExchangeConfigurationPreset(DataExchangeConfigurationPreset preset);
        Task ChangeDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset preset, CancellationToken cancellationToken);
    }
}
