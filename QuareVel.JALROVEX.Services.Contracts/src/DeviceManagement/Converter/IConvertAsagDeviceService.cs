namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Converter;

using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.InstrumentManagement.Model;

/// <summary>
/// Gets a service converting the internal <see cref="AsagDevice"/> to the common information exchange <see cref="Instrument"/> type.
/// </summary>
public interface IConvertAsagDeviceService
{
    /// <summary>
    /// Converts the internal <see cref="AsagDevice"/> to the common information exchange <see cref="Instrument"/>.
    /// </summary>
    /// <param name="asagDevice">The <see cref="AsagDevice"/>.</param>
    Instrument Convert(AsagDevice asagDevice);
}
