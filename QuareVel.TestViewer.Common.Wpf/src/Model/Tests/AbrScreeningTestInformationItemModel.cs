/*
 * ABR test information adding age group, stimulus polarity, stimulus type and an optional click
 * rate.
 */
namespace QuareVel.TestViewer.Common.Wpf.Model.Tests;

public class AbrScreeningTestInformationItemModel : TestInformationItemModel
{
  public string? AgeGroupDescription { get; set; }

  public string? AbrStimulusPolarity { get; set; }

  public string? AbrStimulusType { get; set; }

  public int? ClickRate { get; set; }
}
