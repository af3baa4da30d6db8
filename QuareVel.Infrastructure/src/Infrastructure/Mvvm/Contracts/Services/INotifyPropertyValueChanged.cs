/*
 * Exposes a PropertyValueChanged event typed by PropertyValueChangedEventHandler.
 */
namespace QuareVel.Infrastructure.Mvvm.Contracts.Services {
    using Model;

    public interface INotifyPropertyValueChanged {
        event PropertyValueChangedEventHandler PropertyValueChanged;
    }
}
