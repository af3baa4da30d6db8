/*
 * Holds the data for a message box window (title, text, image and button list) and records which
 * button the user pressed. ExecuteButtonCommand takes an IUiButton as its parameter, runs that
 * button's own command and then sets PressedButton. The PropertyChanged raised for PressedButton
 * is what MessageBoxWindow listens to in order to close. Each setter raises PropertyChanged only
 * when the value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using QuareVel.UserInterface.Model.Gui.Dialogs;
using QuareVel.UserInterface.Wpf.Common.Commands;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.MessageBoxes
{
    public class MessageBoxWindowViewModel : INotifyPropertyChanged, IViewModel
    {
        #region Member Variables

        private string? _windowTitle;
        private string? _messageText;
        private DialogImage _image;
        private ObservableCollection<IUiButton>? _uiButtons;
        private IUiButton? _pressedButton;

        private ICommand? _executeButtonCommand;

        #endregion Member Variables
        
        #region Properties

        public string? WindowTitle
        {
            get => _windowTitle;
            set
            {
                if (value == _windowTitle) return;
                _windowTitle = value;
                OnPropertyChanged();
            }
        }

        public string? MessageText
        {
            get => _messageText;
            set
            {
                if (value == _messageText) return;
                _messageText = value;
                OnPropertyChanged();
            }
        }

        public DialogImage Image
        {
            get => _image;
            set
            {
                if (value == _image) return;
                _image = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<IUiButton>? UiButtons
        {
            get => _uiButtons;
            set
            {
                // Compared by reference, so replacing the collection with another instance raises
                // a change even if the contents match. Changes inside the collection are reported
                // by the collection itself.
                if (object.Equals(value, _uiButtons)) return;
                _uiButtons = value;
                OnPropertyChanged();
            }
        }

        public IUiButton? PressedButton
        {
            get => _pressedButton;
            // Only ExecuteButton sets this.
            private set
            {
                if (object.Equals(value, _pressedButton)) return;
                _pressedButton = value;
                OnPropertyChanged();
            }
        }
        
        public ICommand? ExecuteButtonCommand
        {
            // Created lazily on first read and then reused, so every binding shares one command
            // instance.
            get => _executeButtonCommand ??= new WpfRelayCommand(ExecuteButton, IsExecuteButtonAvailable);
        }
        
        #endregion Properties
        
        #region IViewModel

        public void Initialize(object? parameter)
        {
        }

        public Task InitializeAsync(object parameter)
        {
            return Task.CompletedTask;
        }

        #endregion IViewModel
        
        #region Private Methods

        private bool IsExecuteButtonAvailable(object? obj)
        {
            // A button with a command is available only if that command's CanExecute(null) returns
            // true. A button without a command, or any other parameter including null, is always
            // available.
            return obj is IUiButton { Command: not null } button ? 
                button.Command?.CanExecute(null) == true :
                true;
        }
        
        private void ExecuteButton(object? obj)
        {
            var button = obj as IUiButton;
            if (button is not null)
            {
                // The button's command runs before PressedButton is set, so its effects happen
                // before the window is told to close.
                button.Command?.Execute(null);
            }

            // A parameter that is not an IUiButton sets PressedButton to null, which raises a
            // change only if a button was pressed before.
            PressedButton = button;
        }

        #endregion Private Methods

        #region Event Subscription

        public event PropertyChangedEventHandler? PropertyChanged;
        
        #endregion Event Subscription

        #region Protected Methods

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion Protected Methods
    }
}
