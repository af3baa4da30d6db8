/*
 * Keeps a set of selected patient ids shared across threads and raises a PatientIds property
 * change after each reset, add or remove. Every read and write of the set goes through one lock
 * object, and the event is raised after that lock is released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using QuareVel.PatientManagement.Contracts.Services;

namespace QuareVel.PatientManagement.Services;

internal class SelectedPatientIdsProviderService : IProvideSelectedPatientIdsService, INotifyPropertyChanged
{
	/// <summary>
	/// A set, so adding an id that is already selected or removing one that is not leaves it
	/// unchanged, yet the change event still fires.
	/// </summary>
	private readonly HashSet<Guid> _selectedPatientIds;

	private readonly object _selectedPatientIdsLocker = new object();

	/// <summary>
	/// Returns a snapshot copy so callers can enumerate while others modify the set; this copy is
	/// taken under the lock.
	/// </summary>
	public IEnumerable<Guid> PatientIds
	{
		get
		{
			lock (_selectedPatientIdsLocker)
			{
				return _selectedPatientIds.ToList();
			}
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	public SelectedPatientIdsProviderService()
	{
		lock (_selectedPatientIdsLocker)
		{
			_selectedPatientIds = new HashSet<Guid>();
		}
	}

	public void Reset()
	{
		lock (_selectedPatientIdsLocker)
		{
			_selectedPatientIds.Clear();
		}
		// The property name is passed explicitly; otherwise CallerMemberName would supply the name
		// of the calling method instead of PatientIds.
		OnPropertyChanged("PatientIds");
	}

	public void AddToList(Guid patientId)
	{
		lock (_selectedPatientIdsLocker)
		{
			_selectedPatientIds.Add(patientId);
		}
		OnPropertyChanged("PatientIds");
	}

	public void RemoveFromList(Guid patientId)
	{
		lock (_selectedPatientIdsLocker)
		{
			_selectedPatientIds.Remove(patientId);
		}
		OnPropertyChanged("PatientIds");
	}

	public bool IsPatientIdSelected(Guid patientId)
	{
		bool result;
		lock (_selectedPatientIdsLocker)
		{
			result = _selectedPatientIds.Contains(patientId);
		}
		return result;
	}

	protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		// Handlers run on the thread that changed the set, with no lock held.
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
