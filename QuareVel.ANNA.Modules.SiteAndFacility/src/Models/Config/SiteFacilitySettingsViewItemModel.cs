namespace QuareVel.ANNA.Modules.SiteAndFacility.Models.Config
{
    using System.ComponentModel;
    using System.Text;

    using DevExpress.Mvvm;

    using QuareVel.ANNA.UserInterface.Models;
    using QuareVel.ANNA.UserInterface.ViewModels.Contracts;

    /// <summary>
    /// View model for the <see cref="SiteFacilitySettings"/> model.
    /// </summary>
    public class SiteFacilitySettingsViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        /// <summary>
        /// Is value being validated.
        /// </summary>
        private bool _isValidating;

        /// <summary>
        /// Initializes a new instance of the <see cref="SiteFacilitySettingsViewItemModel"/> class.
        /// </summary>
        public SiteFacilitySettingsViewItemModel()
        {
            // The setter is used here so the change handler is attached from the start.
            IsTransferData = (StateDataType<bool>)true;
        }

        #region IListViewItemModel

        /// <summary>
        /// Gets or sets if the Site facility settings should be transfered (shown) within the GUI; State Value.
        /// </summary>
        public StateDataType<bool> IsTransferData
        {
            get => GetProperty(() => IsTransferData);

            set
            {
                // The handler is detached from the outgoing state object before it is replaced, so
                // a discarded object can no longer raise IsChanged on this item and is not kept
                // alive by it.
                if (IsTransferData is not null)
                {
                    IsTransferData.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => IsTransferData, value);

                if (IsTransferData is not null)
                {
                    IsTransferData.PropertyChanged += OnPropertyChanged;
                }

                // IsChanged depends on the new object's own flag, so it is raised even when the
                // swap itself raised nothing else.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Determine if the model has any changes.
        /// </summary>
        public bool IsChanged => IsTransferData?.IsChanged == true;

        /// <inheritdoc/>
        public bool IsNew
        {
            get => GetProperty(() => IsNew);

            set => SetProperty(() => IsNew, value);
        }

        /// <inheritdoc/>
        public void Commit()
        {
            // Accepting the change also ends the new-item state; IsNew is left unchanged by
            // Revert.
            IsTransferData.Commit();
            IsNew = false;
        }

        /// <inheritdoc/>
        public void Revert()
        {
            IsTransferData.Revert();
        }

        /// <summary>
        /// Any property change on the state object, not only its IsChanged, re-raises IsChanged so
        /// bindings re-read it.
        /// </summary>
        private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(IsChanged));
        }

        #endregion IListViewItemModel

        #region IDataErrorInfo

        /// <inheritdoc/>
        public string Error
        {
            get
            {
                StringBuilder result = new();

                return result.ToString();
            }
        }

        /// <inheritdoc/>
        public string this[string columnName]
        {
            get
            {
                _isValidating = true;

                _isValidating = false;
                return null;
            }
        }

        #endregion IDataErrorInfo
    }
}
