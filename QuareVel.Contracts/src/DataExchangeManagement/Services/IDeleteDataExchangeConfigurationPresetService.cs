namespace QuareVel.DataExchangeManagement.Services
{
    /// <summary>
    /// Define the delete data exchange configuration preset service.
    /// </summary>
    public interface IDeleteDataExchangeConfigurationPresetService
    {
        /// <summary>
        /// Delete the specific data exchange configuration preset.
        /// </summary>
        /// <param name="presetId">Data exchange configuration preset id.</param>
        /// <returns>Delete result.</returns>
        (bool, Guid?) DeleteDataExchangeConfigurationPreset(Guid presetId);

        /// <summary>
        /// Delete the specific data exchange configuration preset.
        /// </summary>
        /// <param name="presetId">Data exchange configuration preset id.</param>
        /// <returns>Delete result.</returns>
        Task<(bool, Guid?)> DeleteDataExchangeConfigurationPresetAsync(Guid presetId, CancellationToken cancellationToken);
    }
}
