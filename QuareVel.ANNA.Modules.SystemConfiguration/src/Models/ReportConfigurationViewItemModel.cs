/*
 * Holds the editable report settings of one configuration entry, each wrapped in a StateDataType
 * that tracks its own pending change, and exposes them for binding through DevExpress
 * BindableBase. Every property setter moves the shared OnPropertyChanged handler from the old
 * wrapper to the new one. As a result, a change inside a wrapper is re-raised as a change of
 * IsChanged and, for the report settings, of the matching property. Commit and Revert fan out to
 * the wrappers so edits are accepted or discarded together. Validation runs through
 * IDataErrorInfo: the indexer writes a message into the matching wrapper's ValidationError and
 * mutes the re-raising while it does so.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;

using DevExpress.Mvvm;

using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.ANNA.Modules.SystemConfiguration.Models
{
    public class ReportConfigurationViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        #region  Fields 
        /// <summary>
        /// Set only while the indexer runs. While it is true, OnPropertyChanged ignores wrapper
        /// notifications, so anything raised by the ValidationError writes made during validation
        /// is not echoed to the view as a property or IsChanged change.
        /// </summary>
        private bool _isValidating;

        #endregion

        /// <summary>
        /// True when any of the eight report setting wrappers reports a pending change; a null
        /// wrapper counts as unchanged. Modified and IsNew take no part, so editing only Modified
        /// leaves this false. The value is computed on each read, which is why every setter and
        /// OnPropertyChanged raise a notification for it explicitly.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return  (Logo?.IsChanged ?? false)
                     || (PaperFormat?.IsChanged ?? false)
                     || (ReportOutputType?.IsChanged ?? false)
                     || (ReportAddress?.IsChanged ?? false)
                     || (PrintPreviewCommentPresence?.IsChanged ?? false)
                     || (IncludedPatientTestPhotoComment?.IsChanged ?? false)
                     || (DisplayBarcode?.IsChanged ?? false)
                     || (DisplayQrcode?.IsChanged ?? false);
            }
        }

        public StateDataType<Image> Logo
        {
            get => GetProperty( () => Logo);
            // Order matters: the handler is detached while the getter still returns the old
            // wrapper, and attached after SetProperty so it lands on the new one. Detaching first
            // stops a replaced wrapper from driving this item's notifications. The constructor
            // never creates Logo, so it can be null, which both checks allow.
            set
            {
                if (Logo != null)
                {
                    Logo.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => Logo, value);

                if (Logo != null)
                {
                    Logo.PropertyChanged += OnPropertyChanged;
                }
                // Raised after every assignment, because a new wrapper can carry a different
                // change state even though IsChanged itself stores nothing.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string,ReportPaperFormat>> PaperFormat
        {
            get => GetProperty( () => PaperFormat);
            // Same detach, store, attach sequence as Logo; each setting setter below repeats it
            // for its own wrapper.
            set
            {
                if (PaperFormat != null)
                {
                    PaperFormat.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => PaperFormat, value);

                if (PaperFormat != null)
                {
                    PaperFormat.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string,FileReportOutputType>> ReportOutputType
        {
            get => GetProperty( () => ReportOutputType);
            set
            {
                if (ReportOutputType != null)
                {
                    ReportOutputType.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => ReportOutputType, value);

                if (ReportOutputType != null)
                {
                    ReportOutputType.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> ReportAddress
        {
            get => GetProperty( () => ReportAddress);
            set
            {
                if (ReportAddress != null)
                {
                    ReportAddress.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => ReportAddress, value);

                if (ReportAddress != null)
                {
                    ReportAddress.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string,ReportPrintPreviewCommentPresence>> PrintPreviewCommentPresence
        {
            get => GetProperty( () => PrintPreviewCommentPresence);
            set
            {
                if (PrintPreviewCommentPresence != null)
                {
                    PrintPreviewCommentPresence.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => PrintPreviewCommentPresence, value);

                if (PrintPreviewCommentPresence != null)
                {
                    PrintPreviewCommentPresence.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string,int>> IncludedPatientTestPhotoComment
        {
            get => GetProperty( () => IncludedPatientTestPhotoComment);
            set
            {
                if (IncludedPatientTestPhotoComment != null)
                {
                    IncludedPatientTestPhotoComment.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => IncludedPatientTestPhotoComment, value);

                if (IncludedPatientTestPhotoComment != null)
                {
                    IncludedPatientTestPhotoComment.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string,bool>> DisplayBarcode
        {
            get => GetProperty( () => DisplayBarcode);
            set
            {
                if (DisplayBarcode != null)
                {
                    DisplayBarcode.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => DisplayBarcode, value);

                if (DisplayBarcode != null)
                {
                    DisplayBarcode.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string,bool>> DisplayQrcode
        {
            get => GetProperty( () => DisplayQrcode);
            set
            {
                if (DisplayQrcode != null)
                {
                    DisplayQrcode.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => DisplayQrcode, value);

                if (DisplayQrcode != null)
                {
                    DisplayQrcode.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Creates a wrapper with a null initial value for seven settings. Each assignment goes
        /// through its setter and so attaches OnPropertyChanged. Logo and Modified are left null,
        /// which is why Commit and Revert reach those two with the null-conditional operator while
        /// calling the others directly.
        /// </summary>
        public ReportConfigurationViewItemModel()
        {
            PaperFormat = new StateDataType<BindableNameValueObject<string,ReportPaperFormat>> (null);
            ReportOutputType = new StateDataType<BindableNameValueObject<string,FileReportOutputType>> (null);
            ReportAddress = new StateDataType<string> (null);
            PrintPreviewCommentPresence = new StateDataType<BindableNameValueObject<string,ReportPrintPreviewCommentPresence>> (null);
            IncludedPatientTestPhotoComment = new StateDataType<BindableNameValueObject<string,int>> (null);
            DisplayBarcode = new StateDataType<BindableNameValueObject<string,bool>> (null);
            DisplayQrcode = new StateDataType<BindableNameValueObject<string,bool>> (null);
        }
        /// <summary>
        /// Wired like the settings, but OnPropertyChanged has no branch for Modified. A change
        /// inside this wrapper therefore only raises IsChanged, and the value of IsChanged ignores
        /// Modified.
        /// </summary>
        public StateDataType<DateTime> Modified
        {
            get => GetProperty( () => Modified);
            set
            {
                if (Modified != null)
                {
                    Modified.PropertyChanged -= OnPropertyChanged;
                }
                SetProperty( () => Modified, value);

                if (Modified != null)
                {
                    Modified.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        /// <summary>
        /// Plain flag without a StateDataType wrapper, so it is not part of IsChanged; Commit sets
        /// it to false once all wrappers have accepted their values.
        /// </summary>
        public bool IsNew
        { 
            get => GetProperty(() => IsNew);
            set => SetProperty(() => IsNew, value);
        }
        /// <summary>
        /// Accepts the pending value of every setting as the new baseline. Logo may be null and
        /// is then skipped.
        /// </summary>
        public void Commit()
        {
            Logo?.Commit();
            PaperFormat.Commit();
            ReportOutputType.Commit();
            ReportAddress.Commit();
            PrintPreviewCommentPresence.Commit();
            IncludedPatientTestPhotoComment.Commit();
            DisplayBarcode.Commit();
            DisplayQrcode.Commit();
            // Modified may be null here, since nothing in this class assigns it.
            Modified?.Commit();
            IsNew = false;
        }
        /// <summary>
        /// Restores every setting to its last committed value. Like Commit, this skips a null
        /// Logo. IsNew is left as it is.
        /// </summary>
        public void Revert()
        {
            Logo?.Revert();
            PaperFormat.Revert();
            ReportOutputType.Revert();
            ReportAddress.Revert();
            PrintPreviewCommentPresence.Revert();
            IncludedPatientTestPhotoComment.Revert();
            DisplayBarcode.Revert();
            DisplayQrcode.Revert();
            Modified?.Revert();
        }

        /// <summary>
        /// Shared handler for every wrapper. The sender is compared by reference against each
        /// property's current wrapper, so only a wrapper held right now maps to its property name.
        /// That name is raised so bindings re-read it, and IsChanged follows in every case. For
        /// example, an edit inside DisplayBarcode raises DisplayBarcode and then IsChanged.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Returning here also skips IsChanged, so a validation pass never reports the item as
            // changed.
            if (_isValidating)
            {
                return;
            }
            if (sender == Logo)
            {
                RaisePropertyChanged(nameof(Logo));
            }
            if (sender == PaperFormat)
            {
                RaisePropertyChanged(nameof(PaperFormat));
            }
            if (sender == ReportOutputType)
            {
                RaisePropertyChanged(nameof(ReportOutputType));
            }
            if (sender == ReportAddress)
            {
                RaisePropertyChanged(nameof(ReportAddress));
            }
            if (sender == PrintPreviewCommentPresence)
            {
                RaisePropertyChanged(nameof(PrintPreviewCommentPresence));
            }
            if (sender == IncludedPatientTestPhotoComment)
            {
                RaisePropertyChanged(nameof(IncludedPatientTestPhotoComment));
            }
            if (sender == DisplayBarcode)
            {
                RaisePropertyChanged(nameof(DisplayBarcode));
            }
            if (sender == DisplayQrcode)
            {
                RaisePropertyChanged(nameof(DisplayQrcode));
            }
            RaisePropertyChanged(nameof(IsChanged));
        }

        /// <summary>
        /// Always an empty string. No item-level error is reported; per-field messages live in each
        /// wrapper's ValidationError instead.
        /// </summary>
        public string Error
        {
            get
            {
                var sb = new StringBuilder();
                return sb.ToString();
            }
        }
        /// <summary>
        /// Always returns null, so IDataErrorInfo's return value never shows an error to the
        /// binding engine. The result is carried instead by the ValidationError of the wrapper
        /// named by columnName. Logo, ReportAddress and Modified have no check, and an unmatched
        /// name changes nothing.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                _isValidating = true;
                
                if(columnName == nameof(PaperFormat) && PaperFormat != null)
                {
                    // The old message is cleared first, so a field corrected since the last check
                    // loses its error.
                    PaperFormat.ValidationError = default;
                    // The pattern test is true when Value is null, or when its inner Value is null
                    // or not a ReportPaperFormat. For example, with no paper format selected,
                    // PaperFormat.Value is null, Value?.Value is null, and the message becomes
                    // "PaperFormat" followed by a space and the resource text.
                    if (PaperFormat.Value?.Value is not ReportPaperFormat)
                    {
                        // columnName is used as the label, so the message names the property, not
                        // a display caption.
                        PaperFormat.ValidationError = $"{columnName} {StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                    }
                }
                
                if(columnName == nameof(ReportOutputType) && ReportOutputType != null)
                {
                    ReportOutputType.ValidationError = default;
                    if (ReportOutputType.Value?.Value is not FileReportOutputType)
                    {
                        ReportOutputType.ValidationError = $"{columnName} {StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                    }
                }
                
                if(columnName == nameof(PrintPreviewCommentPresence) && PrintPreviewCommentPresence != null)
                {
                    PrintPreviewCommentPresence.ValidationError = default;
                    if (PrintPreviewCommentPresence.Value?.Value is not ReportPrintPreviewCommentPresence)
                    {
                        PrintPreviewCommentPresence.ValidationError = $"{columnName} {StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                    }
                }
                
                if(columnName == nameof(IncludedPatientTestPhotoComment) && IncludedPatientTestPhotoComment != null)
                {
                    IncludedPatientTestPhotoComment.ValidationError = default;
                    // Same clear-then-check pattern with int as the expected type; the two checks
                    // after this one use bool.
                    if (IncludedPatientTestPhotoComment.Value?.Value is not int)
                    {
                        IncludedPatientTestPhotoComment.ValidationError = $"{columnName} {StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                    }
                }
                
                if(columnName == nameof(DisplayBarcode) && DisplayBarcode != null)
                {
                    DisplayBarcode.ValidationError = default;
                    if (DisplayBarcode.Value?.Value is not bool)
                    {
                        DisplayBarcode.ValidationError = $"{columnName} {StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                    }
                }
                
                if(columnName == nameof(DisplayQrcode) && DisplayQrcode != null)
                {
                    DisplayQrcode.ValidationError = default;
                    if (DisplayQrcode.Value?.Value is not bool)
                    {
                        DisplayQrcode.ValidationError = $"{columnName} {StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                    }
                }
                
                // Cleared before returning so that later wrapper notifications reach
                // OnPropertyChanged again.
                _isValidating = false;
                return default;
            }
        }
    }
}
