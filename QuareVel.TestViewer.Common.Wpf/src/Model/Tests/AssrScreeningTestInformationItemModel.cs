/*
 * ASSR test information adding timeout, criterion and bandwidth-and-chirp, all kept as text.
 */
namespace QuareVel.TestViewer.Common.Wpf.Model.Tests;

public class AssrScreeningTestInformationItemModel : TestInformationItemModel
{
  public string? Timeout { get; set; }

  public string? Criterion { get; set; }

  public string? BandWidthAndChirp { get; set; }
}
