/*
 * Declares how a new data exchange configuration preset is stored, blocking or asynchronously with
 * cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services
{
    /// <summary>
    /// Adds a data exchange configuration preset.
    /// </summary>
    public interface IAddDataExchangeConfigurationPresetDataAccessService
    {
        /// <summary>
        /// Takes the complete preset model and returns nothing to the caller.
        /// </summary>
        void AddDataExchangeConfigurationPreset(DataExchangeConfigurationPreset preset);
        Task AddDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset preset, CancellationToken cancellationToken);
    }
}
