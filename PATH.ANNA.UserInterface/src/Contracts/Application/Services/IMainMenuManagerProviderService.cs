using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;

namespace QuareVel.ANNA.UserInterface.Contracts.Application.Services;

/// <summary>
/// Adds entries to and removes them from the main menu while the application runs.
/// </summary>
public interface IMainMenuManagerProviderService
{
    void AddMenuItemToMainMenu(IHamburgerMenuItemViewModel itemModel);

    void RemoveMenuItemFromMainMenu(IHamburgerMenuItemViewModel itemModel);
}
