/*
 * Loads patient overview rows into the view model's Data collection and keeps single rows current
 * after a patient changes. LoadBusinessEntities picks a path from SelectedSearchOption. The search
 * option hands off to SearchPatient. Load-all fetches every patient ID. The day-range options
 * fetch IDs of patients changed since a start date. Both load paths pass the ID set to
 * LoadPatientOverviewInBackground. NotifyChangeToPatient reloads one patient and either copies its
 * values onto the existing row or appends a new row. Shared state includes
 * _cancellationTokenSource, which is set only while a load runs, _syncLock around clearing Data,
 * and _isDisposed for Dispose.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Dto.PatientManagement.Results;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.Dto;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    public partial class PatientListViewModel
        : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
    {
        /// <summary>
        /// Builds a fresh item from the overview service's result for this one ID and returns
        /// without change when the service yields nothing. In edit mode, a row whose ID is not in
        /// Data is neither updated nor added.
        /// </summary>
        private void NotifyChangeToPatient(Guid patientId, bool isEditMode = true)            
        {
            var dtoPatients = _patientOverviewLoadService.Load(new HashSet<Guid> { patientId }).ToArray();

            if (!dtoPatients.Any())
            {
                return;
            }

            // The formatter is resolved on each call from _medicalRecordType, so the rebuilt row
            // formats its record number with the currently configured record type.
            var patientManagementSettings =
                _typeResolverService.Resolve<IMedicalRecordNumberInformationService>(_medicalRecordType);
            var medicalRecordNumberFormatter = patientManagementSettings.MedicalRecordNumberFormatterService;

            // The request held a single ID and the empty case has returned, so First takes the
            // only item.
            var patient = dtoPatients
                .Select(dtoPatient =>
                    new PatientListViewItemModel(_patientIdSelectionService, _patientScreeningOverviewSummaryService,
                        medicalRecordNumberFormatter, dtoPatient))
                .First();

            if (isEditMode)
            {
                // Values are copied onto the existing object rather than replacing it in Data. Any
                // property added to PatientListViewItemModel must also be copied here, or edits
                // will not refresh it.
                var item = Data?.FirstOrDefault(a => a.PatientId == patientId);
                if (item != null)
                {
                    item.PatientId = patient.PatientId;
                    item.MedicalRecordNumber = patient.MedicalRecordNumber;
                    item.PatientName = patient.PatientName;
                    item.PatientDateOfBirth = patient.PatientDateOfBirth;
                    item.PatientModified = patient.PatientModified;
                    item.IsOnWorkingList = patient.IsOnWorkingList;
                    item.IsPatientComplete = patient.IsPatientComplete;
                    item.IsRisk = patient.IsRisk;
                    item.HasPatientComments = patient.HasPatientComments;
                    item.IsSelected = patient.IsSelected;

                    item.AbrLeftResult = patient.AbrLeftResult;
                    item.AbrRightResult = patient.AbrRightResult;
                    item.DpoaeLeftResult = patient.DpoaeLeftResult;
                    item.DpoaeRightResult = patient.DpoaeRightResult;
                    item.TeoaeLeftResult = patient.TeoaeLeftResult;
                    item.TeoaeRightResult = patient.TeoaeRightResult;

                    item.IsOverallRefer = patient.IsOverallRefer;
                    item.ScreeningInformationModified = patient.ScreeningInformationModified;
                    item.WorkListChangeUserFirstName = patient.WorkListChangeUserFirstName;
                    item.WorkListChangeUserLastName = patient.WorkListChangeUserLastName;
                    item.WorkListChangeTimeStamp = patient.WorkListChangeTimeStamp;
                    item.WorkListRemovalReason = patient.WorkListRemovalReason;
                    item.HasWorkListRemovalReason = patient.HasWorkListRemovalReason;
                    item.WorkListRemovalTooltipText = patient.WorkListRemovalTooltipText;
                }
            }
            else
            {
                Data?.Add(patient);
            }
        }

        private void ExpandTestSubItems()
        {
        }

        /// <summary>
        /// A second call returns early, so PrepareLogoff runs only once.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            PrepareLogoff();
            _isDisposed = true;
        }

        private async Task LoadBusinessEntities(CancellationToken cancellationToken = default)
        {
            // This runs before the option check, so _manualReset is reset on the search path too.
            _manualReset?.Reset();

            // The search path returns before IsWaiting is set or Data is cleared, so it leaves
            // both to SearchPatient.
            if (SelectedSearchOption == DataLoadOption.ExecuteSearch)
            {
                SearchPatient();
                return;
            }

            IsWaiting = true;

            lock (_syncLock)
            {
                Data?.Clear();
            }

            try
            {
            // The source sits in the field only for the load; it is disposed when this block ends,
            // and the finally block nulls the field.
            using (_cancellationTokenSource = new CancellationTokenSource())
            {
                var cancellationSourceToken = _cancellationTokenSource.Token;

                if (SelectedSearchOption == DataLoadOption.AutoLoadAll)
                {
                    var dtoResult = await _patientSearchService.GetAllAsync(cancellationSourceToken);

                    var patientIds = dtoResult.Values.ToHashSet();

                    if (patientIds.Any())
                    {
                        await LoadPatientOverviewInBackground(patientIds, cancellationSourceToken);
                    }
                    else
                    {
                        // With no IDs no background load runs, so progress is set to complete
                        // directly.
                        ProgressValue = 100;
                    }
                }
                else if (SelectedSearchOption == DataLoadOption.AutoLoadLast24Hours ||
                         SelectedSearchOption == DataLoadOption.AutoLoadLast7Days ||
                         SelectedSearchOption == DataLoadOption.AutoLoadLast30Days ||
                         SelectedSearchOption == DataLoadOption.AutoLoadLast90Days)
                {
                    // For example, AutoLoadLast7Days gives 7; the 0 fallback is not reached inside
                    // this branch.
                    var relevantDays = SelectedSearchOption switch
                    {
                        DataLoadOption.AutoLoadLast24Hours => 1,
                        DataLoadOption.AutoLoadLast7Days => 7,
                        DataLoadOption.AutoLoadLast30Days => 30,
                        DataLoadOption.AutoLoadLast90Days => 90,
                        _ => 0
                    };

                    // If Today is the 10th and the option is AutoLoadLast7Days, start is midnight
                    // on the 3rd and end is EndOfToday. AutoLoadLast24Hours therefore spans from
                    // yesterday's midnight through the end of today.
                    var startDate = _dateTimeProviderService.Today.Subtract(new TimeSpan(days: relevantDays, 0, 0, 0)).Date;
                    var endDate = _dateTimeProviderService.EndOfToday;

                    var dtoResult = await _changePatientsSearchService.SearchAsync(startDate, endDate, IncludePatientsInWorklist, cancellationSourceToken);

                    // When the search fails, the list stays empty and ProgressValue is left
                    // unchanged.
                    if (dtoResult.IsOperationSuccessful)
                    {
                        var patientIds = dtoResult.Values.ToHashSet();

                        if (patientIds.Any())
                        {
                            await LoadPatientOverviewInBackground(patientIds, cancellationSourceToken);
                        }
                        else
                        {
                            ProgressValue = 100;
                        }
                    }
                }
            }
            }
            finally
            {
                // This also runs when the load throws or is cancelled, so the waiting flag never
                // stays set.
                IsWaiting = false;
                _cancellationTokenSource = null;
            }
        }
    }
}
