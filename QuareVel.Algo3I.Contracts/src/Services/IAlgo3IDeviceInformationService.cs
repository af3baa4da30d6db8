/*
 * Contract for finding the device: Detect returns a data-exchange client for a communication
 * channel, and IsDetectedInComPort checks one named COM port.
 */
using System.IO.Ports;
using QuareVel.DataExchange.Model;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Algo3i.Contracts.Services;

public interface IAlgo3IDeviceInformationService
{
    IDataExchangeClient Detect(CommunicationChannelInformation communicationChannelInformation);

    bool IsDetectedInComPort(string comPortName);
}
