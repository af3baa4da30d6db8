/*
 * Holds one name string, which starts null since it has no initializer.
 */
namespace QuareVel.TestViewer.Common.Wpf.Model;

public class TestSettingsProperty
{
  public string Name { get; set; }
}
