/*
 * Declares a view model initialized with one untyped parameter.
 */
namespace QuareVel.UserInterface.Contracts.Gui.Model;

public interface IViewModel
{
    void Initialize(object parameter);
}
