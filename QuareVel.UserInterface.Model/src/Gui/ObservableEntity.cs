namespace QuareVel.UserInterface.Model.Gui
{
    using System.Runtime.CompilerServices;
    using System.ComponentModel;

    /// <summary>
    /// The observable entity.
    /// </summary>
    public abstract class ObservableEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a property has changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed. Optional, can be used in derived classes.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied once by the null-conditional operator, so removing the last
            // subscriber during the call does not cause a null invocation.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
