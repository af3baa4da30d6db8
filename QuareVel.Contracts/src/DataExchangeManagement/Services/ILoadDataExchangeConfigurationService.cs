using QuareVel.DataExchangeManagement.Model;

namespace QuareVel.DataExchangeManagement.Services
{
    /// <summary>
    /// Define the data exchange configuration loader service.
    /// </summary>
    public interface ILoadDataExchangeConfigurationService
    {
        /// <summary>
        /// Load the data exchange configuration specific data.
        /// </summary>
        /// <param name="presetId">Data exchange configuration preset id.</param>
        /// <typeparam name="T">Data exchange configuration specific data.</typeparam>
        /// <returns>Data exchange configuration preset and data exchange configuration specific data.</returns>
        (DataExchangeConfigurationPreset, T?) Load<T>(Guid presetId) where T : class;

        /// <summary>
        /// Load the data exchange configuration specific data.
        /// </summary>
        /// <param name="presetId">Data exchange configuration preset id.</param>
        /// <typeparam name="T">Data exchange configuration specific data.</typeparam>
        /// <returns>Data exchange configuration preset and data exchange configuration specific data.</returns>
        Task<(DataExchangeConfigurationPreset, T?)> LoadAsync<T>(Guid presetId, CancellationToken cancellationToken) where T : class;

        /// <summary>
        /// Load the specific type data exchange configuration preset.
        /// </summary>
        /// <param name="dataExchangeTypeSignature">Data exchange type identity</param>
        /// <typeparam name="T">Data exchange configuration specific data.</typeparam>
        /// <returns>Data exchange configuration preset collection and data exchange configuration specific data collection.</returns>
        IEnumerable<(DataExchangeConfigurationPreset, T?)> LoadByType<T>(Guid dataExchangeTypeSignature) where T : class;

        /// <summary>
        /// Load the specific type data exchange configuration preset.
        /// </summary>
        /// <param name="dataExchangeTypeSignature">Data exchange type identity.</param>
        /// <typeparam name="T">Data exchange configuration specific data.</typeparam>
        /// <returns>Data exchange configuration preset collection and data exchange configuration specific data collection.</returns>
        Task<IEnumerable<(DataExchangeConfigurationPreset, T?)>> LoadByTypeAsync<T>(Guid dataExchangeTypeSignature, CancellationToken cancellationToken) where T : class;
    }
}
