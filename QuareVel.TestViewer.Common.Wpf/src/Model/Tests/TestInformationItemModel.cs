/*
 * Base test information shared by the test-specific models: type, date, duration and name, all
 * optional.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.TestViewer.Common.Wpf.Model.Tests;

public class TestInformationItemModel
{
  public TestType? TestType { get; set; }

  public DateTime? TestDate { get; set; }

  public TimeSpan? Duration { get; set; }

  public string? TestName { get; set; }
}
