/*
 * DPOAE test information: a quick flag, display strings for leak check, criteria and options, a
 * recalibration count and calibration status. Its own TestType hides the base one, so setting
 * either leaves the other unchanged.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.TestViewer.Common.Wpf.Model.Tests;

public class DpoaeScreeningTestInformationItemModel : TestInformationItemModel
{
  public bool IsDpoaeQuick { get; set; }

  public TestType? TestType { get; set; }

  public string? LeakCheck { get; set; }

  public string? OverallPassCriterion { get; set; }

  public string? SnrCriterion { get; set; }

  public string? IsAsFastAsPossible { get; set; }

  public string? IsMultiChannel { get; set; }

  public string? IsFmDpoae { get; set; }

  public int? NumberOfRecalibrations { get; set; }

  public string? CalibrationStatus { get; set; }
}
