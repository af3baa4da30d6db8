namespace QuareVel.DataExchangeManagement.Services
{
    /// <summary>
    /// Define the supported data exchange preset types provider.
    /// </summary>
    public interface IProvideSupportedDataExchangePresetTypesService
    {
        /// <summary>
        /// Get the supported data exchange preset type collection.
        /// </summary>
        /// <returns>Supported data exchange preset type identity collection.</returns>
        IEnumerable<Guid> Get();
    }
}
