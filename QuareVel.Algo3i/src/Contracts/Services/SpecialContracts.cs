/*
 * Declares the contracts for a download flow: fetching patient data over a communication channel,
 * deserializing raw device bytes into a result set, and post-processing a source result set into a
 * target one while reporting through a messaging service.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Messaging.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Algo3i.Contracts.Services;

internal interface IAlgo3IPostProcessDownloadedDataService
{
    /// <summary>
    /// The method is generic in the message type, so one post-processing service can work with a
    /// messaging service of any message type.
    /// </summary>
    public void Process<T>(IDataExchangeResultSet sourceDataExchangeResultSet,
                           IDataExchangeResultSet targetDataExchangeResultSet,
                           IMessagingService<T> messagingService);
}

internal interface IAlgo3IDownloadPatientDataService
{
    /// <summary>
    /// Returns an unnamed flag, a result set and a byte array as one tuple, and the cancellation
    /// token lets the caller abandon the download.
    /// </summary>
    public Task<(bool, IDataExchangeResultSet, byte[])> DownloadPatientDataAsync(ICommunicationChannelService communicationChannelService, Guid messagingSourceId, CancellationToken cancellationToken);
}

internal interface IAlgo3IDeserializeDeviceRawDataService
{
    /// <summary>
    /// Deserializes the raw data received from the device.
    /// </summary>
    /// <param name="deviceRawData">Device raw data</param>
    /// <returns>The IDataExchangeResultSet.</returns>
    public IDataExchangeResultSet Deserialize(byte[] deviceRawData);
}
