/*
 * Closes the generic field configuration set over patient field numbers and groups, adding no
 * members.
 */
namespace QuareVel.PatientManagement.Model.FieldConfigurations;

using QuareVel.Infrastructure.FieldConfigurations;

public class LocalPatientFieldConfigurationSet : FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>
{
}
