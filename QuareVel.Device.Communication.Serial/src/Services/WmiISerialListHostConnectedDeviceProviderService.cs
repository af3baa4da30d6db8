/*
 * Provides a WMI query for a host-connected device listing base class: Win32_PnPEntity rows
 * filtered to one fixed ClassGuid, with no scope given.
 */
using QuareVel.Device.Communication.HostDevice;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Device.Communication.Serial.Services;

internal class WmiISerialListHostConnectedDeviceProviderService : WmiIListHostConnectedDeviceProviderServiceBase
{
    #region Constructor

    public WmiISerialListHostConnectedDeviceProviderService(ILogFactoryService logFactoryService) : base(logFactoryService)
    {
    }

    #endregion

    #region Implementation of WmiIListHostConnectedDeviceProviderServiceBase

    protected override string? WmiScope => null;
    /// <summary>
    /// The WQL selects every property of Win32_PnPEntity rows whose ClassGuid equals the quoted
    /// value.
    /// </summary>
    protected override string WmiQuery => "SELECT * FROM Win32_PnPEntity WHERE ClassGuid='{4d36e978-e325-11ce-bfc1-08002be10318}'";
    #endregion
}
