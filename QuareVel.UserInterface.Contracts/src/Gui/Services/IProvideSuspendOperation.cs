using System.Threading;

namespace QuareVel.UserInterface.Contracts.Gui.Services;

public interface IProvideSuspendOperation
{
    /// <summary>
    /// Returns <see langword="true"/> when the view must stay, because the user still has to answer.
    /// </summary>
    bool Suspend(CancellationToken cancellationToken = default);
}
