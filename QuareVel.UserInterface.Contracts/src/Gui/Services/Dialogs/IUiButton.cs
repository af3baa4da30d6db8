using System.Windows.Input;

namespace QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;

/// <summary>
/// A dialog button; <see cref="Command"/> runs when it is pressed and may be <see langword="null"/>.
/// </summary>
public interface IUiButton
{
    string Text { get; }

    object Image { get; }

    ICommand Command { get; }

    bool IsDefault { get; }

    bool IsCancel { get; }
}
