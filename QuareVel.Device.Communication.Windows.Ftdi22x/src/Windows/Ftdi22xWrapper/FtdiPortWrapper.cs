using FTD2XX_NET;

namespace QuareVel.Device.Communication.Windows.Ftdi22xWrapper;

/// <summary>
/// The program's name for FTDI's driver wrapper; its nested types, such as FT_DEVICE_INFO_NODE, are
/// the driver's own.
/// </summary>
public class FtdiPortWrapper : FTDI
{
}
