/*
 * Plain holder for a device's type, name and optional last and next calibration times.
 */
namespace QuareVel.TestViewer.Common.Wpf.Model;

public class DeviceInformationModel
{
  public string? DeviceType { get; set; }

  public string? DeviceName { get; set; }

  public DateTime? LastCalibration { get; set; }

  public DateTime? NextCalibration { get; set; }
}
