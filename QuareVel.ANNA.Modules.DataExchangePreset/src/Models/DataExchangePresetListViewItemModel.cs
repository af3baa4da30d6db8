/*
 * Serves as one list row for a data-exchange preset, with name, description and timestamps held in
 * StateDataType wrappers and a nested configuration row. Each wrapper setter moves this model's
 * change handler from the old value to the new one, so edits inside a wrapper are re-raised here
 * and IsChanged is refreshed. Commit and Revert pass through to Name, Description and
 * Configuration. Validation writes ValidationError on the Name wrapper, and Error gathers those
 * messages; the validating flag stops forwarding during that write.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.DataExchangePreset.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.DataExchangeManagement.Model;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Text;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Models
{
  public class DataExchangePresetListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
  {
    #region Properties

    public Guid Id { get; set; }

    public StateDataType<string> Name
    {
      get => GetProperty(() => Name);
      // The old value is unhooked before replacement so a discarded wrapper can no longer raise
      // notifications into this model; the new one is hooked after SetProperty so only the current
      // value is observed.
      set
      {
        if (Name != null)
          Name.PropertyChanged -= OnPropertyChanged;

        SetProperty(() => Name, value);

        if (Name != null)
          Name.PropertyChanged += OnPropertyChanged;

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    public StateDataType<string> Description
    {
      get => GetProperty(() => Description);
      set
      {
        if (Description != null)
          Description.PropertyChanged -= OnPropertyChanged;

        SetProperty(() => Description, value);

        if (Description != null)
          Description.PropertyChanged += OnPropertyChanged;

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    public Guid DataExchangeSystemTypeId { get; set; }

    public IListViewItemModel Configuration
    {
      get => GetProperty(() => Configuration);
      set
      {
        SetProperty(() => Configuration, value);

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    public StateDataType<DateTime> Created
    {
      get => GetProperty(() => Created);
      set
      {
        if (Created != null)
          Created.PropertyChanged -= OnPropertyChanged;

        SetProperty(() => Created, value);

        if (Created != null)
          Created.PropertyChanged += OnPropertyChanged;

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    public StateDataType<DateTime> Modified
    {
      get => GetProperty(() => Modified);
      set
      {
        if (Modified != null)
          Modified.PropertyChanged -= OnPropertyChanged;

        SetProperty(() => Modified, value);

        if (Modified != null)
          Modified.PropertyChanged += OnPropertyChanged;

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    /// <summary>
    /// Derived from FavoriteTimeStamp, whose setter raises this name because no setter of its own
    /// exists.
    /// </summary>
    public Boolean IsFavorite => FavoriteTimeStamp.HasValue;

    public Nullable<DateTime> FavoriteTimeStamp
    {
      get => GetProperty(() => FavoriteTimeStamp);
      set
      {
        SetProperty(() => FavoriteTimeStamp, value);

        RaisePropertyChanged(nameof(IsFavorite));
      }
    }

    /// <summary>
    /// Only Name, Description and Configuration count; edits to Created or Modified raise a
    /// notification but leave this false.
    /// </summary>
    public virtual bool IsChanged
      => Name?.IsChanged == true || Description?.IsChanged == true || Configuration?.IsChanged == true;

    public Boolean IsNew
    {
      get => GetProperty(() => IsNew);
      set => SetProperty(() => IsNew, value);
    }

    #endregion Properties

    // Constructors

    /// <summary>
    ///                 Initialisierung der DataExchangePresetListViewItemModel-Klasse
    /// </summary>
    /// <param name="preset"                    >Preset</param>
    /// <param name="presetConfiguration"       >Preset-Konfiguration</param>
    public DataExchangePresetListViewItemModel(DataExchangeConfigurationPreset preset, IListViewItemModel presetConfiguration)
    {
      Id = preset.Id;
      Name = preset.Name;
      Description = preset.Description;
      Created = preset.Created;
      Modified = preset.Modified;
      FavoriteTimeStamp = preset.FavoriteTimeStamp;
      DataExchangeSystemTypeId = preset.DataExchangeSystemTypeId;

      // Configuration is assigned last; each assignment above already raised IsChanged once.
      Configuration = presetConfiguration;
    }

    // Methods

    public virtual void Commit()
    {
      Name?.Commit();
      Description?.Commit();
      Configuration?.Commit();

      // Commit also marks the row as persisted, whereas Revert leaves IsNew as it is.
      IsNew = false;
    }

    public void Revert()
    {
      Name?.Revert();
      Description?.Revert();
      Configuration?.Revert();
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Set only while the indexer writes Name.ValidationError, so notifications raised by that
      // write are not re-raised as edits.
      if (validating)
        return;

      // Senders are matched by reference; Created or Modified changes fall through and raise only
      // IsChanged.
      if (sender == Name)
        RaisePropertyChanged(nameof(Name));
      else if (sender == Description)
        RaisePropertyChanged(nameof(Description));

      RaisePropertyChanged(nameof(IsChanged));
    }

    #region Validation Members

    private Boolean validating = false;

    public string Error
    {
      get
      {
        var error = new StringBuilder();

        // Each message ends with its own line break, so Error is one line per failing part or
        // empty when all pass.
        if (Name?.ValidationError?.Length > 0)
          error.AppendLine(Name?.ValidationError);

        if (Description?.ValidationError?.Length > 0)
          error.AppendLine(Description?.ValidationError);

        // If Configuration is null the whole chain is null and the comparison is false. Otherwise
        // its text loses its last NewLine.Length characters, e.g. "Bad path\r\n" with a
        // two-character NewLine becomes "Bad path".
        if (((IDataErrorInfo)Configuration)?.Error.Length > 0)
          error.AppendLine(((IDataErrorInfo)Configuration)?.Error[0..^Environment.NewLine.Length]);
        return error.ToString();
      }
    }

    public string this[string columnName]
    {
      get
      {
        // Only the Name column is checked; the result always comes back as null, and the message
        // reaches the view through Name.ValidationError and Error instead.
        validating = true;

        if (columnName == nameof(Name))
        {
          if (Name != null)
          {
            Name.ValidationError = null;
            if (String.IsNullOrEmpty(Name.Value))
              Name.ValidationError = $"{StringResources.Config_GridControlColumn_Name_GridColumn_Header} {UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
          }
        }

        validating = false;

        return null;
      }
    }

    #endregion Validation Members
  }
}
