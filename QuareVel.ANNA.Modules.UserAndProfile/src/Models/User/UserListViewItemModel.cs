// ReSharper disable all

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

using DevExpress.Mvvm;

using QuareVel.Infrastructure;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using ModuleResources = QuareVel.ANNA.Modules.UserAndProfile.Resources.StringResources;

#pragma warning disable
namespace QuareVel.ANNA.Modules.UserAndProfile.Models.User
{
/// <summary>
/// Holds one user row for an editable list. Each editable field is a StateDataType wrapper whose
/// changes this item listens to, re-raises under the field's own name and folds into IsChanged. One
/// constructor fills it with empty values for a new user; the other fills it from a stored User
/// plus the display objects for profile, site, language and status. Site and DefaultFacility are
/// linked: when the site changes, FacilityList is swapped to that site's entries from the
/// site-to-facilities dictionary, and the facility last picked for that site is restored from a
/// per-item cache. Commit and Revert are passed on to the wrappers, and IDataErrorInfo validation
/// writes its messages onto the wrappers' ValidationError, which Error joins into one text.
/// </summary>
public class UserListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
	#region models

	/// <summary>
	/// Checks password strength in the indexer; its result carries a message id that
	/// _messageIdService turns into the error text.
	/// </summary>
	private readonly IValidatePasswordComplexityService _passwordComplexityValidationService;
	/// <summary>
	/// Turns a message id from the complexity check into text; it is called through ?., so without
	/// this service the error stays null.
	/// </summary>
	private readonly IProvideMessageIdInformationService _messageIdService;
	/// <summary>
	/// Remembers, per site id, the facility id last selected for that site, so going back to a site
	/// restores its choice; a null value records that no facility was chosen. It is written by the
	/// second constructor and by DefaultFacility changes, and read on Site changes.
	/// </summary>
	private readonly ConcurrentDictionary<Guid, Guid?> _siteFacilitySelection = new ConcurrentDictionary<Guid, Guid?>();
	/// <summary>
	/// Maps a site id to the facilities offered on that site; within this class FacilityList is set
	/// to one of these lists or to a new empty list. The lookups read it through ?., so it may be
	/// null.
	/// </summary>
	private readonly IReadOnlyDictionary<Guid, IEnumerable<BindableNameValueObject<string, Guid?>>> _siteFacilityDictionary;

	#endregion

	#region fields
	/// <summary>
	/// True only while OnPropertyChanged swaps FacilityList for a new site; a DefaultFacility
	/// change raised in that window is not written to _siteFacilitySelection, so the swap cannot
	/// overwrite a remembered choice.
	/// </summary>
	private bool _refreshingFacilityList = false;

	/// <summary>
	/// True while the indexer runs; OnPropertyChanged returns at once meanwhile, so any
	/// notification raised while validation writes ValidationError on the wrappers is not re-raised
	/// as a change of this item.
	/// </summary>
	private bool _isValidating = false;

	#endregion
	#region Properties

	public bool IsItemEnabled
	{
		get
		{
			return this.GetProperty(() => IsItemEnabled);
		}

		set
		{
			SetProperty(() => IsItemEnabled, value);
		}
	}

	public StateDataType<Guid> Id
	{
		get
		{
			return this.GetProperty(() => Id);
		}

		set
		{
			// The old wrapper is unsubscribed before it is replaced and the new one subscribed
			// after, so only the current wrapper feeds OnPropertyChanged; every wrapped property
			// below repeats this pattern and raises IsChanged, because the new wrapper may differ
			// in its changed state.
			if (Id != null)
			{
				Id.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => Id, value);

			if (Id != null)
			{
				Id.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<string> LoginId
	{
		get
		{
			return this.GetProperty(() => LoginId);
		}

		set
		{
			if (LoginId != null)
			{
				LoginId.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => LoginId, value);

			if (LoginId != null)
			{
				LoginId.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<string> LoginName
	{
		get
		{
			return this.GetProperty(() => LoginName);
		}

		set
		{
			if (LoginName != null)
			{
				LoginName.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => LoginName, value);

			if (LoginName != null)
			{
				LoginName.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<string> LastName
	{
		get
		{
			return this.GetProperty(() => LastName);
		}

		set
		{
			if (LastName != null)
			{
				LastName.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => LastName, value);

			if (LastName != null)
			{
				LastName.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<string> FirstName
	{
		get
		{
			return this.GetProperty(() => FirstName);
		}

		set
		{
			if (FirstName != null)
			{
				FirstName.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => FirstName, value);

			if (FirstName != null)
			{
				FirstName.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<DateTime?> LockDateTime
	{
		get
		{
			return this.GetProperty(() => LockDateTime);
		}

		set
		{
			if (LockDateTime != null)
			{
				LockDateTime.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => LockDateTime, value);

			if (LockDateTime != null)
			{
				LockDateTime.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
			// IsLocked is computed from LockDateTime, so replacing the wrapper notifies it as
			// well.
			RaisePropertyChanged("IsLocked");
		}
	}

	public bool IsLocked
	{
		get
		{
			// Locked when the wrapped time has a value; a null wrapper counts as unlocked.
			return LockDateTime?.Value.HasValue == true;
		}
	}

	public StateDataType<BindableNameValueObject<string, Guid>> Profile
	{
		get
		{
			return this.GetProperty(() => Profile);
		}

		set
		{
			if (Profile != null)
			{
				Profile.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => Profile, value);

			if (Profile != null)
			{
				Profile.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<BindableNameValueObject<string, Guid?>> Site
	{
		get
		{
			return this.GetProperty(() => Site);
		}

		set
		{
			if (Site != null)
			{
				Site.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => Site, value);

			if (Site != null)
			{
				Site.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<BindableNameValueObject<string, Guid?>> DefaultFacility
	{
		get
		{
			return this.GetProperty(() => DefaultFacility);
		}

		set
		{
			if (DefaultFacility != null)
			{
				DefaultFacility.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => DefaultFacility, value);

			if (DefaultFacility != null)
			{
				DefaultFacility.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<BindableNameValueObject<string, string>> Language
	{
		get
		{
			return this.GetProperty(() => Language);
		}

		set
		{
			if (Language != null)
			{
				Language.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => Language, value);

			if (Language != null)
			{
				Language.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<BindableNameValueObject<string, bool>> ActiveStatus
	{
		get
		{
			return this.GetProperty(() => ActiveStatus);
		}

		set
		{
			if (ActiveStatus != null)
			{
				ActiveStatus.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => ActiveStatus, value);

			if (ActiveStatus != null)
			{
				ActiveStatus.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
			RaisePropertyChanged("IsActive");
		}
	}

	public bool IsActive
	{
		get
		{
			// Reads OriginalValue, not Value, so it follows the status the wrapper holds as
			// original rather than the one being edited; false when the wrapper, its original or
			// the entry's value is null.
			return ActiveStatus?.OriginalValue?.Value ?? false;
		}
	}

	public StateDataType<string> Password
	{
		get
		{
			return this.GetProperty(() => Password);
		}

		set
		{
			if (Password != null)
			{
				Password.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => Password, value);

			if (Password != null)
			{
				Password.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<string> ConfirmPassword
	{
		get
		{
			return this.GetProperty(() => ConfirmPassword);
		}

		set
		{
			if (ConfirmPassword != null)
			{
				ConfirmPassword.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => ConfirmPassword, value);

			if (ConfirmPassword != null)
			{
				ConfirmPassword.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	public StateDataType<DateTime> Modified
	{
		get
		{
			return this.GetProperty(() => Modified);
		}

		set
		{
			if (Modified != null)
			{
				Modified.PropertyChanged -= this.OnPropertyChanged;
			}

			bool isChanged = SetProperty(() => Modified, value);

			if (Modified != null)
			{
				Modified.PropertyChanged += this.OnPropertyChanged;
			}

			RaisePropertyChanged("IsChanged");
		}
	}

	/// <summary>
	/// Plain auto-property without change notification; the indexer reads it to demand a password.
	/// </summary>
	public bool? IsPasswordChangeRequired
	{
		get;
		set;
	}

	public IEnumerable<BindableNameValueObject<string, Guid?>> FacilityList
	{
		get
		{
			return this.GetProperty(() => FacilityList);
		}
		set
		{
			this.SetProperty(() => FacilityList, value);
			// SetProperty already notifies on a real change; this extra raise also notifies when
			// the same list instance is set again.
			this.RaisePropertyChanged(nameof(FacilityList));
		}
	}

	public bool IsChanged
	{
		get
		{
			// True if any of these wrapped fields reports a change; Id and Modified are not part
			// of this test, so changes to them alone do not count as an edit.
			return (LoginId?.IsChanged == true)
				   || (LoginName?.IsChanged == true)
				   || (LastName?.IsChanged == true)
				   || (FirstName?.IsChanged == true)
				   || (LockDateTime?.IsChanged == true)
				   || (Profile?.IsChanged == true)
				   || (Site?.IsChanged == true)
				   || (DefaultFacility?.IsChanged == true)
				   || (Language?.IsChanged == true)
				   || (ActiveStatus?.IsChanged == true)
				   || (Password?.IsChanged == true)
				   || (ConfirmPassword?.IsChanged == true);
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

	#endregion

	#region Constructor

	/// <summary>
	/// Builds an empty item for a user not yet stored: Id is Guid.Empty, text fields are empty,
	/// LoginId is null, and the given profile and site become the starting selection. IsNew keeps
	/// its default of false here.
	/// </summary>
	public UserListViewItemModel(IValidatePasswordComplexityService passwordComplexityValidationService,
								IProvideMessageIdInformationService messageIdService,
								BindableNameValueObject<string, Guid> userProfile,
								BindableNameValueObject<string, Guid?> userSite,
								IReadOnlyDictionary<Guid, IEnumerable<BindableNameValueObject<string, Guid?>>> siteFacilityDictionary,
								bool isItemEnabled,
								bool? isPasswordChangeRequired
								)
	{
		if (passwordComplexityValidationService == null)
		{
			throw new ArgumentNullException(nameof(passwordComplexityValidationService));
		}

		if (messageIdService == null)
		{
			throw new ArgumentNullException(nameof(messageIdService));
		}

		this._passwordComplexityValidationService = passwordComplexityValidationService;
		this._messageIdService = messageIdService;

		this.IsItemEnabled = isItemEnabled;
		this.Id = new StateDataType<Guid>(Guid.Empty);
		// A plain string is assigned, so the StateDataType<string> is built by implicit
		// conversion, and IsRequired is then set on that new wrapper.
		this.LoginName = string.Empty;
		this.LoginName.IsRequired = true; // The login name is required.
		this.LoginId = new StateDataType<string>((string)null);
		this.LastName = new StateDataType<string>(string.Empty);
		this.FirstName = new StateDataType<string>(string.Empty);
		this.LockDateTime = new StateDataType<DateTime?>(null);
		// A null profile still yields a wrapper holding null, so the IsRequired line below never
		// meets a null Profile.
		this.Profile = userProfile ?? new StateDataType<BindableNameValueObject<string, Guid>>(null);
		this.Profile.IsRequired = true; // A user has to be a member of a profile.
		// userSite may be null, in which case Site stays null and later code reads it through ?..
		this.Site = userSite;
		this._siteFacilityDictionary = siteFacilityDictionary;

		{
			// Assign the custom facility list based on the given site.

			var tmpFacilityList = userSite?.Value.HasValue == true
				? siteFacilityDictionary?.FirstOrDefault((i) => i.Key == userSite.Value.Value).Value
				: new List<BindableNameValueObject<string, Guid?>>();   // If there is no site defined for the user, the facility list should be an empty list, not null.

			// FirstOrDefault over the dictionary yields a default KeyValuePair when no key
			// matches, and its Value is null; the ?? turns that, or a null dictionary, into an
			// empty list. Example: a site S absent from the dictionary gives an empty
			// FacilityList.
			this.FacilityList = tmpFacilityList ?? new List<BindableNameValueObject<string, Guid?>>();  // If there is no site defined for the user, the facility list should be an empty list.

			// No facility is preselected, but a wrapper still exists so OnPropertyChanged can set
			// DefaultFacility.Value when the site changes.
			var tmpDefaultFacility = new StateDataType<BindableNameValueObject<string, Guid?>>(null);

			this.DefaultFacility = tmpDefaultFacility;
		}

		this.Language = new StateDataType<BindableNameValueObject<string, string>>(null);
		this.ActiveStatus = new StateDataType<BindableNameValueObject<string, bool>>(null);
		this.Password = new StateDataType<string>(string.Empty);
		this.ConfirmPassword = new StateDataType<string>(string.Empty);
		this.Modified = new StateDataType<DateTime>(default(DateTime));
		this.IsPasswordChangeRequired = isPasswordChangeRequired;
	}

	/// <summary>
	/// Builds an item from a stored User, matching the user's stored facility, language and status
	/// against the given lists by value; a value with no match gives null from FirstOrDefault.
	/// </summary>
	public UserListViewItemModel(IValidatePasswordComplexityService passwordComplexityValidationService,
								  IProvideMessageIdInformationService messageIdService,
								  QuareVel.UserManagement.Model.User user,
								  BindableNameValueObject<string, Guid> uiProfile,
								  BindableNameValueObject<string, Guid?> uiSite,
								  IReadOnlyDictionary<Guid, IEnumerable<BindableNameValueObject<string, Guid?>>> siteFacilityDictionary,
								  IEnumerable<BindableNameValueObject<string, string>> supportedLanguages,
								  bool isItemEnabled,
								  IEnumerable<BindableNameValueObject<string, bool>> userStatusList)
	{
		if (passwordComplexityValidationService == null)
		{
			throw new ArgumentNullException(nameof(passwordComplexityValidationService));
		}

		if (user == null)
		{
			throw new ArgumentNullException(nameof(user));
		}

		this._passwordComplexityValidationService = passwordComplexityValidationService;
		this._messageIdService = messageIdService;

		this.IsItemEnabled = isItemEnabled;
		this.Id = new StateDataType<Guid>(user.Id);
		this.LoginName = user.LoginName;
		this.LoginName.IsRequired = true; // The login name is required.
		this.LoginId = user.LoginId;
		this.LastName = new StateDataType<string>(user.Surname);
		this.FirstName = new StateDataType<string>(user.Forename);
		this.LockDateTime = new StateDataType<DateTime?>(user.LockTimestamp);
		this.Password = new StateDataType<string>(string.Empty);
		this.ConfirmPassword = new StateDataType<string>(string.Empty);
		this.Modified = new StateDataType<DateTime>(user.Modified);

		this.Profile = uiProfile;
		this.Profile.IsRequired = true; // A user has to be a member of a profile.

		this.Profile = uiProfile;
		this.Profile.IsRequired = true; // A user has to be a member of a profile.

		this._siteFacilityDictionary = siteFacilityDictionary;
		this.Site = uiSite;

		{
			// Assign the custom facility list based on the given site.

			var tmpFacilityList = user.SiteId.HasValue
				? siteFacilityDictionary?.FirstOrDefault((i) => i.Key == user.SiteId.Value).Value
				: new List<BindableNameValueObject<string, Guid?>>();   // If there is no site defined for the user, the facility list should be an empty list, not null.

			// The facility list follows user.SiteId, while the cache key below uses uiSite; the
			// stored FacilityId then picks the default facility from that list. Example: SiteId S
			// with list {F1, F2} and FacilityId F2 selects F2.
			var tmpFacility = tmpFacilityList?.FirstOrDefault((f) => f?.Value == user.FacilityId);

			this.FacilityList = tmpFacilityList ?? new List<BindableNameValueObject<string, Guid?>>();  // If there is no site defined for the user, the facility list should be an empty list.

			this.DefaultFacility = tmpFacility;

			// Seeds the cache only when a site and a matching facility with a value both exist, so
			// in the example, returning to this site later restores F2.
			if (uiSite != null && uiSite.Value.HasValue && tmpFacility != null)
			{
				// On the next site change, the system will select the remembered facility for this site.
				if (tmpFacility.Value.HasValue)
					this._siteFacilitySelection.AddOrUpdate(uiSite.Value.Value, tmpFacility.Value.Value, (existingFacilityId, newFacilityId) => newFacilityId);
			}
		}

		var tmpLanguage = supportedLanguages?.FirstOrDefault((c) => c?.Value == user.Language);
		this.Language = tmpLanguage;

		// Status is matched on its bool value against user.IsActive; userStatusList is read
		// without ?., so it must not be null.
		var tmpStatus = userStatusList.FirstOrDefault((s) => s?.Value == user.IsActive);
		this.ActiveStatus = tmpStatus;
		this.IsPasswordChangeRequired = user.IsPasswordChangeRequired;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Commits every wrapper in turn and then marks the item as no longer new; LoginId and Modified
	/// are called without ?., so both wrappers must exist.
	/// </summary>
	public void Commit()
	{
		Id?.Commit();
		LoginId.Commit();
		LoginName?.Commit();
		LastName?.Commit();
		FirstName?.Commit();
		LockDateTime?.Commit();
		Profile?.Commit();
		Site?.Commit();
		DefaultFacility?.Commit();
		Language?.Commit();
		ActiveStatus?.Commit();
		Password?.Commit();
		ConfirmPassword?.Commit();
		Modified.Commit();

		// Clearing IsNew lifts the indexer's new-user rule that requires a non-empty password.
		IsNew = false;
	}

	/// <summary>
	/// Reverts each wrapper; because IsNew is left as it is, an unsaved new item keeps its password
	/// requirement after a revert.
	/// </summary>
	public void Revert()
	{
		Id?.Revert();
		LoginId.Revert();
		LoginName?.Revert();
		LastName?.Revert();
		FirstName?.Revert();
		LockDateTime?.Revert();
		Profile?.Revert();
		Site?.Revert();
		DefaultFacility?.Revert();
		Language?.Revert();
		ActiveStatus?.Revert();
		Password?.Revert();
		ConfirmPassword?.Revert();
		Modified?.Revert();

		// don't revert 'IsNew'.
	}

	#endregion

	#region Event Handler

	/// <summary>
	/// Receives PropertyChanged from the wrappers and re-raises it under the matching property
	/// name, found by comparing the sender with each current wrapper by reference, so bindings to
	/// LoginName, for example, refresh when only the inner value changes. A sender with no branch,
	/// such as Id or Modified, still ends in IsChanged.
	/// </summary>
	private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// Skips all re-raising while the indexer validates, IsChanged included.
		if (this._isValidating == true)
			return;
		if (sender == LoginId)
		{
			RaisePropertyChanged("LoginId");
		}
		else if (sender == LoginName)
		{
			RaisePropertyChanged("LoginName");
		}
		else if (sender == LastName)
		{
			RaisePropertyChanged("LastName");
		}
		else if (sender == FirstName)
		{
			RaisePropertyChanged("FirstName");
		}
		else if (sender == LockDateTime)
		{
			RaisePropertyChanged("LockDateTime");
		}
		else if (sender == Profile)
		{
			RaisePropertyChanged("Profile");
		}
		else if (sender == Language)
		{
			RaisePropertyChanged("Language");
		}
		else if (sender == ActiveStatus)
		{
			RaisePropertyChanged("ActiveStatus");
		}
		else if (sender == Password)
		{
			RaisePropertyChanged("Password");
		}
		else if (sender == ConfirmPassword)
		{
			RaisePropertyChanged("ConfirmPassword");
		}
		else if (sender == this.DefaultFacility)
		{
			RaisePropertyChanged("DefaultFacility");

			// While the list is being swapped the selection is not stored, and without a site
			// there is no key to store it under; a cleared facility stores null for the current
			// site.
			if (_refreshingFacilityList == false && this.Site?.Value?.Value != null)
			{
				// If the facility is selected for the first time or changed, the selection should be remembered for later site changes.
				this._siteFacilitySelection.AddOrUpdate(this.Site.Value.Value.Value, this.DefaultFacility?.Value?.Value, (key, existingValue) => this.DefaultFacility?.Value?.Value);
			}
		}
		else if (sender == this.Site)
		{
			RaisePropertyChanged("Site");

			try
			{
				// Update the facility list to only show the facilities available on the selected site.
				this._refreshingFacilityList = true;
				// For an unknown or null site the lookup gives a default KeyValuePair with a null
				// Value, which ?? turns into an empty list. The flag is reset in finally, so an
				// exception in the setter cannot leave later selections unstored.
				this.FacilityList = this._siteFacilityDictionary?.FirstOrDefault((i) => i.Key == this.Site?.Value?.Value).Value ?? new List<BindableNameValueObject<string, Guid?>>();
			}
			finally
			{
				this._refreshingFacilityList = false;
			}

			// In order to expose the last selected facility for the selected site, the facility selection is restored from cache.
			if (this.Site?.Value?.Value != null)
			{
				// Worked case: with site A and facility F1 stored, switching to B finds no entry
				// and sets DefaultFacility to null; if the wrapper raises PropertyChanged, the
				// DefaultFacility branch stores B as null. Switching back to A finds F1 in A's
				// list and restores it. A remembered id that is no longer in the list gives null.
				var lastSelectFacilityId = this._siteFacilitySelection.GetValueOrDefault(this.Site.Value.Value.Value);
				var restoredFacility = lastSelectFacilityId.HasValue
					? this.FacilityList.FirstOrDefault(fl => fl?.Value == lastSelectFacilityId.Value)
					: null;

				this.DefaultFacility.Value = restoredFacility;
			}
			else if (this.DefaultFacility != null)
			{
				// Without a site no facility is offered, so the selection is cleared.
				this.DefaultFacility.Value = null;
			}
		}

		// Runs for every handled or unmatched sender, since any wrapper change may change
		// IsChanged.
		RaisePropertyChanged("IsChanged");
	}

	#endregion
	#region Validation

	/// <summary>
	/// Joins the non-empty ValidationError of each listed field, one per line, and returns an empty
	/// string when there are none. Example: an empty login name plus mismatched passwords give
	/// three lines, for LoginName, Password and ConfirmPassword.
	/// </summary>
	public string Error
	{
		get
		{
			StringBuilder buf = new StringBuilder();

			if (this.LoginId?.ValidationError?.Length > 0)
				buf.AppendLine(this.LoginId?.ValidationError);

			if (this.LoginName?.ValidationError?.Length > 0)
				buf.AppendLine(this.LoginName?.ValidationError);

			if (this.LastName?.ValidationError?.Length > 0)
				buf.AppendLine(this.LastName?.ValidationError);

			if (this.FirstName?.ValidationError?.Length > 0)
				buf.AppendLine(this.FirstName?.ValidationError);

			if (this.Profile?.ValidationError?.Length > 0)
				buf.AppendLine(this.Profile?.ValidationError);

			if (this.Site?.ValidationError?.Length > 0)
				buf.AppendLine(this.Site?.ValidationError);

			if (this.DefaultFacility?.ValidationError?.Length > 0)
				buf.AppendLine(this.DefaultFacility?.ValidationError);

			if (this.Language?.ValidationError?.Length > 0)
				buf.AppendLine(this.Language?.ValidationError);

			if (this.ActiveStatus?.ValidationError?.Length > 0)
				buf.AppendLine(this.ActiveStatus?.ValidationError);

			if (this.Password?.ValidationError?.Length > 0)
				buf.AppendLine(this.Password?.ValidationError);

			if (this.ConfirmPassword?.ValidationError?.Length > 0)
				buf.AppendLine(this.ConfirmPassword?.ValidationError);

			return buf.ToString();
		}
	}

	/// <summary>
	/// Validates the field named by columnName and stores the messages on the wrappers'
	/// ValidationError instead of returning them, so the indexer itself returns null. The
	/// password-required rule runs first for any column, and a Password or ConfirmPassword query
	/// then resets those errors before applying its own rules.
	/// </summary>
	public string this[string columnName]
	{
		get
		{
			// Set first so that notifications from the ValidationError writes below are ignored;
			// it is reset just before the return.
			this._isValidating = true;
			if (IsChanged == true)
			{
				// If a password change is required, a password must be available. Otherwise, users would not be able to access the software.
				if (this.IsPasswordChangeRequired == true && string.IsNullOrEmpty(this.Password.Value) == true)
				{
					this.Password.ValidationError = ModuleResources.UserListViewItemModel_Validation_MissingPassword;
					this.ConfirmPassword.ValidationError = ModuleResources.UserListViewItemModel_Validation_MissingPassword;
				}
			}

			// With nothing edited, any password errors are dropped on every column query.
			if (this.IsChanged != true)
			{
				this.Password.ValidationError = null;
				this.ConfirmPassword.ValidationError = null;
			}

			if (columnName == "LoginName" && this.LoginName != null)
			{
				this.LoginName.ValidationError = null;

				if (string.IsNullOrEmpty(this.LoginName.Value) == true)
				{
					// The message joins the field label and the generic invalid-field text with a
					// space.
					this.LoginName.ValidationError = ModuleResources.User_LoginName_LayoutItem_Label + " " + QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
				}
			}
			else if (columnName == "Profile" && this.Profile != null)
			{
				this.Profile.ValidationError = null;

				if (this.Profile.Value == null)
				{
					// A user has to be assigned to a profile.
					this.Profile.ValidationError = ModuleResources.User_Profile_LayoutItem_Label + " " + QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
				}
			}
			else if (columnName == "Password" || columnName == "ConfirmPassword")
			{
				// Reset previous errors.
				this.Password.ValidationError = null;
				this.ConfirmPassword.ValidationError = null;

				if (this.IsNew == true && string.IsNullOrEmpty(this.Password.Value))
				{
					// For new users the password must not be empty.
					this.Password.ValidationError = ModuleResources.UserListViewItemModel_Validation_MissingPassword;
					this.ConfirmPassword.ValidationError = ModuleResources.UserListViewItemModel_Validation_MissingPassword;
				}
				else if (string.CompareOrdinal(this.Password.Value, this.ConfirmPassword.Value) != 0)
				{
					// The comparison is ordinal and case-sensitive, so Abc and abc count as
					// different.
					this.Password.ValidationError = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Validation_PasswordConfirmDonotmatch_Text;
					this.ConfirmPassword.ValidationError = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Validation_PasswordConfirmDonotmatch_Text;
				}
				else if (this._passwordComplexityValidationService != null)
				{
					// Unedited passwords, such as an existing user's empty fields, are not checked
					// for complexity.
					if (this.Password.IsChanged || this.ConfirmPassword.IsChanged)
					{
						// If the password has been edited, its complexity is checked.
						var (satisfied, outMessageId) = this._passwordComplexityValidationService.IsPasswordComplexitySatisfied(this.Password.Value);
						// Each value gets its own verdict and its own message, looked up by the
						// returned message id; with no message service the error stays null.
						this.Password.ValidationError = satisfied ? null : this._messageIdService?.GetMessageTextOrDefault(outMessageId);

						var (confirmSatisfied, confirmOutMessageId) = this._passwordComplexityValidationService.IsPasswordComplexitySatisfied(this.ConfirmPassword.Value);
						this.ConfirmPassword.ValidationError = confirmSatisfied ? null : this._messageIdService?.GetMessageTextOrDefault(confirmOutMessageId);
					}
				}
			}

			this._isValidating = false;


			return null;
		}
	}

	#endregion
}
}
#pragma warning restore
