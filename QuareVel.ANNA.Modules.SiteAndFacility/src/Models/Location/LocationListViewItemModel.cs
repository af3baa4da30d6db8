/*
 * Holds one location type as an editable list row, with Name, Description, Code, Id and Modified
 * each wrapped in a StateDataType. Property setters re-hook the wrapper's change event.
 * OnPropertyChanged forwards wrapper changes under the model's property names, and IsChanged,
 * Commit and Revert combine the wrappers' states into a row state.
 */
using System;
using System.Text;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.LocationManagement.Model;
using DevExpress.Mvvm;
using System.ComponentModel;
using UiStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;
using StringResources = QuareVel.ANNA.Modules.SiteAndFacility.Resources.StringResources;

namespace QuareVel.ANNA.Modules.SiteAndFacility.Models.Location;

public class LocationListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
  /// <summary>
  /// True only inside the indexer, so ValidationError writes are not forwarded as model changes.
  /// </summary>
  private bool _isValidating;

  public StateDataType<string>? Name
  {
    get => GetProperty(() => Name);
    set
    {
      if (Name is not null)
        Name.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => Name, value);

      if (Name is not null)
        Name.PropertyChanged += OnPropertyChanged;

      RaisePropertyChanged(nameof(IsChanged));
    }
  }

  public StateDataType<string>? Description
  {
    get => GetProperty(() => Description);
    set
    {
      if (Description is not null)
        Description.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => Description, value);

      if (Description is not null)
        Description.PropertyChanged += OnPropertyChanged;

      RaisePropertyChanged(nameof(IsChanged));
    }
  }

  public StateDataType<string>? Code
  {
    get => GetProperty(() => Code);
    set
    {
      if (Code is not null)
        Code.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => Code, value);

      if (Code is not null)
        Code.PropertyChanged += OnPropertyChanged;

      RaisePropertyChanged(nameof(IsChanged));
    }
  }

  public StateDataType<Guid>? Id
  {
    get => GetProperty(() => Id);
    set
    {
      if (Id is not null)
        Id.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => Id, value);

      if (Id is not null)
        Id.PropertyChanged += OnPropertyChanged;

      RaisePropertyChanged(nameof(IsChanged));
    }
  }

  public StateDataType<DateTime>? Modified
  {
    get => GetProperty(() => Modified);
    set
    {
      if (Modified is not null)
        Modified.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => Modified, value);

      if (Modified is not null)
        Modified.PropertyChanged += OnPropertyChanged;

      RaisePropertyChanged(nameof(IsChanged));
    }
  }

  public bool IsChanged
  {
    get
    {
      // Description counts only when its current or original text is non-empty, so null versus an
      // empty string is not an edit; Modified is never consulted.
      if (Name?.IsChanged == true ||
          (Description?.IsChanged == true && (
            !string.IsNullOrEmpty(Description?.Value) || !string.IsNullOrEmpty(Description?.OriginalValue))) ||
          Code?.IsChanged == true ||
          Id?.IsChanged == true)
        return true;

      return false;
    }
  }

  public bool IsNew
  {
    get => GetProperty(() => IsNew);
    set => SetProperty(() => IsNew, value);
  }

  /// <summary>
  /// Leaves every wrapper null; the null-conditional checks throughout the class tolerate that
  /// until the wrappers are assigned.
  /// </summary>
  public LocationListViewItemModel()
  {
  }


  public LocationListViewItemModel(LocationType location)
  {
    if (location is null)
      throw new ArgumentNullException(nameof(location));

    Id = location.Id;
    Name = location.Name;
    Code = location.Code;
    Description = location.Description;
    Modified = location.Modified;
  }

  /// <summary>
  /// Accepts current values as originals for every wrapper except Modified and clears IsNew.
  /// </summary>
  public void Commit()
  {
    Name?.Commit();
    Description?.Commit();
    Code?.Commit();
    Id?.Commit();

    IsNew = false;
  }

  /// <summary>
  /// Rolls back every wrapper except Modified; IsNew is not touched.
  /// </summary>
  public void Revert()
  {
    Name?.Revert();
    Description?.Revert();
    Code?.Revert();
    Id?.Revert();
  }

  /// <summary>
  /// Finds the wrapper that raised the event by reference and re-raises its model property.
  /// IsChanged is raised for every forwarded change, including changes from Modified.
  /// </summary>
  private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    if (_isValidating)
      return;

    if (sender == Name)
      RaisePropertyChanged(nameof(Name));
    else if (sender == Description)
      RaisePropertyChanged(nameof(Description));
    else if (sender == Code)
      RaisePropertyChanged(nameof(Code));
    else if (sender == Id)
      RaisePropertyChanged(nameof(Id));

    RaisePropertyChanged(nameof(IsChanged));
  }


  /// <summary>
  /// Lists the non-empty validation messages one per line; empty when the indexer has set none.
  /// </summary>
  public string Error
  {
    get
    {
      var errorMsg = new StringBuilder();
      if (Name?.ValidationError?.Length > 0)
        errorMsg.AppendLine(Name?.ValidationError);

      if (Description?.ValidationError?.Length > 0)
        errorMsg.AppendLine(Description?.ValidationError);

      if (Code?.ValidationError?.Length > 0)
        errorMsg.AppendLine(Code?.ValidationError);


      if (Id?.ValidationError?.Length > 0)
        errorMsg.AppendLine(Id?.ValidationError);

      return errorMsg.ToString();
    }
  }

  /// <summary>
  /// Checks only Name and Code, clearing any previous message before testing for a null or empty
  /// value. The message, the location label followed by the shared invalid-field text, is kept on
  /// the wrapper, and the result is always null.
  /// </summary>
  public string? this[string columnName]
  {
    get
    {
      _isValidating = true;
      if (columnName == nameof(Name) && Name is not null)
      {
        Name.ValidationError = null;
        if (string.IsNullOrEmpty(Name.Value))
          Name.ValidationError = $"{StringResources.Location_Name_LayoutItem_Label} {UiStringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
      }
      else if (columnName == nameof(Code) && Code is not null)
      {
        Code.ValidationError = null;
        if (string.IsNullOrEmpty(Code.Value))
          Code.ValidationError = $"{StringResources.Location_Code_LayoutItem_Label} {UiStringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
      }

      _isValidating = false;
      return null;
    }
  }
}
