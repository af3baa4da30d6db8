/*
 * Turns WMI Win32_DeviceChangeEvent notifications into a .NET event. Start builds a
 * ManagementEventWatcher over a WQL query, attaches OnWin32DeviceChanged and starts it. Each
 * arriving event is converted into HostConnectedDeviceChangeEventArgs and raised as
 * HostDeviceConnectedDeviceChanged. Start and Stop share a lock and an initialized flag, so
 * repeated calls of either do nothing and the pair can be cycled. Dispose goes through Stop.
 */
using System;
using System.Management;

using QuareVel.Device.Communication.Contracts.HostDevice;
using QuareVel.Logger.Contracts.Services;

using static QuareVel.Constants;

namespace QuareVel.Infrastructure.HostDevice
{
    internal class WmiHostConnectedDeviceChangeEventProviderService : IProvideHostConnectedDeviceChangeEventService
    {
        /// <summary>
        /// The WHERE clause restricts delivery to EventType values 2 and 3, so no other event type
        /// ever reaches the handler.
        /// </summary>
        private const string WmiQuery = "SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2 OR EventType = 3";

        private readonly ILogger _logger;
        /// <summary>
        /// _isInitialized is read and written only while this lock is held, which keeps Start and
        /// Stop idempotent even when several threads call them at once.
        /// </summary>
        private readonly object _initializationLocker = new();

        private bool _isInitialized;
        private ManagementEventWatcher _eventWatcher;

        public event EventHandler<HostConnectedDeviceChangeEventArgs> HostDeviceConnectedDeviceChanged;

        public WmiHostConnectedDeviceChangeEventProviderService(ILogFactoryService logFactoryService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _logger = logFactoryService.Create(LoggerName);
        }

        public void Start()
        {
            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }

                var query = new WqlEventQuery(WmiQuery);
                _eventWatcher = new ManagementEventWatcher(query);
                // The handler is attached before the watcher starts, so an event arriving right
                // after Start is not lost.
                _eventWatcher.EventArrived += OnWin32DeviceChanged;
                _eventWatcher.Start();

                _isInitialized = true;

                _logger.Debug($"[{GetType().Name}] WMI event query started. Listening to Win32_DeviceChangeEvent events.");
            }
        }

        public void Stop()
        {
            lock (_initializationLocker)
            {
                if (!_isInitialized)
                {
                    return;
                }

                if (_eventWatcher != null)
                {
                    _eventWatcher.EventArrived -= OnWin32DeviceChanged;
                }
                _eventWatcher?.Stop();
                _eventWatcher?.Dispose();

                // Clearing the flag lets a later Start build a fresh watcher in place of the one
                // just disposed.
                _isInitialized = false;

                _logger.Debug($"[{GetType().Name}] WMI event query stopped. Not listening to Win32_DeviceChangeEvent events anymore.");
            }
        }

        private void OnWin32DeviceChanged(object sender, EventArrivedEventArgs e)
        {
            if (e is null)
            {
                return;
            }

            // The raw WMI EventType number is cast straight to HostConnectedDeviceChangeEventType,
            // so a value of 3 from WMI arrives as the enum member whose numeric value is 3.
            var eventType = (HostConnectedDeviceChangeEventType)e.NewEvent["EventType"];
            _logger.Debug($"[{GetType().Name}] WMI Win32_DeviceChangeEvent received. EventType = {eventType}.");

            // With no subscribers attached, a received event is only logged.
            HostDeviceConnectedDeviceChanged?.Invoke(this, new HostConnectedDeviceChangeEventArgs { EventType = eventType });
        }

        public void Dispose()
        {
            Stop();
            _eventWatcher?.Dispose();
        }
    }
}
