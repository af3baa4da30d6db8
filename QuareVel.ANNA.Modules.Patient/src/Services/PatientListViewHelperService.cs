/*
 * Keeps a bindable patient list and exposes counts over it that feed the badges of compact-mode
 * filter items. SetData swaps the collection and moves the CollectionChanged and per-item
 * PropertyChanged handlers from the old collection to the new one. It then raises change
 * notifications for every count. DataCollectionChanged and DataItemPropertyChanged keep those
 * handlers in step with added and removed items, and raise the counts an event can affect.
 * GetCompactModeFilters builds filter items whose badges are bound to these count properties, and
 * picks the set by branding and worklist support.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;

using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.UserInterface.Wpf.WithDevExpress.DevExpressExtensions.TableView;
using System.Runtime;
using System.Windows;
using System.Windows.Data;



namespace QuareVel.ANNA.Modules.Patient.Services;

/// <summary>
/// Derives from BindableBase so the computed counts can raise PropertyChanged, which the badge
/// bindings created in GetCompactModeFilters listen to.
/// </summary>
public class PatientListViewHelperService : BindableBase, IDisposable
{
    #region Fields

    /// <summary>
    /// Read only in GetCompactModeFilters, to learn the branding and whether the worklist is
    /// supported.
    /// </summary>
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;

    #endregion

    #region Properties

    /// <summary>
    /// The value lives in BindableBase's property storage; the setter goes through SetData so that
    /// event handlers follow the collection.
    /// </summary>
    public ObservableCollection<Patient.Models.PatientListViewItemModel> Data
    {
        get => GetProperty(() => Data);
        set => SetData(value);
    }
    /// <summary>
    /// Computed on every read and never cached, so it is only as fresh as the last PropertyChanged
    /// raised for it; a null Data gives 0.
    /// </summary>
    public Int32 PatientTotalCount
    {
        get
        {
            try
            {
                var totalCount = Data?.Count ?? 0;
                return totalCount;
            }
            catch (System.InvalidOperationException ex)
            {
                // An InvalidOperationException while counting gives 0 instead of reaching the
                // binding.
                return 0;
            }
        }
    }
    public Int32 PatientOnWorklistCount
    {
        get
        {
            try
            {
                // The predicate enumerates the whole list on each read; null entries are skipped
                // by the null-conditional test.
                var count = Data?.Count(p => p?.IsOnWorkingList == true) ?? 0;
                return count;
            }
            catch (System.InvalidOperationException ex)
            {
                return 0;
            }
        }
    }
    public Int32 OverallPatientIsReferCount
    {
        get
        {
            try
            {
                var count = Data?.Count(p => p?.IsOverallRefer == true) ?? 0;
                return count;
            }
            catch (System.InvalidOperationException ex)
            {
                return 0;
            }
        }
    }
    public Int32 PatientFourWeeksCount
    {
        get
        {
            try
            {
                var today = DateTime.Today;
                // Today is midnight of the current date, so the window starts at midnight 28 days
                // earlier, and an item modified exactly at that midnight still counts. This
                // matches the filter criterion AddDays(Today(), -28), so the badge and the
                // filtered rows agree.
                var fourWeeksAgo = today.AddDays(-28);

                var count = Data?.Count(p => p?.PatientModified != null && p.PatientModified >= fourWeeksAgo) ?? 0;
                return count;
            }
            catch (System.InvalidOperationException ex)
            {
                return 0;
            }
        }
    }

    #endregion

    public PatientListViewHelperService(IApplicationSystemInformationService applicationSystemInformationService)
    {
        _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
    }

    public IEnumerable<ICustomItem> GetCompactModeFilters()
    {
        // The application information is fetched once per call, and both branching decisions below
        // use that same snapshot.
        var applicationInformation = _applicationSystemInformationService.Get();
        // Missing capabilities are treated as no worklist support.
        var patientModuleIsAvailable = applicationInformation.SystemConfigurationCapabilities?.SupportsPatientWorkingList ?? false;

        var totalPatientsItem = new BadgedCompactModeFilterItem
                                {
                                    DisplayValue = Patient.Resources.StringResources.Patient_CompactModeFilterItem_All_DisplayValue,
                                    ShowBadge = true,
                                };
        // Source is this service, so the badge re-reads PatientTotalCount whenever PropertyChanged
        // is raised for that name. This item sets no EditValue, unlike the others.
        BindingOperations.SetBinding(
            target: totalPatientsItem,
            dp: BadgedCompactModeFilterItem.BadgeContentProperty,
            binding: new System.Windows.Data.Binding(nameof(PatientTotalCount)) { Source = this });

        // Stays null when the worklist is unsupported, and the returned lists then leave it out.
        BadgedCompactModeFilterItem? patientsOnWorklistItem = null;

        if (patientModuleIsAvailable is true)
        {
            patientsOnWorklistItem =
                new BadgedCompactModeFilterItem
                {
                    DisplayValue = Patient.Resources.StringResources.Patient_BadgedCompactModeFilterItem_Worklist_DisplayValue,
                    EditValue = "[IsOnWorkingList] == true",
                    ShowBadge = true,
                };
            BindingOperations.SetBinding(
                target: patientsOnWorklistItem,
                dp: BadgedCompactModeFilterItem.BadgeContentProperty,
                binding: new System.Windows.Data.Binding(nameof(PatientOnWorklistCount)) { Source = this });
        }

        // For this branding the order is all, worklist if present, then refer.
        if (applicationInformation.ApplicationBranding == ApplicationBranding.Aiden_2_1)
        {
            var withReferFinding = new BadgedCompactModeFilterItem
                                   {
                                       DisplayValue = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Refer,
                                       EditValue = "[IsOverallRefer] == true",
                                       ShowBadge = true,
                                   };
            BindingOperations.SetBinding(
                target: withReferFinding,
                dp: BadgedCompactModeFilterItem.BadgeContentProperty,
                binding: new System.Windows.Data.Binding(nameof(OverallPatientIsReferCount)) { Source = this });

            // Collection expressions build the result; only these three item variables can appear
            // in it.
            return patientsOnWorklistItem is null
                       ? [totalPatientsItem, withReferFinding]
                       : [totalPatientsItem, patientsOnWorklistItem, withReferFinding];
        }

        // For this branding the worklist item comes last, after the four-weeks item.
        if (applicationInformation.ApplicationBranding == ApplicationBranding.Aiden_2_2)
        {
            var fourWeeksItem = new BadgedCompactModeFilterItem
            {
                DisplayValue = Patient.Resources.StringResources.Patient_BadgedCompactModeFilterItem_FourWeeks_DisplayValue,
                EditValue = "[PatientModified] >= AddDays(Today(), -28)",
                ShowBadge = true,
            };
            BindingOperations.SetBinding(
                target: fourWeeksItem,
                dp: BadgedCompactModeFilterItem.BadgeContentProperty,
                binding: new System.Windows.Data.Binding(nameof(PatientFourWeeksCount)) { Source = this });

            return patientsOnWorklistItem is null
                       ? [totalPatientsItem, fourWeeksItem]
                       : [totalPatientsItem, fourWeeksItem, patientsOnWorklistItem];
        }

        // Any other branding gets no filters at all, not even the all-patients item.
        return [];
    }


    /// <summary>
    /// Unsubscribing from the old collection before subscribing to the new one means that assigning
    /// the same instance again leaves exactly one handler per item, not two. Passing null only
    /// detaches.
    /// </summary>
    private void SetData(ObservableCollection<ANNA.Modules.Patient.Models.PatientListViewItemModel>? newValue)
    {
        // Unsubscribe from previous collection
        var oldCollection = Data;
        if (oldCollection != null)
        {
            oldCollection.CollectionChanged -= DataCollectionChanged;
            foreach (var item in oldCollection)
            {
                if (item is INotifyPropertyChanged inpc)
                {
                    inpc.PropertyChanged -= DataItemPropertyChanged;
                }
            }
        }

        // Subscribe to new collection
        if (newValue != null)
        {
            newValue.CollectionChanged += DataCollectionChanged;
            foreach (var item in newValue)
            {
                if (item is INotifyPropertyChanged inpc)
                {
                    inpc.PropertyChanged += DataItemPropertyChanged;
                }
            }
        }

        // The counts below are raised whether or not SetProperty reports a change, so the badges
        // always re-read after an assignment.
        _ = SetProperty(() => Data, newValue);
        RaisePropertyChanged(nameof(PatientTotalCount));
        RaisePropertyChanged(nameof(PatientOnWorklistCount));
        RaisePropertyChanged(nameof(OverallPatientIsReferCount));
        RaisePropertyChanged(nameof(PatientFourWeeksCount));
    }

    /// <summary>
    /// Only Add and Remove actions adjust item subscriptions; every action, including Add and
    /// Remove, re-raises all four counts.
    /// </summary>
    private void DataCollectionChanged(object? sender, NotifyCollectionChangedEventArgs? e)
    {
        // If new items were added, subscribe to their PropertyChanged as well
        if (e != null && e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
        {
            foreach (var item in e.NewItems)
            {
                if (item is INotifyPropertyChanged inpc)
                {
                    inpc.PropertyChanged += DataItemPropertyChanged;
                }
            }
        }

        if (e != null && e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
        {
            foreach (var item in e.OldItems)
            {
                if (item is INotifyPropertyChanged inpc)
                {
                    inpc.PropertyChanged -= DataItemPropertyChanged;
                }
            }
        }

        RaisePropertyChanged(nameof(PatientTotalCount));
        RaisePropertyChanged(nameof(PatientOnWorklistCount));
        RaisePropertyChanged(nameof(OverallPatientIsReferCount));
        RaisePropertyChanged(nameof(PatientFourWeeksCount));
    }

    private void DataItemPropertyChanged(object? sender, PropertyChangedEventArgs? e)
    {
        // Events from senders that are not list item models are ignored.
        if (sender is not Patient.Models.PatientListViewItemModel)
        {
            return;
        }

        if (e == null)
        {
            return;
        }

        // Only raise when the property that affects counting changed
        if (e.PropertyName == nameof(Patient.Models.PatientListViewItemModel.IsOnWorkingList))
        {
            // Only the count whose predicate reads the changed property is raised, which avoids
            // re-counting the other filters on each item edit.
            RaisePropertyChanged(nameof(PatientOnWorklistCount));
        }

        if (e.PropertyName == nameof(Patient.Models.PatientListViewItemModel.IsOverallRefer))
        {
            RaisePropertyChanged(nameof(OverallPatientIsReferCount));
        }

        // A change to PatientModified can move an item into or out of the 28-day window, so only
        // the four-weeks count is refreshed.
        if (e.PropertyName == nameof(Patient.Models.PatientListViewItemModel.PatientModified))
        {
            RaisePropertyChanged(nameof(PatientFourWeeksCount));
        }
    }

    /// <summary>
    /// SetData(null) removes the collection and item handlers and clears Data, so the collection
    /// and its items no longer hold a reference back to this service.
    /// </summary>
    public void Dispose()
    {
        // Unsubscribe from current data to avoid leaks
        SetData(null);
    }
}
