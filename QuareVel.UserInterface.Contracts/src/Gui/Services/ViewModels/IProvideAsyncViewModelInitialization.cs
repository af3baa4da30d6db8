/*
 * Declares cancellable asynchronous view model initialization whose parameter and token both
 * default when omitted.
 */
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

public interface IProvideAsyncViewModelInitialization
{
    Task InitializeAsync(object parameter = null, CancellationToken cancellationToken = default);
}
