/*
 * IPatientListViewModel is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;

public interface IPatientListViewModel
{
}
