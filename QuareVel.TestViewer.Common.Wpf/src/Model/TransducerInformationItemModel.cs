/*
 * One transducer's generic type, label, serial, last and next calibration dates and an optional
 * counter, all nullable.
 */
namespace QuareVel.TestViewer.Common.Wpf.Model;

public class TransducerInformationItemModel
{
  public string? GenericType { get; set; }

  public string? Label { get; set; }

  public string? Serial { get; set; }

  public DateTime? LastCalibration { get; set; }

  public DateTime? NextCalibration { get; set; }

  public int? Counter { get; set; }
}
