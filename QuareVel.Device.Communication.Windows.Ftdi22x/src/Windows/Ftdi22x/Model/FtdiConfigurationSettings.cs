/*
 * Holds FTDI port discovery and communication settings. The constructor gives every property a
 * default, such as a 115200 bps speed, a 1000000 bps maximum and a 5000 ms open-port detection
 * timeout, so a new instance has no nulls. The properties stay nullable and settable, so a caller
 * can override or clear each one.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Model;

public class FtdiConfigurationSettings
{
	public CommunicationSpeedType? Speed { get; set; }
	public CommunicationSpeedType? MaxSpeed { get; set; }
	public int? OpenPortDetectionWaitInMs { get; set; }
	public int? OpenPortDetectionTimeoutInMs { get; set; }
	public int? QueryRetryWaitInMs { get; set; }
	public int? QueryRetryTimeoutInMs { get; set; }
	public int? TotalPortDetectionTimeout { get; set; }
	public int? PortInspectionIntervallInMs { get; set; }
	public int? PortDetectionDelay { get; set; }


	public FtdiConfigurationSettings()
	{
		Speed = CommunicationSpeedType.Bps115200;
		MaxSpeed = CommunicationSpeedType.Bps1000000;
		OpenPortDetectionWaitInMs = 500;
		OpenPortDetectionTimeoutInMs = 5000;
		QueryRetryWaitInMs = 250;
		QueryRetryTimeoutInMs = 7500;
		TotalPortDetectionTimeout = 10000;
		// Discovery scans every 1000 ms and waits 50 ms before each scan.
		PortInspectionIntervallInMs = 1000;
		PortDetectionDelay = 50;
	}
}
