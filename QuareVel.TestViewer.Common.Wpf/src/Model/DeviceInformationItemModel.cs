/*
 * Plain holder for a device's name, serial, firmware and test-module version strings.
 */
namespace QuareVel.TestViewer.Common.Wpf.Model;

public class DeviceInformationItemModel
{
  public string? DeviceName { get; set; }

  public string? Serial { get; set; }

  public string? FirmwareVersion { get; set; }

  public string? TestModuleVersion { get; set; }
}
