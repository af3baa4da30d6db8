/*
 * Holds one facility as an editable list row, with each field in a StateDataType wrapper that
 * tracks its change state, original value and validation message. Each wrapper setter moves the
 * change handler from the old wrapper to the new one. OnPropertyChanged then re-raises wrapper
 * changes under the model's property name, plus IsChanged. IsChanged, Commit and Revert fold the
 * wrappers into one row state, and SiteName is kept in step with SiteId through the lookup
 * delegate given to the constructor.
 */
using System;
using System.Text;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using DevExpress.Mvvm;
using System.ComponentModel;
using System.Collections.Generic;
using UiStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;
using StringResources = QuareVel.ANNA.Modules.SiteAndFacility.Resources.StringResources;

namespace QuareVel.ANNA.Modules.SiteAndFacility.Models.Facility;

public class FacilityListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
  /// <summary>
  /// Set only while the indexer writes ValidationError values, so OnPropertyChanged ignores change
  /// events those writes raise instead of forwarding them as edits.
  /// </summary>
  private bool _isValidating;
  private readonly Func<Guid?, string>? _getSiteNameFunc;

  public StateDataType<string>? Name
  {
    get => GetProperty(() => Name);
    // Unhooking the old wrapper before storing the new one stops a replaced wrapper from still
    // notifying this row; every wrapper property below repeats this pattern.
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
  public StateDataType<Guid>? FacilityId
  {
    get => GetProperty(() => FacilityId);
    set
    {
      if (FacilityId is not null)
        FacilityId.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => FacilityId, value);

      if (FacilityId is not null)
        FacilityId.PropertyChanged += OnPropertyChanged;

      RaisePropertyChanged(nameof(IsChanged));
    }
  }
  public StateDataType<Guid?>? SiteId
  {
    get => GetProperty(() => SiteId);
    set
    {
      if (SiteId is not null)
        SiteId.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => SiteId, value);

      if (SiteId is not null)
        SiteId.PropertyChanged += OnPropertyChanged;

      RaisePropertyChanged(nameof(IsChanged));
      // Runs after SiteId is stored, so the lookup sees the new id; the returned name is stored as
      // the SiteName wrapper.
      SiteName = _getSiteNameFunc?.Invoke(SiteId);
    }
  }
  public StateDataType<string>? SiteName
  {
    get => GetProperty(() => SiteName);
    // Raises no IsChanged, since SiteName is derived from SiteId and is left out of IsChanged.
    private set
    {
      if (SiteName is not null)
        SiteName.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => SiteName, value);

      if (SiteName is not null)
        SiteName.PropertyChanged += OnPropertyChanged;
    }
  }
  public StateDataType<IEnumerable<Guid>>? LocationTypeIds
  {
    get => GetProperty(() => LocationTypeIds);
    set
    {
      if (LocationTypeIds is not null)
        LocationTypeIds.PropertyChanged -= OnPropertyChanged;

      SetProperty(() => LocationTypeIds, value);

      if (LocationTypeIds is not null)
        LocationTypeIds.PropertyChanged += OnPropertyChanged;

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
      // Description counts only when its current or original text is non-empty, so a change from
      // null to an empty string does not mark the row as changed. SiteName and Modified are not
      // consulted.
      if (Name?.IsChanged == true ||
          (Description?.IsChanged == true && (
            !string.IsNullOrEmpty(Description?.Value) || !string.IsNullOrEmpty(Description?.OriginalValue))) ||
          Code?.IsChanged == true ||
          FacilityId?.IsChanged == true ||
          SiteId?.IsChanged == true ||
          LocationTypeIds?.IsChanged == true ||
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

  public FacilityListViewItemModel(Func<Guid?, string> getSiteNameFunc)
  {
    if (getSiteNameFunc is null)
      throw new ArgumentNullException(nameof(getSiteNameFunc));

    _getSiteNameFunc = getSiteNameFunc;
  }

  /// <summary>
  /// Chains to the lookup constructor first because the SiteId assignment below already calls the
  /// lookup. FacilityId and LocationTypeIds are not taken from the facility and stay null.
  /// </summary>
  public FacilityListViewItemModel(QuareVel.FacilityManagement.Model.Facility facility, Func<Guid?, string> getSiteNameFunc) : this(getSiteNameFunc)
  {
    if (facility is null)
      throw new ArgumentNullException(nameof(facility));

    Id = facility.Id;
    Name = facility.Name;
    Code = facility.Code;
    Description = facility.Description;
    SiteId = facility.SiteId;
    Modified = facility.Modified;
  }

  /// <summary>
  /// Makes the current values of all wrappers except Modified their new originals and marks the row
  /// as no longer new.
  /// </summary>
  public void Commit()
  {
    Name?.Commit();
    Description?.Commit();
    Code?.Commit();
    FacilityId?.Commit();
    SiteId?.Commit();
    LocationTypeIds?.Commit();
    Id?.Commit();
    SiteName?.Commit();

    IsNew = false;
  }

  /// <summary>
  /// Restores each wrapper except Modified to its original value; IsNew is left unchanged.
  /// </summary>
  public void Revert()
  {
    Name?.Revert();
    Description?.Revert();
    Code?.Revert();
    FacilityId?.Revert();
    SiteId?.Revert();
    LocationTypeIds?.Revert();
    Id?.Revert();
    SiteName?.Revert();
  }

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
    else if (sender == FacilityId)
      RaisePropertyChanged(nameof(FacilityId));
    else if (sender == SiteId)
    {
      RaisePropertyChanged(nameof(SiteId));
      // A change inside the current SiteId wrapper refreshes the name on the existing SiteName
      // wrapper instead of replacing it.
      SiteName.Value = _getSiteNameFunc?.Invoke(SiteId);
    }
    else if (sender == SiteName)
      RaisePropertyChanged(nameof(SiteName));
    else if (sender == LocationTypeIds)
      RaisePropertyChanged(nameof(LocationTypeIds));
    else if (sender == Id)
      RaisePropertyChanged(nameof(Id));

    // Raised for every forwarded change, including ones from Modified, which matches no branch
    // above.
    RaisePropertyChanged(nameof(IsChanged));
  }


  /// <summary>
  /// Joins the non-empty wrapper messages, each ended by a line break, or returns an empty string.
  /// The messages are written by the indexer.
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

      if (FacilityId?.ValidationError?.Length > 0)
        errorMsg.AppendLine(FacilityId?.ValidationError);

      if (SiteId?.ValidationError?.Length > 0)
        errorMsg.AppendLine(SiteId?.ValidationError);

      if (LocationTypeIds?.ValidationError?.Length > 0)
        errorMsg.AppendLine(LocationTypeIds?.ValidationError);

      if (Id?.ValidationError?.Length > 0)
        errorMsg.AppendLine(Id?.ValidationError);

      return errorMsg.ToString();
    }
  }

  /// <summary>
  /// Validates only Name, Code and SiteId and stores the message on the wrapper; the result is
  /// always null, so errors surface through Error and the wrappers. Each check clears the old
  /// message first, so a corrected field loses it. For example, an empty Name gets the facility
  /// name label followed by the shared invalid-field text.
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
          Name.ValidationError = $"{StringResources.Facility_Name_LayoutItem_Label} {UiStringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
      }
      else if (columnName == nameof(Code) && Code is not null)
      {
        Code.ValidationError = null;
        if (string.IsNullOrEmpty(Code.Value))
          Code.ValidationError = $"{StringResources.Facility_Code_LayoutItem_Label} {UiStringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
      }
      else if (columnName == nameof(SiteId) && SiteId is not null)
      {
        SiteId.ValidationError = null;
        if (SiteId.Value is null)
          SiteId.ValidationError = $"{StringResources.Facility_Site_LayoutItem_Label} {UiStringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
      }
      

      _isValidating = false;
      return null;
    }
  }
}
