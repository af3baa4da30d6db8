namespace QuareVel.DataExchangeManagement.Services
{
    /// <summary>
    ///  Define execute data exchange preset service.
    /// </summary>
    public interface IExecuteDataExchangePresetService
    {
        /// <summary>
        /// Run the specific data exchange preset.
        /// </summary>
        /// <param name="dataExchangePresetId">Data exchange preset id</param>
        Task RunAsync(Guid dataExchangePresetId, CancellationToken cancellationToken);
    }
}
