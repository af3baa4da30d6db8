/*
 * Recognises the Algo3i instrument only by matching a manually configured COM port name; the port
 * itself is never probed. Detect and IsDetectedInComPort both load the configuration once, lazily
 * and under a lock, then compare the configured port name with the name passed in. When the
 * detection type is not Manual, or no configuration was loaded, neither method reports a device.
 * Detect returns one shared device-information object, while IsDetectedInComPort only answers yes
 * or no.
 */
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Model;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Algo3i.Services
{
    internal class Algo3iDeviceInformationService : IAlgo3IDeviceInformationService
    {
        private readonly ILoadConfigurationService<Algo3IConfigurationSetting> _algo3iConfigurationService;
        
        /// <summary>
        /// Built once per service instance and returned as-is from every successful Detect, so
        /// callers share this object.
        /// </summary>
        private readonly Algo3IDeviceInformation _genericInstrumentInformation = new()
        {
            Name = "Algo3i",
            ManufacturerName = "Zalrorio",
            ManufacturerCode = 2,
            DeviceType = 13926
        };
        
        private readonly object _initializationLocker = new object();
        
        /// <summary>
        /// Once set, this flag stays true, so configuration changes made after the first load are
        /// not seen by this instance.
        /// </summary>
        private bool _isInitialized = false;
        
        private Algo3IConfigurationSetting _algo3iConfigurationSetting;
        
        public Algo3iDeviceInformationService(ILoadConfigurationService<Algo3IConfigurationSetting> algo3iConfigurationService)
        {
            _algo3iConfigurationService = algo3iConfigurationService ?? throw new System.ArgumentNullException(nameof(algo3iConfigurationService));
        }
        
        public IDataExchangeClient Detect(CommunicationChannelInformation communicationChannelInformation)
        {
            LoadConfigurationSettings();
            if (_algo3iConfigurationSetting?.PortDetectionType == Algo3IPortDetectionType.Manual)
            {
                // With a blank configured port nothing can match, so this returns early.
                if (string.IsNullOrWhiteSpace(_algo3iConfigurationSetting.ManualConfiguredComPort))
                {
                    return null;
                }
                // string.Equals is ordinal and case-sensitive, so "COM3" does not match "com3". A
                // null channel or channel name yields false through the null-coalescing fallback.
                if (_algo3iConfigurationSetting?.ManualConfiguredComPort?.Equals(communicationChannelInformation?.Name) ?? false)
                {
                    return _genericInstrumentInformation;
                }
            }
            
            return null;
        }

        public bool IsDetectedInComPort(string comPortName)
        {
            LoadConfigurationSettings();
            // Null or empty names are rejected up front. The comparison below is the same
            // case-sensitive match that Detect uses.
            if (!string.IsNullOrEmpty(comPortName) && _algo3iConfigurationSetting?.PortDetectionType == Algo3IPortDetectionType.Manual)
            {
                return _algo3iConfigurationSetting?.ManualConfiguredComPort?.Equals(comPortName) ?? false;
            }
            return false;
        }
        
        /// <summary>
        /// The check outside the lock skips locking after the first load. The second check inside
        /// the lock stops a thread that waited on the lock from loading again. If Load throws, the
        /// flag stays false and the next call retries. A null result is kept, and the callers'
        /// null-conditional checks then report no device.
        /// </summary>
        private void LoadConfigurationSettings()
        {
            if (_isInitialized)
            {
                return;
            }
            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }
                _algo3iConfigurationSetting = _algo3iConfigurationService.Load();
                _isInitialized = true;
            }
        }
    }
}
