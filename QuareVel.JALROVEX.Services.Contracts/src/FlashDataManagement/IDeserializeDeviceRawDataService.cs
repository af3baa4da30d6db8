namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;

using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.DataExchangeResultSets;

/// <summary>
/// Provides an interface deserializing the raw data from the device flash.
/// </summary>
public interface IDeserializeDeviceRawDataService
{
    /// <summary>
    /// Deserializes the device raw data and retrieves the <see cref="IDataExchangeResultSet"/>.
    /// </summary>
    /// <param name="deviceRawData">The raw data from the device flash (touch data memory).</param>
    IDataExchangeResultSet Deserialize(byte[] deviceRawData);

    /// <summary>
    /// Asynchronously deserializes the device raw data and retrieves the <see cref="IDataExchangeResultSet"/>.
    /// </summary>
    /// <param name="deviceRawData">The raw data from the device flash (touch data memory).</param>
    /// <param name="cancellationToken">The cancellation token used for task cancellation.</param>
    Task<IDataExchangeResultSet> DeserializeAsync(byte[] deviceRawData, CancellationToken cancellationToken);

    /// <summary>
    /// Deserializes the given array of bytes and retrieves the value according to the given <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T">The c# representation.</typeparam>
    /// <param name="fieldRawData">The raw data from the device flash (touch data memory).</param>
    T? Deserialize<T>(byte[] fieldRawData) where T : struct;

    /// <summary>
    /// Deserializes the given array of bytes according to the given <paramref name="dataExchangeDataType"/> and retrieves a <see cref="string" />.
    /// </summary>
    /// <param name="dataExchangeDataType">The type the given <paramref name="fieldRawData"/> shall be interpreted as.</param>
    /// <param name="fieldRawData">The raw data from the values area of the flash..</param>
    string Deserialize(DataExchangeDataType dataExchangeDataType, byte[] fieldRawData);
}
