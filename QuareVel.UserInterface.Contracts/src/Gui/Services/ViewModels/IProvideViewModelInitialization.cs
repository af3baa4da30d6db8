/*
 * Declares synchronous view model initialization with one untyped parameter.
 */
namespace QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

public interface IProvideViewModelInitialization
{
    void Initialize(object parameter);
}
