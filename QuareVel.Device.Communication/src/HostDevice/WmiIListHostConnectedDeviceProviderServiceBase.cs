/*
 * Runs a WMI query, with scope and query text supplied by a subclass, and returns the device IDs
 * of results whose Status is "OK". The constructor gets a logger from the factory.
 * GetConnectedDeviceIdList builds a new list on each call and logs how many IDs it found at debug
 * level.
 */
using System;
using System.Collections.Generic;
using System.Management;

using QuareVel.Device.Communication.Model;
using QuareVel.Logger.Contracts.Services;

using IProvideListHostConnectedDeviceService = QuareVel.Device.Communication.Contracts.HostDevice.IProvideListHostConnectedDeviceService;

namespace QuareVel.Device.Communication.HostDevice;

public abstract class WmiIListHostConnectedDeviceProviderServiceBase : IProvideListHostConnectedDeviceService
{
    private readonly ILogger _logger;
    
    #region Properties

    protected abstract string WmiScope { get; }
    
    protected abstract string WmiQuery { get; }

    #endregion

    #region Constructor
    
    protected WmiIListHostConnectedDeviceProviderServiceBase(ILogFactoryService logFactoryService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _logger = logFactoryService.Create(DeviceCommunicationConstants.LoggerName);
    }
    
    #endregion
    
    #region Public Methods

    public IEnumerable<string> GetConnectedDeviceIdList()
    {
        var deviceIdList = new List<string>();
        
        // An empty or whitespace query returns an empty list without opening a searcher and
        // without writing the debug log.
        if (string.IsNullOrWhiteSpace(WmiQuery))
        {
            return deviceIdList;
        }
        
        using (var managementObjectSearcher = new ManagementObjectSearcher(WmiScope, WmiQuery))
        {
            using (var queryList = managementObjectSearcher?.Get())
            {
                if (queryList?.Count > 0)
                {
                    foreach (var item in queryList)
                    {
                        // Equals(object, object) compares the Status value with "OK" by string
                        // value and case-sensitively, so any other status skips the entry.
                        if (item is null || !Equals(item["Status"], "OK"))
                        {
                            continue;
                        }
                        // A DeviceId value that is not a string is added as null.
                        deviceIdList.Add(item["DeviceId"] as string);
                    }
                }
            }
        }
        
        _logger.Debug($"[{GetType().Name}] WMI query found {deviceIdList.Count} devices connected to host.");
        
        return deviceIdList;
    }
    
    #endregion
}
