/*
 * Implements the list-row and data-error contracts for a configuration item that holds no tracked
 * fields. It never reports a change or an error, Commit only clears IsNew, and Revert does
 * nothing.
 */
using System.ComponentModel;
using System.Text;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;

namespace QuareVel.ANNA.Modules.DeviceManagement.Models.Config;

public class DeviceConfigViewItemModel
    : BindableBase, IListViewItemModel, IDataErrorInfo
{
    #region Fields

    private bool _isValidating;

    #endregion // Fields

    #region Properties

    #region IsChanged

    /// <summary>
    /// Always false, since the item tracks no values; Revert therefore has nothing to undo.
    /// </summary>
    public bool IsChanged => false;

    #endregion // IsChanged

    #region IsNew

    public bool IsNew
    {
        get => GetProperty(() => this.IsNew);
        set => SetProperty(() => this.IsNew, value);
    }

    #endregion // IsNew

    #endregion // Properties

    #region Methods

    #region Commit

    public void Commit()
    {
        // Clears IsNew so that a saved item is treated as existing.
        this.IsNew = false;
    }

    #endregion // Commit

    #region Revert

    public void Revert()
    {
      
    }

    #endregion // Revert

    #region OnPropertyChanged

    private void OnPropertyChanged(
        object? sender,
        PropertyChangedEventArgs e)
    {
        if (this._isValidating)            return;

        RaisePropertyChanged(nameof(this.IsChanged));
    }

    #endregion // OnPropertyChanged

    #region IDataErrorInfo

    #region IDataErrorInfo Properties

    #region Error

    public string? Error
    {
        get
        {
            var messages = new StringBuilder();
        
            // Returns an empty string rather than null, meaning no errors.
            return messages.ToString();
        }
    }

    #endregion // Error

    #region Indexer

    public string? this[string columnName]
    {
        get
        {
            this._isValidating = true;
      
            this._isValidating = false;
      
            // Null for every column, so no field is ever flagged.
            return null;
        }
    }

    #endregion // Indexer

    #endregion // IDataErrorInfo Properties

    #endregion // IDataErrorInfo

    #endregion // Methods
}
