/*
 * TEOAE test information that adds only a leak-check text.
 */
namespace QuareVel.TestViewer.Common.Wpf.Model.Tests;

public class TeoaeScreeningTestInformationItemModel : TestInformationItemModel
{
  public string? LeakCheck { get; set; }
}
