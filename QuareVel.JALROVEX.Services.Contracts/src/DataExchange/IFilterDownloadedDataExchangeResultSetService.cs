namespace QuareVel.JALROVEX.Services.Contracts.DataExchange;

using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.DataExchange.Model.DataExchangeResultSets;

using QuareVel.Messaging.Contracts.Services;

/// <summary>
/// Gets a service that provides a filtering service for the downloaded <see cref="IDataExchangeResultSet"/>.
/// </summary>
public interface IFilterDownloadedDataExchangeResultSetService
{
    /// <summary>
    /// Filters the provided dataset copying only the compatible data to the <paramref name="targetDataExchangeResultSet"/>.
    /// </summary>
    /// <param name="device">The device to download the flash data from.</param>
    /// <param name="sourceDataExchangeResultSet">The source device data.</param>
    /// <param name="targetDataExchangeResultSet">The target device data.</param>
    void Filter(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet);

    /// <summary>
    /// Asynchronously filters the provided dataset copying only the compatible data to the <paramref name="targetDataExchangeResultSet"/>.
    /// </summary>
    /// <param name="device">The device to download the flash data from.</param>
    /// <param name="sourceDataExchangeResultSet">The source device data.</param>
    /// <param name="targetDataExchangeResultSet">The target device data.</param>
    /// <param name="cancellationToken">The token used to await a potential canceling. </param>
    Task FilterAsync(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, CancellationToken cancellationToken);

    /// <summary>
    /// Filters the provided dataset copying only the compatible data to the <paramref name="targetDataExchangeResultSet"/> while post the filter decision to testing hooks.
    /// </summary>
    /// <param name="device">The device to download the flash data from.</param>
    /// <param name="sourceDataExchangeResultSet">The source device data.</param>
    /// <param name="targetDataExchangeResultSet">The target device data.</param>
    /// <param name="messagingService">The messaging service used to post the filter decision.</param>
    void Filter<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T> messagingService);

    /// <summary>
    /// Asynchronously filters the provided dataset copying only the compatible data to the <paramref name="targetDataExchangeResultSet"/> while post the filter decision to testing hooks.
    /// </summary>
    /// <param name="device">The device to download the flash data from.</param>
    /// <param name="sourceDataExchangeResultSet">The source device data.</param>
    /// <param name="targetDataExchangeResultSet">The target device data.</param>
    /// <param name="messagingService">The messaging service used to post the filter decision.</param>
    /// <param name="cancellationToken">The token used to await a potential canceling. </param>
    Task FilterAsync<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T> messagingService, CancellationToken cancellationToken);
}
