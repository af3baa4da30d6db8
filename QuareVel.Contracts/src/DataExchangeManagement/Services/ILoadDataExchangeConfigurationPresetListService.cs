using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataExchangeManagement.Services
{
    /// <summary>
    /// Define the pro data exchange configuration preset list loader
    /// </summary>
    public interface ILoadDataExchangeConfigurationPresetListService
    {
        /// <summary>
        /// Load the data exchange configuration presets.
        /// </summary>
        /// <returns>Load result collection.</returns>
        IEnumerable<DataExchangeConfigurationPreset> Load();

        /// <summary>
        /// Load the data exchange configuration presets
        /// </summary>
        /// <returns>Load result collections</returns>
        Task<IEnumerable<DataExchangeConfigurationPreset>> LoadAsync(CancellationToken cancellationToken);
    }
}
