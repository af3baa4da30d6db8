/*
 * Name and optional TestType that TestSettingTemplateSelector reads to choose a template.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.TestViewer.Common.Wpf.Model;

public class TestSettingsInformationItemModelProperties
{
  public string? Name { get; set; }

  public TestType? TestType { get; set; }
}
