/*
 * Supplies the hamburger menu's entries: the main menu items and, separately, the bottom bar
 * items.
 */
using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;
using System.Collections.Generic;

namespace QuareVel.ANNA.UserInterface.Infrastructure.Contracts
{
    public interface IProvideMenuItemsService
    {
        IEnumerable<IHamburgerMenuItemViewModel> GetMenuItems();

        IEnumerable<IHamburgerMenuBottomBarItemViewModel> GetBottomBarItems();
    }
}
