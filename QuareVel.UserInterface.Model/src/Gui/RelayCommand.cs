using System;
using System.Diagnostics;
using System.Windows.Input;

namespace QuareVel.UserInterface.Model.Gui
{
    /// <summary>
    /// Abstract base class for <see cref="RelayCommand{T}"/> system.
    /// </summary>
    /// <seealso cref="ICommand" />
    public abstract class RelayCommandBase : ICommand
    {
        /// <summary>
        /// The function indicating whether or not the GUI command is enabled.
        /// </summary>
        private readonly Predicate<object> _canExecuteGuard;

        /// <summary>
        /// The GUI action compliant with the <see cref="ICommand.Execute(object)"/> signature.
        /// </summary>
        private readonly Action<object> _executionAction;

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        /// <returns>
        /// An event handler that is executed when the <see cref="CanExecute(object)" /> function value has changed.
        /// </returns>
        public abstract event EventHandler CanExecuteChanged;


        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommandBase" /> class.
        /// </summary>
        /// <param name="executionAction">The execution action.</param>
        /// <param name="canExecuteGuard">The can execute guard.</param>
        /// <exception cref="System.ArgumentNullException">executionAction</exception>
        /// <remarks>See <a href="http://stackoverflow.com/questions/771955/why-doesnt-debugger-step-through-my-code-when-debugging-a-property-that-is-const">this discussion</a>.</remarks>
        [DebuggerStepThrough]
        protected RelayCommandBase(Action<object> executionAction, Predicate<object> canExecuteGuard = null)
        {
            // Only the action is required; a null guard means the command is always enabled.
            if (executionAction == null) throw new ArgumentNullException(nameof(executionAction));

            this._executionAction = executionAction;
            this._canExecuteGuard = canExecuteGuard;
        }


        /// <summary>
        /// Determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// Boolean indicating whether or not the <see cref="Execute(object)"/> may be invoked.
        /// <c>true</c> if this command can be executed; otherwise, <c>false</c>.
        /// </returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no guard, CanExecute returns true for every parameter, including null.
            if (this._canExecuteGuard == null)
            {
                return true;
            }

            // The guard receives the same parameter later passed to Execute, and any exception it
            // throws reaches the caller.
            return this._canExecuteGuard(parameter);
        }


        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        [DebuggerStepThrough]
        public void Execute(object parameter)
        {
            // The null-conditional operator never takes effect here, because the constructor
            // refuses a null action.
            this._executionAction?.Invoke(parameter);
        }
    }
}
