/*
 * Delegate for property value changes, taking the sender s and the event args e.
 */
namespace QuareVel.Infrastructure.Mvvm.Model {

    public delegate void PropertyValueChangedEventHandler(object s, PropertyValueChangedEventArgs e);
}
