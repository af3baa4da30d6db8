/*
 * Forwards CanExecuteChanged subscriptions to WPF's CommandManager.RequerySuggested. Handlers are
 * notified whenever WPF suggests requerying command state, such as after input or focus changes,
 * instead of being raised by the command itself.
 */
using System;
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.UserInterface.Gui
{
    public class RelayCommand : RelayCommandBase
    {
        public RelayCommand(Action<object> executionAction, Predicate<object> canExecuteGuard = null) : base(executionAction, canExecuteGuard)
        {
        }

        public override event EventHandler CanExecuteChanged
        {
            add => System.Windows.Input.CommandManager.RequerySuggested += value;
            remove => System.Windows.Input.CommandManager.RequerySuggested -= value;
        }
    }
}
