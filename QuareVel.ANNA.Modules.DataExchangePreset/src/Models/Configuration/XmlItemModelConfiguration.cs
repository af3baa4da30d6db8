/*
 * Wraps one XmlConfigurationSetting as a list-view entry whose import and export fields can each
 * be edited, committed, reverted and validated on their own. Each property holds a StateDataType
 * wrapper, and its setter moves this object's change subscription from the old wrapper to the new
 * one, so edits inside a wrapper come back through OnPropertyChanged as change notices for that
 * property and for IsChanged. The IDataErrorInfo indexer validates fields by the column name it is
 * given and by whether import or export is active, writing results into each wrapper's
 * ValidationError; Error then gathers those messages. The _isValidating flag stops
 * OnPropertyChanged from forwarding notices while the indexer runs.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.DataExchangePreset.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Infrastructure;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using System;
using System.ComponentModel;
using System.Text;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Models.Configuration
{
	/// <summary>
	/// Helper Model to manage the XML config entry to the ListView.
	/// </summary>
	public class XmlItemModelConfiguration : BindableBase, IListViewItemModel, IDataErrorInfo
	{
		/// <summary>
		/// Used only in the last password check of the indexer, after the password is non-blank,
		/// matches its verification, and one of the two has been edited.
		/// </summary>
		private readonly IValidatePasswordComplexityService _passwordComplexityValidationService;
		/// <summary>
		/// Read with a null-conditional call, so a null provider gives a null message for a failed
		/// complexity check.
		/// </summary>
		private readonly IProvideMessageIdInformationService _messageInformationProvider;
		/// <summary>
		/// True only while the indexer runs; if setting ValidationError on a wrapper raises
		/// PropertyChanged, OnPropertyChanged ignores it instead of raising notices from inside
		/// validation.
		/// </summary>
		private bool _isValidating;

		/// <summary>
		/// Marks import support.
		/// </summary>
		public StateDataType<bool> IsImportActive
		{
			get => GetProperty(() => IsImportActive);
			set
			{
				// Unsubscribes from the wrapper being replaced so it no longer forwards its
				// changes; the same unhook, set, rehook and IsChanged pattern repeats in every
				// wrapper property below.
				if (IsImportActive != null)
					IsImportActive.PropertyChanged -= OnPropertyChanged;

				SetProperty(() => IsImportActive, value);

				// Subscribes to the new wrapper only after SetProperty has stored it, so the
				// getter here returns the new instance.
				if (IsImportActive != null)
					IsImportActive.PropertyChanged += OnPropertyChanged;
				// IsChanged depends on the wrapper's own state, so replacing the wrapper can
				// change it even when no value was edited.
				RaisePropertyChanged(nameof(IsChanged));
			}
		}

		/// <summary>
		/// The user profile to be assigned to imported data.
		/// </summary>
		public StateDataType<Guid?> Profile
		{
			get => GetProperty(() => Profile);
			set
			{
				if (Profile != null)
					Profile.PropertyChanged -= OnPropertyChanged;

				SetProperty(() => Profile, value);

				if (Profile != null)
					Profile.PropertyChanged += OnPropertyChanged;
				RaisePropertyChanged(nameof(IsChanged));
			}
		}

		/// <summary>
		/// The password to be assigned to the imported user profile.
		/// </summary>
		public StateDataType<string> Password
		{
			get => GetProperty(() => Password);
			set
			{
				if (Password != null)
					Password.PropertyChanged -= OnPropertyChanged;

				SetProperty(() => Password, value);

				if (Password != null)
					Password.PropertyChanged += OnPropertyChanged;
				RaisePropertyChanged(nameof(IsChanged));
			}
		}

		/// <summary>
		/// The verification to be assigned to the imported user profile.
		/// </summary>
		public StateDataType<string> Verification
		{
			get => GetProperty(() => Verification);
			set
			{
				if (Verification != null)
					Verification.PropertyChanged -= OnPropertyChanged;

				SetProperty(() => Verification, value);

				if (Verification != null)
					Verification.PropertyChanged += OnPropertyChanged;
				RaisePropertyChanged(nameof(IsChanged));
			}
		}


		/// <summary>
		/// Directory to import files from.
		/// </summary>
		public StateDataType<string> ImportFolder
		{
			get => GetProperty(() => ImportFolder);
			set
			{
				if (ImportFolder != null)
					ImportFolder.PropertyChanged -= OnPropertyChanged;

				SetProperty(() => ImportFolder, value);

				if (ImportFolder != null)
					ImportFolder.PropertyChanged += OnPropertyChanged;
				RaisePropertyChanged(nameof(IsChanged));
			}
		}

		/// <summary>
		/// Marks export support.
		/// </summary>
		public StateDataType<bool> IsExportActive
		{
			get => GetProperty(() => IsExportActive);
			set
			{
				if (IsExportActive != null)
					IsExportActive.PropertyChanged -= OnPropertyChanged;

				SetProperty(() => IsExportActive, value);

				if (IsExportActive != null)
					IsExportActive.PropertyChanged += OnPropertyChanged;
				RaisePropertyChanged(nameof(IsChanged));
			}
		}

		/// <summary>
		/// Determines the set of data to be exported.
		/// </summary>
		public StateDataType<int> ExportData
		{
			get => GetProperty(() => ExportData);
			set
			{
				if (ExportData != null)
					ExportData.PropertyChanged -= OnPropertyChanged;

				SetProperty(() => ExportData, value);

				if (ExportData != null)
					ExportData.PropertyChanged += OnPropertyChanged;
				RaisePropertyChanged(nameof(IsChanged));
			}
		}

		/// <summary>
		/// Directory to export XML files to.
		/// </summary>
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
				RaisePropertyChanged(nameof(IsChanged));
			}
		}

		/// <summary>
		/// Determines if the value has been changed.
		/// </summary>
		public virtual bool IsChanged => Profile?.IsChanged == true
										 || Password?.IsChanged == true
										 || Verification?.IsChanged == true
										 || IsImportActive?.IsChanged == true
										 || ImportFolder?.IsChanged == true
										 || IsExportActive?.IsChanged == true
										 || ExportData?.IsChanged == true
										 || ExportFolder?.IsChanged == true;

		/// <summary>
		/// Indicates if the entry is new and not yet committed.
		/// </summary>
		public bool IsNew
		{
			get => GetProperty(() => IsNew);
			set => SetProperty(() => IsNew, value);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public XmlItemModelConfiguration(XmlConfigurationSetting configData, IValidatePasswordComplexityService passwordComplexityValidationService, IProvideMessageIdInformationService messageInformationProvider)
		{
			// Only the settings object is checked for null; the two services are stored as given.
			if (configData == null) throw new ArgumentNullException(nameof(configData));

			_passwordComplexityValidationService = passwordComplexityValidationService;
			_messageInformationProvider = messageInformationProvider;

			IsImportActive = configData.IsImport;
			Profile = configData.DefaultUserProfileId;
			Password = configData.DefaultUserPassword;
			// Verification starts from the same stored password as Password, so an unedited entry
			// passes the match check in the indexer.
			Verification = configData.DefaultUserPassword;
			ImportFolder = configData.ImportDirectory;

			IsExportActive = configData.IsExport;
			ExportData = configData.ExportSelection;
			ExportFolder = configData.ExportDirectory;
		}

		/// <summary>
		/// Commit own data.
		/// </summary>
		public virtual void Commit()
		{
			// Every wrapper is committed with a null-conditional call, so a missing wrapper is
			// skipped rather than stopping the rest.
			Profile?.Commit();
			Password?.Commit();
			Verification?.Commit();
			IsImportActive?.Commit();
			ImportFolder?.Commit();
			IsExportActive?.Commit();
			ExportData?.Commit();
			ExportFolder?.Commit();

			// Clearing IsNew marks the entry as stored once all wrappers have been committed.
			IsNew = false;
		}

		/// <summary>
		/// Reverts own data.
		/// </summary>
		public void Revert()
		{
			Profile?.Revert();
			Password?.Revert();
			Verification?.Revert();
			IsImportActive?.Revert();
			ImportFolder?.Revert();
			IsExportActive?.Revert();
			ExportData?.Revert();
			ExportFolder?.Revert();
		}

		/// <summary>
		/// Handels the change of an nested property value.
		/// </summary>
		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Notices raised while the indexer sets ValidationError values are dropped here.
			if (_isValidating)
				return;

			// The sender is matched by reference against the current wrappers; a sender that
			// matches none still reaches the IsChanged notice below.
			if (sender == Profile)
				RaisePropertyChanged(nameof(Profile));
			else if (sender == Password)
				RaisePropertyChanged(nameof(Password));
			else if (sender == Verification)
				RaisePropertyChanged(nameof(Verification));
			else if (sender == IsImportActive)
				RaisePropertiesChanged(nameof(IsImportActive));
			else if (sender == ImportFolder)
				RaisePropertyChanged(nameof(ImportFolder));
			else if (sender == IsExportActive)
				RaisePropertiesChanged(nameof(IsExportActive));
			else if (sender == ExportData)
				RaisePropertyChanged(nameof(ExportData));
			else if (sender == ExportFolder)
				RaisePropertyChanged(nameof(ExportFolder));

			RaisePropertyChanged(nameof(IsChanged));
		}

		/// <inheritdoc />
		public string Error
		{
			get
			{
				var result = new StringBuilder();

				// Collects each non-empty wrapper error on its own line in a fixed order;
				// IsImportActive and IsExportActive carry no messages here, and with no errors the
				// result is an empty string.
				if (Profile?.ValidationError?.Length > 0)
					result.AppendLine(Profile?.ValidationError);
				if (Password?.ValidationError?.Length > 0)
					result.AppendLine(Password?.ValidationError);
				if (Verification?.ValidationError?.Length > 0)
					result.AppendLine(Verification?.ValidationError);
				if (ImportFolder?.ValidationError?.Length > 0)
					result.AppendLine(ImportFolder?.ValidationError);
				if (ExportData?.ValidationError?.Length > 0)
					result.AppendLine(ExportData?.ValidationError);
				if (ExportFolder?.ValidationError?.Length > 0)
					result.AppendLine(ExportFolder?.ValidationError);
				return result.ToString();
			}
		}

		/// <inheritdoc />
		public string this[string columnName]
		{
			get
			{
				// The indexer always returns null; its results are the ValidationError values it
				// writes on the wrappers, which Error and the wrappers themselves expose.
				_isValidating = true;

				// A change of the active flag re-validates every field of its group, while any
				// other column name re-validates only that field. For example, with export active,
				// columnName "ExportFolder" and an empty folder set the folder error, while
				// columnName "Profile" leaves export errors untouched.
				var isExportActiveChanged = columnName == nameof(IsExportActive);
				var isExportActive = IsExportActive?.Value == true;
				if (isExportActive)
				{
					if (isExportActiveChanged || columnName == nameof(ExportData))
					{
						if (ExportData != null)
						{
							// ExportData is only ever cleared; no rule here gives it an error.
							ExportData.ValidationError = null;
						}
					}
					if ((isExportActiveChanged || columnName == nameof(ExportFolder)) && ExportFolder != null)
					{
						ExportFolder.ValidationError = null;
						if (string.IsNullOrEmpty(ExportFolder.Value))
							ExportFolder.ValidationError = StringResources.Config_ExportFolder_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
					}
				}
				else
				{
					// With export inactive, all export errors are cleared whatever the column, so
					// stale messages vanish as soon as export is turned off.
					if (ExportData != null)
						ExportData.ValidationError = null;

					if (ExportFolder != null)
						ExportFolder.ValidationError = null;
				}

				var isImportActiveChanged = columnName == nameof(IsImportActive);
				var isImportActive = IsImportActive?.Value == true;
				if (isImportActive)
				{
					if (isImportActiveChanged || columnName == nameof(Profile))
					{
						if (Profile != null)
						{
							Profile.ValidationError = null;
							// A missing profile id and Guid.Empty both count as no profile
							// selected.
							if (!Profile.Value.HasValue || Profile.Value == Guid.Empty)
								Profile.ValidationError = StringResources.Config_DefaultUserProfile_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
						}
					}
					if (isImportActiveChanged || columnName == nameof(ImportFolder))
					{
						if (ImportFolder != null)
						{
							ImportFolder.ValidationError = null;
							if (string.IsNullOrEmpty(ImportFolder.Value))
								ImportFolder.ValidationError = StringResources.Config_ImportFolder_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
						}
					}
					// Both wrappers must exist, because the password rules set errors on both
					// fields together.
					if ((isImportActiveChanged || columnName == nameof(Password) || columnName == nameof(Verification)) && Password != null && Verification != null)
					{
						Password.ValidationError = null;
						Verification.ValidationError = null;

						// A blank or whitespace-only password puts the same required-field message
						// on both fields.
						if (string.IsNullOrWhiteSpace(Password.Value))
						{
							Password.ValidationError = StringResources.Config_DefaultPassword_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
							Verification.ValidationError = StringResources.Config_DefaultPassword_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
						}
						else if (string.CompareOrdinal(Password.Value, Verification.Value) != 0)
						{
							Password.ValidationError = UserInterface.Resources.StringResources.Settings_Validation_PasswordConfirmDonotmatch_Text;
							Verification.ValidationError = UserInterface.Resources.StringResources.Settings_Validation_PasswordConfirmDonotmatch_Text;
						}
						else if (Password.IsChanged || Verification.IsChanged)
						{
							// The service returns a success flag and a message id; on failure the
							// id is turned into text and put on both fields.
							var (result, messageId) = _passwordComplexityValidationService.IsPasswordComplexitySatisfied(Password.Value);
							if (!result)
							{
								var errorMessage = _messageInformationProvider?.GetMessageTextOrDefault(messageId, null);
								Password.ValidationError = errorMessage;
								Verification.ValidationError = errorMessage;
							}
						}
					}
				}
				else
				{
					// With import inactive, every import-related error is cleared regardless of
					// the column being validated.
					if (Profile != null)
						Profile.ValidationError = null;
					if (ImportFolder != null)
						ImportFolder.ValidationError = null;
					if (Password != null)
						Password.ValidationError = null;
					if (Verification != null)
						Verification.ValidationError = null;
				}

				// Reset so that later edits to the wrappers are forwarded again by
				// OnPropertyChanged.
				_isValidating = false;
				return null;
			}
		}
	}
}
