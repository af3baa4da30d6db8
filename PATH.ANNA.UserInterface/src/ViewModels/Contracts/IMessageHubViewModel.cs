/*
 * Message hub view model whose navigation and notification button services are set from outside
 * and cannot be read back.
 */
using QuareVel.ANNA.UserInterface.Contracts.Application.Services;

namespace QuareVel.ANNA.UserInterface.ViewModels.Contracts
{
    public interface IMessageHubViewModel
    {
        INavigateToModuleProviderService NavigateToModuleProviderService { set; }
        IMessagingNotificationButtonProviderService MessagingNotificationButtonProviderService { set; }
    }
}
