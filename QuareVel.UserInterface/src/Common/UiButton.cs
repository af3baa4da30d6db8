/*
 * Holds one dialog button's text, image, command and default/cancel flags as a bindable IUiButton
 * model. Each setter returns early when the new value equals the stored one, so the inherited
 * OnPropertyChanged runs only on a real change.
 */
namespace QuareVel.UserInterface.Common
{
  public class UiButton : Infrastructure.Mvvm.Model.ObservableEntity, Contracts.Gui.Services.Dialogs.IUiButton
  {
    private string _text;
    private object _image;
    private System.Windows.Input.ICommand _command;
    private bool _isDefault;
    private bool _isCancel;

    public string Text
    {
      get { return _text; }
      set
      {
        if (value == _text) return;
        _text = value;
        OnPropertyChanged();
      }
    }

    public object Image
    {
      get { return _image; }
      set
      {
        // The static object.Equals accepts null on either side, so clearing the value or setting
        // it from null needs no separate check.
        if (Equals(value, _image)) return;
        _image = value;
        OnPropertyChanged();
      }
    }

    public System.Windows.Input.ICommand Command
    {
      get { return _command; }
      set
      {
        if (Equals(value, _command)) return;
        _command = value;
        OnPropertyChanged();
      }
    }

    public bool IsDefault
    {
      get { return _isDefault; }
      set
      {
        if (value == _isDefault) return;
        _isDefault = value;
        OnPropertyChanged();
      }
    }

    public bool IsCancel
    {
      get { return _isCancel; }
      set
      {
        if (value == _isCancel) return;
        _isCancel = value;
        OnPropertyChanged();
      }
    }
  }
}
