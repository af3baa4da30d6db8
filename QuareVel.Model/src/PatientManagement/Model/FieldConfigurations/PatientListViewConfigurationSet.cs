/*
 * Holds two optional patient field choices for each of three list views; any slot may be null.
 */
namespace QuareVel.PatientManagement.Model.FieldConfigurations;

public class PatientListViewConfigurationSet
{
  public PatientFieldNumber? View1Field1 { get; set; }

  public PatientFieldNumber? View1Field2 { get; set; }

  public PatientFieldNumber? View2Field1 { get; set; }

  public PatientFieldNumber? View2Field2 { get; set; }

  public PatientFieldNumber? View3Field1 { get; set; }

  public PatientFieldNumber? View3Field2 { get; set; }
}
