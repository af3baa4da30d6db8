/*
 * A checkable name/value entry whose checked flag is a StateDataType<bool>. The entry listens to
 * that state object and passes its changes on as IsChecked and IsChanged notifications, so
 * bindings on the entry see edits made inside the state.
 */
namespace QuareVel.ANNA.UserInterface.Models
{
    public class BindableCheckListObject<T> : BindableNameValueObject<string, T>
    {
        public BindableCheckListObject(BindableCheckListObject<T> item)
            : base(item.Name, item.Value)
        {
            // The cast reads the source's checked value as a plain bool, so the copy is set from
            // that value rather than from the source's state object reference.
            IsChecked = (bool)item.IsChecked;
        }

        public BindableCheckListObject(string name, T id)
            : base(name, id)
        {
            IsChecked = false;
        }

        public BindableCheckListObject(string name, T id, bool isChecked)
            : this(name, id)
        {
            IsChecked = isChecked;
        }

        public StateDataType<bool> IsChecked
        {
            get => GetProperty(() => IsChecked);
            set
            {
                // Detaching from the old state object first stops a replaced one from still
                // raising events into this entry.
                if (IsChecked != null)
                {
                    IsChecked.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => IsChecked, value);

                if (IsChecked != null)
                {
                    IsChecked.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged("IsChanged");
            }
        }

        public bool IsChanged => IsChecked?.IsChanged ?? false;

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender == IsChecked)
            {
                RaisePropertyChanged("IsChecked");
            }
            RaisePropertyChanged("IsChanged");
        }
    }
}
