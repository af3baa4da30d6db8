  using DevExpress.Mvvm;

  using QuareVel.ANNA.Modules.SiteAndFacility.Resources;
  using QuareVel.ANNA.UserInterface.Models;
  using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
  using System;
  using System.ComponentModel;
  using System.Text;

  namespace QuareVel.ANNA.Modules.SiteAndFacility.Models.Site;

  /// <summary>
  /// Represents a model as an item of filtered data to list within the UI.
  /// </summary>
  public class SiteListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
  {
    /// <summary>
    /// Set while the indexer writes ValidationError, so those writes are not forwarded as property
    /// changes that would re-trigger validation.
    /// </summary>
    private bool _isValidating;

    /// <summary>
    /// Gets or sets the site's name.
    /// </summary>
    /// <value>
    /// The site's name.
    /// </value>
    public StateDataType<string> Name
    {
      get => GetProperty(() => Name);
      set
      {
        // Detach from the old wrapper before replacing it, or the discarded instance would keep
        // raising changes on this item.
        if (Name is not null)
        {
          Name.PropertyChanged -= OnPropertyChanged;
        }

        SetProperty(() => Name, value);

        if (Name is not null)
        {
          // Forwards edits made inside the wrapper as a change of this property.
          Name.PropertyChanged += OnPropertyChanged;
        }

        // IsChanged is derived from the wrappers' state, so it must be re-raised whenever a
        // wrapper is swapped.
        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    /// <summary>
    /// Gets or sets the site's description.
    /// </summary>
    /// <value>
    /// The site's description.
    /// </value>
    public StateDataType<string> Description
    {
      get => GetProperty(() => Description);
      set
      {
        if (Description is not null)
        {
          Description.PropertyChanged -= OnPropertyChanged;
        }

        SetProperty(() => Description, value);

        if (Description is not null)
        {
          Description.PropertyChanged += OnPropertyChanged;
        }

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    /// <summary>
    /// Gets or sets the site's code.
    /// </summary>
    /// <value>
    /// The code.
    /// </value>
    public StateDataType<string> Code
    {
      get => GetProperty(() => Code);
      set
      {
        if (Code is not null)
        {
          Code.PropertyChanged -= OnPropertyChanged;
        }

        SetProperty(() => Code, value);

        if (Code is not null)
        {
          Code.PropertyChanged += OnPropertyChanged;
        }

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    /// <summary>
    /// Gets or sets the site identifier.
    /// </summary>
    /// <value>
    /// The site identifier.
    /// </value>
    public StateDataType<Guid> Id
    {
      get => GetProperty(() => Id);
      set
      {
        if (Id is not null)
        {
          Id.PropertyChanged -= OnPropertyChanged;
        }

        SetProperty(() => Id, value);

        if (Id is not null)
        {
          Id.PropertyChanged += OnPropertyChanged;
        }

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    /// <summary>
    /// Gets or sets the modification date.
    /// </summary>
    /// <value>
    /// The modification date.
    /// </value>
    public StateDataType<DateTime> Modified
    {
      get => GetProperty(() => Modified);
      set
      {
        if (Modified is not null)
        {
          Modified.PropertyChanged -= OnPropertyChanged;
        }

        // Modified is tracked for notifications, but IsChanged, Commit and Revert do not include
        // it.
        SetProperty(() => Modified, value);

        if (Modified is not null)
        {
          Modified.PropertyChanged += OnPropertyChanged;
        }

        RaisePropertyChanged(nameof(IsChanged));
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is changed.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is changed; otherwise, <c>false</c>.
    /// </value>
    public bool IsChanged
      => Name?.IsChanged == true || Description?.IsChanged == true || Code?.IsChanged == true || Id?.IsChanged == true;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is new.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is new; otherwise, <c>false</c>.
    /// </value>
    public bool IsNew
    {
      get => GetProperty(() => IsNew);
      set => SetProperty(() => IsNew, value);
    }

    #region ctors

    public SiteListViewItemModel()
    {
    }

    /// <summary>
    /// Assigning through the setters also subscribes to each wrapper's change events.
    /// </summary>
    public SiteListViewItemModel(SiteManagement.Model.Site site)
    {
      if (site is null)
      {
        throw new ArgumentNullException(nameof(site));
      }

      Id = site.Id;
      Name = site.Name;
      Code = site.Code;
      Description = site.Description;
      Modified = site.Modified;
    }
    #endregion

    #region methods

    public void Commit()
    {
      Name?.Commit();
      Description?.Commit();
      Code?.Commit();
      Id?.Commit();

      // Commit clears IsNew. Revert leaves IsNew unchanged.
      IsNew = false;
    }

    /// <summary>
    /// Restores each wrapper to its last committed value. Edits since the last commit are lost.
    /// </summary>
    public void Revert()
    {
      Name?.Revert();
      Description?.Revert();
      Code?.Revert();
      Id?.Revert();
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (_isValidating)
      {
        return;
      }

      // Reference comparison identifies which wrapper raised the event. IsChanged is raised
      // afterwards in every case.
      if (sender == Name)
      {
        RaisePropertyChanged(nameof(Name));
      }
      else if (sender == Description)
      {
        RaisePropertyChanged(nameof(Description));
      }
      else if (sender == Code)
      {
        RaisePropertyChanged(nameof(Code));
      }
      else if (sender == Id)
      {
        RaisePropertyChanged(nameof(Id));
      }

      RaisePropertyChanged(nameof(IsChanged));
    }
    #endregion

    #region IDataErrorInfo

    /// <inheritdoc />
    public string Error
    {
      get
      {
        // Joins each non-empty validation message on its own line. The result is an empty string
        // when there are none.
        var builder = new StringBuilder();

        if (Name?.ValidationError?.Length > 0)
        {
          builder.AppendLine(Name?.ValidationError);
        }

        if (Description?.ValidationError?.Length > 0)
        {
          builder.AppendLine(Description?.ValidationError);
        }

        if (Code?.ValidationError?.Length > 0)
        {
          builder.AppendLine(Code?.ValidationError);
        }

        if (Id?.ValidationError?.Length > 0)
        {
          builder.AppendLine(Id?.ValidationError);
        }

        return builder.ToString();
      }
    }

    /// <inheritdoc />
    public string this[string columnName]
    {
      get
      {
        // Only Name and Code are checked. A null or empty value fails with the field label
        // followed by the shared invalid-field text.
        _isValidating = true;

        if (columnName == nameof(Name) && Name is not null)
        {
          Name.ValidationError = null;

          if (string.IsNullOrEmpty(Name.Value))
          {
            Name.ValidationError = $"{StringResources.Site_Name_LayoutItem_Label} {UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
          }
        }
        else if (columnName == nameof(Code) && Code is not null)
        {
          Code.ValidationError = null;

          if (string.IsNullOrEmpty(Code.Value))
          {
            Code.ValidationError = $"{StringResources.Site_Code_LayoutItem_Label} {UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
          }
        }

        _isValidating = false;

        // Messages are reported through each wrapper's ValidationError and through Error, not
        // through this return value.
        return null;
      }
    }
    #endregion
  }
