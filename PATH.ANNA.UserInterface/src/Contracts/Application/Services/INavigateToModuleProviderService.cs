using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ANNA.UserInterface.Contracts.Application.Services;

/// <summary>
/// Opens the module of the given name in the main window, handing it the parameter.
/// </summary>
public interface INavigateToModuleProviderService
{
    NavigationRequestResult NavigateToModule(string moduleName, object param);

    Task<NavigationRequestResult> NavigateToModuleAsync(string moduleName, object param, CancellationToken cancellationToken);
}
