namespace QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;

/// <summary>
/// An entry of the main (hamburger) menu; the Id is the module name it navigates to.
/// </summary>
public interface IHamburgerMenuItemViewModel
{
    string Id { get; }
}
