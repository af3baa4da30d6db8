/*
 * Declares IPatientSettingsViewModel, a contract that has no members at all.
 */
namespace QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels.Settings;

public interface IPatientSettingsViewModel
{
}
