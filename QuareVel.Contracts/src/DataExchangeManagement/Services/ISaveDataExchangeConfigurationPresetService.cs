using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataExchangeManagement.Services
{
    /// <summary>
    /// Define the data exchange configuration preset store.
    /// </summary>
    public interface ISaveDataExchangeConfigurationPresetService
    {
        /// <summary>
        /// Add data exchange configuration preset.
        /// </summary>
        /// <param name="preset">Data exchange configuration preset.</param>
        /// <returns>Add result.</returns>
        (bool, Guid?) AddDataExchangeConfigurationPreset(DataExchangeConfigurationPreset preset);

        /// <summary>
        /// Add data exchange configuration preset.
        /// </summary>
        /// <param name="preset">Data exchange configuration preset.</param>
        /// <returns>Add result.</returns>
        Task<(bool, Guid?)> AddDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset preset, CancellationToken cancellationToken);

        /// <summary>
        /// Update data exchange configuration preset.
        /// </summary>
        /// <param name="preset">Data exchange configuration preset.</param>
        /// <returns>Update result.</returns>
        (bool, Guid?) UpdateDataExchangeConfigurationPreset(DataExchangeConfigurationPreset preset);

        /// <summary>
        /// Update data exchange configuration preset.
        /// </summary>
        /// <param name="preset">Data exchange configuration preset.</param>
        /// <returns>Update result.</returns>
        Task<(bool, Guid?)> UpdateDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset preset, CancellationToken cancellationToken);
    }
}
