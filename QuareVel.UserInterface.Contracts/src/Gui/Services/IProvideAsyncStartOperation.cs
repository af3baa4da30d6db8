/*
 * Cancellable asynchronous start taking an optional object and yielding a boolean task.
 */
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.UserInterface.Contracts.Gui.Services;

public interface IProvideAsyncStartOperation
{
    Task<bool> StartAsync(CancellationToken cancellationToken, object obj = null);
}
