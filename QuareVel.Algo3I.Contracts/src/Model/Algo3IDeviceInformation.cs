/*
 * Describes a detected device as one object that serves as client, device, data-exchange client
 * and manufacturer source, carrying a name, an optional client signature, optional manufacturer
 * name and code, and an optional device type number.
 */
using QuareVel.DataExchange.Model;
using QuareVel.Device.Communication.Model;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.Algo3I.Contracts.Model;

public class Algo3IDeviceInformation : IClient, IDevice, IDataExchangeClient, IProvideManufacturerInformation
{
    #region IClient Members

    public string Name { get; set; }

    public Guid? ClientSignature { get; set; }

    #endregion

    #region IProvideManufacturerInformation Members

    public string? ManufacturerName { get; set; }

    public int? ManufacturerCode { get; set; }

    #endregion

    public int? DeviceType { get; set; }
}
