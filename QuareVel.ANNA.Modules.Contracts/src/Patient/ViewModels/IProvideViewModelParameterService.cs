/*
 * Declares one read-write property, ViewModelParameter, of the generic type T.
 */
namespace QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;

public interface IProvideViewModelParameterService<T>
{
    T ViewModelParameter { get; set; }
}
