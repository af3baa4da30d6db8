using QuareVel.Device.Communication.Model;
using QuareVel.UserInterface.Model.Gui;
using DeviceType = QuareVel.JALROVEX.Model.DeviceManagement.DeviceType;

namespace QuareVel.ANNA.Services.Contracts;

/// <summary>
/// Provides the image of an instrument, chosen by branding and manufacturer.
/// </summary>
public interface IProvideInstrumentImage
{
    byte[] Get(IDevice client, IconImageSize size);

    byte[] GetByDeviceType(DeviceType deviceType, uint? deviceSerial, IconImageSize size);
}
