/*
 * Bundles nullable device, transducer-list and test information; the property names match the Name
 * strings TestSettingTemplateSelector switches on.
 */
using QuareVel.TestViewer.Common.Wpf.Model.Tests;

namespace QuareVel.TestViewer.Common.Wpf.Model;

public class TestSettingsInformationItemModel
{
  public DeviceInformationItemModel? DeviceInformation
  {
    get; set;
  }

  public IEnumerable<TransducerInformationItemModel>? TransducerInformationList
  {
    get; set;
  }

  public TestInformationItemModel? TestInformation
  {
    get; set;
  }
}
