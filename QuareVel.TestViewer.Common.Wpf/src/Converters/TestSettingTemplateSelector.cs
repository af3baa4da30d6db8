/*
 * Chooses a WPF data template for a test-settings entry from its Name and, for the
 * "TestInformation" entry, also from its TestType. The six template properties are assigned by
 * whoever creates the selector, and an unassigned one yields null. Items of another type or with
 * an unmatched name also get null.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.TestViewer.Common.Wpf.Model;
using System.Windows;
using System.Windows.Controls;

namespace QuareVel.TestViewer.Common.Wpf.Converters;

public class TestSettingTemplateSelector : DataTemplateSelector
{
  public DataTemplate DeviceInformationDataTemplate { get; set; }

  public DataTemplate DpoaeScreeningTestInformationTemplate { get; set; }

  public DataTemplate TeoaeScreeningTestInformationTemplate { get; set; }

  public DataTemplate AbrScreeningTestInformationTemplate { get; set; }

  public DataTemplate AssrScreeningTestInformationTemplate { get; set; }

  public DataTemplate TransducerListDataTemplate { get; set; }

  public override DataTemplate SelectTemplate(object item, DependencyObject container)
  {
    // The unbraced switch runs only for TestSettingsInformationItemModelProperties items; any
    // other item skips straight to the final null.
    if (item is TestSettingsInformationItemModelProperties test)
      switch (test.Name)
      {
        case "DeviceInformation":
          return DeviceInformationDataTemplate;

        case "TestInformation":

          // The test types set by TestSettingsViewerViewModel for DPOAE, TEOAE, ABR and ASSR tests;
          // others drop to the end and get null.
          switch (test.TestType)
          {
            case TestType.DpoaeDiagnostic:
              return DpoaeScreeningTestInformationTemplate;

            case TestType.TeoaeQuick:
              return TeoaeScreeningTestInformationTemplate;

            case TestType.AbrQuick:
              return AbrScreeningTestInformationTemplate;

            // Both ASSR test types share one template.
            case TestType.Assr:
            case TestType.AssrScreening:
              return AssrScreeningTestInformationTemplate;
          }

          break;

        case "TransducerInformationList":
          return TransducerListDataTemplate;
      }

    return null;
  }
}
