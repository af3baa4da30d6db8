namespace QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;

/// <summary>
/// An entry of the main menu's bottom bar; the Id is the module name it stands for.
/// </summary>
public interface IHamburgerMenuBottomBarItemViewModel
{
    string Id { get; }
}
