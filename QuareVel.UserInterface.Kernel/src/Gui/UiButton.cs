/*
 * Holds the bindable state of a dialog button: its text, image, command and default and cancel
 * flags. Each setter compares the incoming value with the stored field and returns early when they
 * are equal. Otherwise it stores the value and raises PropertyChanged for that property, so
 * bindings refresh only on real changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;

namespace QuareVel.UserInterface.Gui
{
    public class UiButton : INotifyPropertyChanged, IUiButton
    {
        private string _text;
        private object _image;
        private ICommand _command;
        private bool _isDefault;
        private bool _isCancel;

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc />
        public string Text
        {
            get => this._text;
            set
            {
                // String equality compares by value, so assigning an equal string held in a
                // different instance, or null over null, raises no notification.
                if (value == this._text)
                {
                    return;
                }

                this._text = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public object Image
        {
            get => this._image;
            set
            {
                // The static Equals accepts null on either side and uses the value's own Equals
                // override.
                if (Equals(value, this._image))
                {
                    return;
                }

                this._image = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public ICommand Command
        {
            get => this._command;
            set
            {
                // Unless the command type overrides Equals, this compares references, so only a
                // different command instance counts as a change.
                if (Equals(value, this._command))
                {
                    return;
                }

                this._command = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool IsDefault
        {
            get { return this._isDefault; }
            set
            {
                if (value == this._isDefault)
                {
                    return;
                }

                this._isDefault = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool IsCancel
        {
            get { return this._isCancel; }
            set
            {
                if (value == this._isCancel)
                {
                    return;
                }

                this._isCancel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, for example "Text" from the Text
        /// setter. The null-conditional invoke skips the event when nothing is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
