/*
 * Holds the logger name shared by the FTDI communication code.
 */
namespace QuareVel.Device.Communication.Windows.Ftdi22x.Model;

internal static class FtdiConstants
{
	public static readonly string LoggerName = "FTDI";
}
