using System;
using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.UserInterface.WindowsForms.Common.Commands
{
    /// <summary>
    /// Legacy name for <see cref="RelayCommand"/>, kept for compatibility.
    /// Please consider switching to <see cref="RelayCommand" />.
    /// </summary>
    [Obsolete("Please use RelayCommand from PATH-UserInterface-Kernel package", true)]
    public class WindowsFormsRelayCommand : RelayCommandBase
    {
        /// <summary>
        /// The action is required; the guard may be omitted.
        /// </summary>
        public WindowsFormsRelayCommand([NotNull] Action<object> executionAction, [CanBeNull] Predicate<object> canExecuteGuard = null) : base(executionAction, canExecuteGuard)
        {
        }

        /// <summary>
        /// Field-like override replaces the base event's accessors, so handlers attach to this
        /// class's own delegate field.
        /// </summary>
        public override event EventHandler CanExecuteChanged;
    }
}
