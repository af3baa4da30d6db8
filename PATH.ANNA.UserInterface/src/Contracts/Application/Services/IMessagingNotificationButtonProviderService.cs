/*
 * Gives consumers a single badge bottom bar item model through one read-only property, with no
 * setter to replace it.
 */
using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;

namespace QuareVel.ANNA.UserInterface.Contracts.Application.Services;

public interface IMessagingNotificationButtonProviderService
{
    IBadgeBottomBarNavigationItemModel MessagingNotificationButton { get; }
}
