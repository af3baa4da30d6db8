/*
 * Wraps an Oz7 export configuration so a list view can edit it. Each setting sits in a
 * StateDataType wrapper that tracks its own pending change, validation message, commit and revert.
 * The property setters hook each wrapper's PropertyChanged into OnPropertyChanged, which re-raises
 * the property and IsChanged so bindings see nested edits. IDataErrorInfo callers use the indexer,
 * which writes messages onto the wrappers, and Error then gathers those messages into one string.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.DataExchangePreset.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.DataExchange.Oz7.Contracts.Model;
using System.ComponentModel;
using System.Text;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Models.Configuration
{
    public class Oz7ItemModelConfiguration : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        /// <summary>
        /// Set only while the indexer runs, so change events raised by writing ValidationError are
        /// not forwarded as edits.
        /// </summary>
        private bool _isValidating;
        public StateDataType<int> ExportData
        {
            get => GetProperty(() => ExportData);
            set
            {
                // Detach from the old wrapper before replacing it and attach to the new one
                // afterwards, so only the current instance forwards changes; a replaced wrapper
                // left subscribed would keep raising ExportData and IsChanged.
                if (ExportData != null)
                    ExportData.PropertyChanged -= OnPropertyChanged;
                SetProperty(() => ExportData, value);

                if (ExportData != null)
                    ExportData.PropertyChanged += OnPropertyChanged;

                // Raised after every assignment because IsChanged is computed from the wrappers
                // rather than stored.
                RaisePropertyChanged("IsChanged");
            }
        }
        public StateDataType<string> ExportFolder
        {
            get => GetProperty(() => ExportFolder);
            set
            {
                if (ExportFolder != null)
                    ExportFolder.PropertyChanged -= OnPropertyChanged;
                SetProperty(() => ExportFolder, value);

                if (ExportFolder != null)
                    ExportFolder.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged("IsChanged");
            }
        }

        public Oz7ItemModelConfiguration()
        {
            // Plain values reach the wrapper-typed properties through implicit conversions, and
            // each assignment runs the setter, so the new wrapper is subscribed.
            ExportData = 1;
            ExportFolder = @"C:\";
        }

        public Oz7ItemModelConfiguration(Oz7ExportConfigurationSetting configData)
        {
            // A null configData is not dereferenced, because the null-conditional access passes
            // null on to the setters; this is why the members below guard every wrapper with ?.
            ExportData = configData?.ExportSelection;
            ExportFolder = configData?.ExportDirectory;
        }

        public virtual bool IsChanged
        {
            get
            {
                // True when either wrapper has an uncommitted change; a missing wrapper counts as
                // unchanged.
                return
                    (ExportData?.IsChanged ?? false) ||
                    (ExportFolder?.IsChanged ?? false);
            }
        }

        public bool IsNew
        {
            get => GetProperty(() => IsNew);
            set => SetProperty(() => IsNew, value);
        }

        public virtual void Commit()
        {
            ExportData?.Commit();
            ExportFolder?.Commit();
            // Commit accepts the current values as the new baseline and clears IsNew; Revert below
            // restores the wrappers but leaves IsNew as it is.
            IsNew = false;
        }

        public void Revert()
        {
            ExportData?.Revert();
            ExportFolder?.Revert();
        }

        #region IDataErrorInfo implementation
        public string Error
        {
            get
            {
                var sb = new StringBuilder();

                // Each non-empty message is appended with a line break; with no messages the
                // result is an empty string.
                if (ExportData?.ValidationError?.Length > 0)
                    sb.AppendLine(ExportData?.ValidationError);
                if (ExportFolder?.ValidationError?.Length > 0)
                    sb.AppendLine(ExportFolder?.ValidationError);

                return sb.ToString();
            }
        }

        public string this[string columnName]
        {
            get
            {
                _isValidating = true;

                if (columnName == nameof(ExportData) && ExportData != null)
                {
                    // ExportData has no rule, so its message is only cleared.
                    ExportData.ValidationError = null;
                }
                else if (columnName == nameof(ExportFolder) && ExportFolder != null)
                {
                    ExportFolder.ValidationError = null;

                    // For example, an empty folder produces the folder label, a space, then the
                    // shared invalid-field text, and Error then reports that line.
                    if (string.IsNullOrEmpty(ExportFolder.Value))
                        ExportFolder.ValidationError = $"{StringResources.Config_ExportFolder_LayoutItem_Label} {UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                }

                _isValidating = false;

                // Always returns null; the message lives on the wrapper and is surfaced through
                // Error.
                return null;
            }
        }
        #endregion

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignore changes caused by validation writing ValidationError.
            if (_isValidating)
                return;

            if (sender == ExportData)
                RaisePropertyChanged(nameof(ExportData));
            else if (sender == ExportFolder)
                RaisePropertyChanged(nameof(ExportFolder));

            // Raised for every forwarded change, because any wrapper edit can alter the computed
            // IsChanged.
            RaisePropertyChanged("IsChanged");
        }
    }
}
