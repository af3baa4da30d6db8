/*
 * Declares a device discovery service with connect, disconnect and information-update events, each
 * carrying a DeviceDiscoveryEventsArgs. It has Start, Stop and Refresh operations. Pause, resume
 * and full-information reload act on a single device, chosen by its connection string.
 */
using System;
using QuareVel.Device.Communication.Model;

namespace QuareVel.Device.Communication.Contracts.Discovery
{
    public interface IProvideDeviceDiscoveryService
    {
        event EventHandler<DeviceDiscoveryEventsArgs> DeviceConnected;
        event EventHandler<DeviceDiscoveryEventsArgs> DeviceDisconnected;
        event EventHandler<DeviceDiscoveryEventsArgs> DeviceInformationUpdated;

        void Start();
        void Stop();
        void PauseDevice(string connectedDeviceConnectionString);
        void ResumeDevice(string connectedDeviceConnectionString);
        void Refresh();
        void ForceReloadDeviceFullInformation(string clientConnectionString);
    }
}
