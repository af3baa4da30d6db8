/*
 * Declares how data exchange configuration presets are loaded, either all at once or a single one
 * by ID, blocking or asynchronously with cancellation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services
{
    /// <summary>
    /// Loads data exchange configuration presets.
    /// </summary>
    public interface ILoadDataExchangeConfigurationPresetListDataAccessService
    {
        /// <summary>
        /// Has no parameters, so no filtering is asked of the store.
        /// </summary>
        IEnumerable<DataExchangeConfigurationPreset> LoadDataExchangeConfigurationPresets();
        Task<IEnumerable<DataExchangeConfigurationPreset>> LoadDataExchangeConfigurationPresetsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// The nullable return type means callers must be ready for null instead of a preset.
        /// </summary>
        DataExchangeConfigurationPreset? LoadDataExchangeConfigurationPresetById(Guid dataExchangePresetId);
        Task<DataExchangeConfigurationPreset?> LoadDataExchangeConfigurationPresetByIdAsync(Guid dataExchangePresetId, CancellationToken cancellationToken);
    }
}
