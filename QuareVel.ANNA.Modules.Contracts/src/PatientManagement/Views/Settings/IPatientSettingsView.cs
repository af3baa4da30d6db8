/*
 * IPatientSettingsView declares no members; implementing it needs nothing further.
 */
namespace QuareVel.ANNA.Modules.Contracts.PatientManagement.Views.Settings;

public interface IPatientSettingsView
{
}
