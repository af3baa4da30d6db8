/*
 * Holds one permission row in a profile's list, tracking IsChecked through a StateDataType and
 * forwarding its changes as IsChecked and IsChanged notifications.
 */
using QuareVel.ANNA.UserInterface.Models;
using System;
using System.ComponentModel;
using DevExpress.Mvvm;

namespace QuareVel.ANNA.Modules.UserAndProfile.Models.Profile;

public class ProfileListViewPermission : BindableNameValueObject<string, Guid>
{
	public bool IsChanged => IsChecked?.IsChanged ?? false;

	public StateDataType<bool> IsChecked
	{
		get
		{
			return GetProperty(() => IsChecked);
		}
		set
		{
			// The handler moves from the old wrapper to the new one so only the current wrapper
			// raises notifications here.
			StateDataType<bool> isChecked = IsChecked;
			if (isChecked != null)
			{
				isChecked.PropertyChanged -= OnPropertyChanged;
			}
			SetProperty(() => IsChecked, value);
			isChecked = IsChecked;
			if (isChecked != null)
			{
				isChecked.PropertyChanged += OnPropertyChanged;
			}
			RaisePropertyChanged(() => IsChanged);
		}
	}

	public Guid ComponentId
	{
		get
		{
			return GetProperty(() => ComponentId);
		}
		set
		{
			SetProperty(() => ComponentId, value);
		}
	}

	public string Component { get; }

	/// <summary>
	/// Copies name, value, component and component id; IsChecked passes through implicit
	/// conversions to bool and back, so the copy gets its own wrapper around the current checked
	/// state.
	/// </summary>
	public ProfileListViewPermission(ProfileListViewPermission permission)
		: base(permission.Name, permission.Value)
	{
		Component = permission.Component;
		IsChecked = (bool)permission.IsChecked;
		ComponentId = permission.ComponentId;
	}

	public ProfileListViewPermission(string component)
	{
		Component = component;
	}

	private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (sender == IsChecked)
		{
			RaisePropertyChanged(() => IsChecked);
		}
		RaisePropertyChanged(() => IsChanged);
	}
}
