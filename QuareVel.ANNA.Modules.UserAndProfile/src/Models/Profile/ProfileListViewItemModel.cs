/*
 * Wraps one user profile as an editable grid row: each field sits in a StateDataType so edits can
 * be tracked, committed or reverted. The model forwards change events from those wrappers, and
 * from each permission's IsChecked, so bindings see field updates and a fresh IsChanged. The
 * constructor seeds the wrappers from the profile, and Commit and Revert act on them. The
 * IDataErrorInfo indexer validates Name and the hierarchy level by writing errors onto the
 * wrappers, which Error then collects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.Modules.UserAndProfile.Resources;

namespace QuareVel.ANNA.Modules.UserAndProfile.Models.Profile;

public class ProfileListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
	/// <summary>
	/// When false, the indexer skips the hierarchy-level check, so a missing level is accepted.
	/// </summary>
	private readonly bool _anyUserProfileHierarchyLevels;

	/// <summary>
	/// True only while the indexer runs, so change events raised while it writes ValidationError
	/// are not forwarded by OnPropertyChanged.
	/// </summary>
	private bool _isValidating;

	public bool IsItemEnabled
	{
		get
		{
			return GetProperty(() => IsItemEnabled);
		}
		set
		{
			SetProperty(() => IsItemEnabled, value);
		}
	}

	public StateDataType<string> Name
	{
		get
		{
			return GetProperty(() => Name);
		}
		set
		{
			// Detaches from the old wrapper before storing the new one and attaches afterwards, so
			// only the current wrapper's events reach OnPropertyChanged; Description,
			// UserProfileHierarchyLevelId, Id and Modified use the same pattern.
			StateDataType<string> name = Name;
			if (name != null)
			{
				name.PropertyChanged -= OnPropertyChanged;
			}
			SetProperty(() => Name, value);
			name = Name;
			if (name != null)
			{
				name.PropertyChanged += OnPropertyChanged;
			}
			// Raised on every set because the new wrapper may carry a different changed state.
			RaisePropertyChanged(() => IsChanged);
		}
	}

	public StateDataType<string> Description
	{
		get
		{
			return GetProperty(() => Description);
		}
		set
		{
			StateDataType<string> description = Description;
			if (description != null)
			{
				description.PropertyChanged -= OnPropertyChanged;
			}
			SetProperty(() => Description, value);
			description = Description;
			if (description != null)
			{
				description.PropertyChanged += OnPropertyChanged;
			}
			RaisePropertyChanged(() => IsChanged);
		}
	}

	public StateDataType<Guid?> UserProfileHierarchyLevelId
	{
		get
		{
			return GetProperty(() => UserProfileHierarchyLevelId);
		}
		set
		{
			StateDataType<Guid?> userProfileHierarchyLevelId = UserProfileHierarchyLevelId;
			if (userProfileHierarchyLevelId != null)
			{
				userProfileHierarchyLevelId.PropertyChanged -= OnPropertyChanged;
			}
			SetProperty(() => UserProfileHierarchyLevelId, value);
			userProfileHierarchyLevelId = UserProfileHierarchyLevelId;
			if (userProfileHierarchyLevelId != null)
			{
				userProfileHierarchyLevelId.PropertyChanged += OnPropertyChanged;
			}
			RaisePropertyChanged(() => IsChanged);
		}
	}

	public StateDataType<List<ProfileListViewPermission>> Permissions
	{
		get
		{
			return GetProperty(() => Permissions);
		}
		set
		{
			StateDataType<List<ProfileListViewPermission>> permissions = Permissions;
			if (permissions != null)
			{
				permissions.PropertyChanged -= OnPropertyChanged;
				// The old list's items are unhooked too, otherwise replaced permissions would keep
				// raising IsChanged on this row.
				List<ProfileListViewPermission> oldPermissionList = Permissions.Value;
				if (oldPermissionList != null)
				{
					foreach (ProfileListViewPermission item in oldPermissionList)
					{
						item.PropertyChanged -= OnPermissionPropertyChanged;
					}
				}
			}
			StateDataType<List<ProfileListViewPermission>> stateDataType = value;
			// A non-null list is paired with per-item copies made by the copy constructor, so the
			// two lists compared by IsAnyPermissionChanged hold separate objects and ticking one
			// leaves the other alone.
			if (value?.Value != null)
			{
				List<ProfileListViewPermission> permissionCopies = value.Value.Select((ProfileListViewPermission p) => new ProfileListViewPermission(p)).ToList();
				stateDataType = new StateDataType<List<ProfileListViewPermission>>(value.Value, permissionCopies);
			}
			SetProperty(() => Permissions, stateDataType);
			permissions = Permissions;
			if (permissions != null)
			{
				permissions.PropertyChanged += OnPropertyChanged;
				List<ProfileListViewPermission> newPermissionList = Permissions.Value;
				if (newPermissionList != null)
				{
					// Each permission in the stored Value is hooked so a toggled IsChecked raises
					// IsChanged through OnPermissionPropertyChanged.
					foreach (ProfileListViewPermission item in newPermissionList)
					{
						item.PropertyChanged += OnPermissionPropertyChanged;
					}
				}
			}
			RaisePropertyChanged(() => IsChanged);
		}
	}

	public StateDataType<Guid> Id
	{
		get
		{
			return GetProperty(() => Id);
		}
		set
		{
			StateDataType<Guid> id = Id;
			if (id != null)
			{
				id.PropertyChanged -= OnPropertyChanged;
			}
			SetProperty(() => Id, value);
			id = Id;
			if (id != null)
			{
				id.PropertyChanged += OnPropertyChanged;
			}
			RaisePropertyChanged(() => IsChanged);
		}
	}

	public StateDataType<DateTime> Modified
	{
		get
		{
			return GetProperty(() => Modified);
		}
		set
		{
			StateDataType<DateTime> modified = Modified;
			if (modified != null)
			{
				modified.PropertyChanged -= OnPropertyChanged;
			}
			SetProperty(() => Modified, value);
			modified = Modified;
			if (modified != null)
			{
				modified.PropertyChanged += OnPropertyChanged;
			}
			RaisePropertyChanged(() => IsChanged);
		}
	}

	/// <summary>
	/// Pairs current and original permissions by their Guid Value and is true if any pair differs
	/// in IsChecked; for example a permission checked now but unchecked originally yields one true
	/// pair. Permissions present in only one list form no pair and do not count.
	/// </summary>
	private bool IsAnyPermissionChanged => Permissions.Value.Join(Permissions.OriginalValue, (ProfileListViewPermission pValue) => pValue.Value, (ProfileListViewPermission pOriginalValue) => pOriginalValue.Value, (ProfileListViewPermission pValue, ProfileListViewPermission pOriginalValue) => pValue.IsChecked.Value != pOriginalValue.IsChecked.Value).Any((bool pValueDifThanpOriginalValue) => pValueDifThanpOriginalValue);

	public bool IsChanged
	{
		get
		{
			// A changed scalar wrapper short-circuits to true and a null wrapper counts as
			// unchanged; the permissions are compared only when all four are unchanged. Modified
			// is not consulted.
			if (!(Name?.IsChanged ?? false) && !(Description?.IsChanged ?? false) && !(UserProfileHierarchyLevelId?.IsChanged ?? false) && !(Id?.IsChanged ?? false))
			{
				return IsAnyPermissionChanged;
			}
			return true;
		}
	}

	public bool IsNew
	{
		get
		{
			return GetProperty(() => IsNew);
		}
		set
		{
			SetProperty(() => IsNew, value);
		}
	}

	public ProfileListViewItemModel(QuareVel.ProfileManagement.Model.UserProfile profile, bool isItemEnabled, bool anyUserProfileHierarchyLevels)
	{
		IsItemEnabled = isItemEnabled;
		Id = new StateDataType<Guid>(profile.Id);
		Name = new StateDataType<string>(profile.Name);
		Description = new StateDataType<string>(profile.Description);
		UserProfileHierarchyLevelId = new StateDataType<Guid?>(profile.UserProfileHierarchyLevelId);
		Permissions = new StateDataType<List<ProfileListViewPermission>>(null);
		Modified = new StateDataType<DateTime>(profile.Modified);
		_anyUserProfileHierarchyLevels = anyUserProfileHierarchyLevels;
	}

	public void Commit()
	{
		Name?.Commit();
		Description?.Commit();
		UserProfileHierarchyLevelId?.Commit();
		// Reassigning the current list runs the setter again through an implicit conversion to a
		// wrapper, rebuilding the copies and rehooking events; each IsChecked in the resulting
		// Value is then committed.
		Permissions = Permissions?.Value;
		if (Permissions?.Value != null)
		{
			foreach (ProfileListViewPermission item in Permissions.Value)
			{
				item.IsChecked.Commit();
			}
		}
		Id?.Commit();
		Modified?.Commit();
		IsNew = false;
	}

	public void Revert()
	{
		Name?.Revert();
		Description?.Revert();
		UserProfileHierarchyLevelId?.Revert();
		// Permissions is rebuilt from the original list through the setter rather than by
		// reverting each IsChecked.
		Permissions = Permissions?.OriginalValue;
		Id?.Revert();
		Modified?.Revert();
	}

	private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (_isValidating)
		{
			return;
		}
		// Forwards a wrapper change as a change to the matching property; Modified has no branch,
		// so its changes only raise IsChanged.
		if (sender == Name)
		{
			RaisePropertyChanged(() => Name);
		}
		else if (sender == Description)
		{
			RaisePropertyChanged(() => Description);
		}
		else if (sender == UserProfileHierarchyLevelId)
		{
			RaisePropertyChanged(() => UserProfileHierarchyLevelId);
		}
		else if (sender == Permissions)
		{
			RaisePropertyChanged(() => Permissions);
		}
		else if (sender == Id)
		{
			RaisePropertyChanged(() => Id);
		}
		RaisePropertyChanged(() => IsChanged);
	}

	private void OnPermissionPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// Only IsChecked changes affect IsChanged; other permission properties are ignored here.
		if (e.PropertyName == "IsChecked")
		{
			RaisePropertyChanged(() => IsChanged);
		}
	}

	public string Error
	{
		get
		{
			// Joins the non-empty validation errors of five wrappers, one per line; with none the
			// result is an empty string.
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			if (Name?.ValidationError?.Length > 0)
			{
				stringBuilder.AppendLine(Name?.ValidationError);
			}
			if (Description?.ValidationError?.Length > 0)
			{
				stringBuilder.AppendLine(Description?.ValidationError);
			}
			if (UserProfileHierarchyLevelId?.ValidationError?.Length > 0)
			{
				stringBuilder.AppendLine(UserProfileHierarchyLevelId?.ValidationError);
			}
			if (Permissions?.ValidationError?.Length > 0)
			{
				stringBuilder.AppendLine(Permissions?.ValidationError);
			}
			if (Id?.ValidationError?.Length > 0)
			{
				stringBuilder.AppendLine(Id?.ValidationError);
			}
			return stringBuilder.ToString();
		}
	}

	public string this[string columnName]
	{
		get
		{
			// Errors are stored on the wrappers and collected by Error, so this indexer returns
			// null for every column.
			_isValidating = true;
			if (columnName == "Name" && Name != null)
			{
				// Cleared first so a corrected value drops the previous error; an empty or null
				// name gets the label plus the invalid-field message.
				Name.ValidationError = null;
				if (string.IsNullOrEmpty(Name.Value))
				{
					Name.ValidationError = StringResources.Profile_Name_LayoutItem_Label + " " + QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
				}
			}
			// Runs only when hierarchy levels exist; a level without a value then gets the label
			// plus the invalid-field message.
			if (columnName == "UserProfileHierarchyLevelId" && _anyUserProfileHierarchyLevels)
			{
				UserProfileHierarchyLevelId.ValidationError = null;
				if (!UserProfileHierarchyLevelId.Value.HasValue)
				{
					UserProfileHierarchyLevelId.ValidationError = StringResources.Profile_HierarchyLevel_LayoutItem_Label + " " + QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
				}
			}
			_isValidating = false;
			return null;
		}
	}
}
