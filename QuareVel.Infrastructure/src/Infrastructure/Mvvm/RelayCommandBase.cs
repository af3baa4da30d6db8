using System;
using System.Diagnostics;
using System.Windows.Input;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Infrastructure.Mvvm
{
    /// <summary>Base class for relay implementations of ICommand</summary>
    public abstract class RelayCommandBase : ICommand
    {
        #region Fields

        /// <summary>
        /// Optional; when null the command can always execute.
        /// </summary>
        private readonly Predicate<object> _canExecuteGuard;
        private readonly Action<object> _executionAction;

        #endregion

        #region Events

        /// <summary>Occurs when [can execute changed].</summary>
        public abstract event EventHandler CanExecuteChanged;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="RelayCommandBase" /> class.</summary>
        /// <param name="executionAction">The execution action.</param>
        /// <param name="canExecuteGuard">The can execute guard.</param>
        /// <exception cref="ArgumentNullException">executionAction</exception>
        [DebuggerStepThrough]
        protected RelayCommandBase([NotNull] Action<object> executionAction, Predicate<object> canExecuteGuard = null)
        {
            // Only the execution action is required; the guard may be omitted.
            if (executionAction == null)
            {
                throw new ArgumentNullException(nameof(executionAction));
            }

            _executionAction = executionAction;
            _canExecuteGuard = canExecuteGuard;
        }

        #endregion

        #region Methods

        /// <summary>Defines the method that determines whether the command can execute in its current state.</summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>true if this command can be executed; otherwise, false.</returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            if (_canExecuteGuard == null)
            {
                return true;
            }

            return _canExecuteGuard(parameter);
        }

        /// <summary>Defines the method to be called when the command is invoked.</summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        [DebuggerStepThrough]
        public void Execute(object parameter)
        {
            // No check against CanExecute is made here; callers that need it must ask first.
            _executionAction(parameter);
        }

        #endregion
    }
}
