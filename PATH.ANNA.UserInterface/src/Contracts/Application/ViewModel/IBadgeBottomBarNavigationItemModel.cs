namespace QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;

/// <summary>
/// A bottom bar button that shows a badge, such as the count of new messages.
/// </summary>
public interface IBadgeBottomBarNavigationItemModel
{
}
