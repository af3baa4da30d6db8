/*
 * Declares a disposable source of host connected device change events that is switched on and off
 * with Start and Stop.
 */
using System;

namespace QuareVel.Device.Communication.Contracts.HostDevice
{
    public interface IProvideHostConnectedDeviceChangeEventService : IDisposable
    {
        event EventHandler<HostConnectedDeviceChangeEventArgs> HostDeviceConnectedDeviceChanged;

        void Start();

        void Stop();
    }
}
