  /*
   * Pairs a display name with a typed value; both setters go through BindableBase, so a change
   * notifies bound UI.
   */
  using DevExpress.Mvvm;

  namespace QuareVel.ANNA.Modules.SiteAndFacility.Models;

  public class NameValueObject<TValue> : BindableBase
  {
    public string Name
    {
        get => GetProperty(() => Name);
        set => SetProperty(() => Name, value);
    }

    public TValue Value
    {
        get => GetProperty(() => Value);
        set => SetProperty(() => Value, value);
    }
  }
