using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using QuareVel.UserInterface.Model.Gui.Dialogs;

namespace QuareVel.UserInterface.Contracts.Gui.Services.MessagesBoxes;

public interface IProvideMessageBoxService
{
    /// <summary>
    /// Returns the pressed button, or <see langword="null"/> when the box was closed without one.
    /// </summary>
    IUiButton Show(string message, string windowTitle, IEnumerable<IUiButton> buttons, DialogImage image);

    Task<IUiButton> ShowAsync(string message, string windowTitle, IEnumerable<IUiButton> buttons, DialogImage image, CancellationToken cancellationToken);
}
