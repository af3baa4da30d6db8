/*
 * Loads everything the patient list needs before it shows any patients. It saves the factory
 * layouts once, restores the user's customized layouts, then loads system, comment, tag, search,
 * test-result and tracking-field settings. When no search option has been chosen yet, it takes one
 * from the logged-on user's saved settings or from the configured defaults. It then cancels any
 * running background load, waits on `_manualReset` and calls `Load`. The background loader streams
 * patient overviews in chunks of 100 into the shared `Data` list, and sets
 * `_isLoadingInBackground` while it runs so that `LoadAsync` returns at once instead of starting
 * over.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.ANNA.Dto.PatientManagement.Results;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Dto.UserManagement;
using QuareVel.FeatureManagement;
using QuareVel.Infrastructure;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TagManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.ANNA.Modules.Patient.ViewModels {
    /// <summary>
    /// Patient list view-model - Handles loading patients and shows some basic information.
    /// If a patient is selected, detailed information and patient data can be viewed and edited.
    /// </summary>
    public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable {
        /// <summary>
        /// The initialization parameter is ignored; only the cancellation token is passed on to the
        /// load.
        /// </summary>
        public Task InitializeAsync(object parameter, CancellationToken cancellationToken) => LoadAsync(cancellationToken);

        /// <summary>
        /// Initializes the data.
        /// Retrieves the user control settings and builds the check menu.
        /// If a user is currently logged on, the controls are updated with the user preferences.
        /// </summary>
        private async Task LoadAsync(CancellationToken cancellationToken) {
            // While a background stream is running, a new initialization is dropped rather than
            // queued, so the patients already streaming are not reloaded.
            if (_isLoadingInBackground)
                return;

            // Any failure in this configuration phase is logged and rethrown, so the preference
            // and reload steps below are skipped.
            try {
                //Update UI-Factories by current customization before applying any changes
                FinalizeLayoutCustomization();

                //Initialize Layout Factories if not already done.
                if (!_isLayoutInitialized) {
                    // The factory layouts are buffered before any customized layout is restored,
                    // and only once, so these buffers keep the original layouts on later loads.
                    // When a save/restore service is null, its buffer stays null.
                    _uiFactoryFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();
                    _uiFactoryPatientGridLayout = PatientGridControlSaveRestoreService?.SaveLayoutToBuffer();
                    _uiFactoryTestGridLayout = TestGridControlSaveRestoreService?.SaveLayoutToBuffer();
                    _isLayoutInitialized = true;
                }

                // Each customized layout is applied only when it exists and is not empty;
                // otherwise the control keeps its current layout.
                _uiLayoutConfiguration = _loadPatientListUiLayoutConfigurationService.Load();
                if (_uiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
                if (_uiLayoutConfiguration?.CustomizedPatientGridLayout?.Any() == true)
                    PatientGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedPatientGridLayout);
                if (_uiLayoutConfiguration?.CustomizedTestGridLayout?.Any() == true)
                    TestGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedTestGridLayout);

                //Get system configuration
                _systemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage;

                // The data-confirmation setting is read by its component id and setting id, and
                // this load honours the cancellation token.
                _dataConfirmationSystemConfiguration =
                    await _loadSystemConfigurationService.LoadAsync(
                        Signatures.ConfigurationComponentIdSystemConfiguration,
                        Signatures.ConfigurationSettingDataConfirmationSystemConfiguration,
                        cancellationToken);

                //Predefined Comments
                _predefinedCommentList = (await _loadPredefinedCommentListService.LoadAsync(true, cancellationToken))
                    .Where(pdc => pdc.PredefinedComment != null);
                // Each name is translated into the current user's language, or the system language
                // when no user is logged on. A missing translation dictionary is replaced with an
                // empty one, and the resulting entries are sorted by name.
                PredefinedComments = _predefinedCommentList
                    .Where(pdc => pdc.PredefinedComment != null)
                    .Select(pcDto => new BindableNameValueObject<string, Guid>(
                        GetTranslationOrDefault(pcDto.Translations ?? new Dictionary<string, string>(), _currentUser?.UserLanguage ?? _systemLanguage, _systemLanguage),
                        pcDto.PredefinedComment!.Id)).OrderBy(nvo => nvo.Name);

                //Predefined Tags
                var tagList = await _loadPredefinedTagsService.LoadAsync(cancellationToken);
                // When the tag load fails, an empty list is used instead, so later code always
                // gets a non-null list.
                if (tagList.IsOperationSuccessful) {
                    _predefinedTagList = tagList.Entities;
                } else {
                    _predefinedTagList = new List<PredefinedTag>();
                }

                //Determine patient identification
                _medicalRecordType = _loadMedicalRecordNumberConfigurationService.Load().MedicalRecordType;

                //Determine patient load options concerning to loaded patient data
                var featureConfiguration = _featureConfigurationLoadService.Load();

                //Build the check menu for the search options
                PatientSearchOptions = _patientDataLoadOptionsProviderService.GetOptions().Select(o => new BindableCheckListObject<DataLoadOption>(o.Item1, o.Item2)).ToList();

                // When no patient-management configuration exists, ABR, TEOAE and DPOAE are
                // assumed, so ASSR and AEPS columns stay hidden by default.
                var data = _patientManagementConfigurationLoadService.Load();
                var overallTestResultSetupType = data.PatientManagementConfiguration?.OverallTestResultSetup
                                                 ?? (OverallTestResultSetupType.Abr | OverallTestResultSetupType.Teoae | OverallTestResultSetupType.Dpoae);
                // A result column is shown only when the configuration flag is set and the
                // matching feature is enabled. For example, with a setup of Abr|Dpoae and ABR
                // screening disabled, only the DPOAE column is shown.
                ShowAbrOverallTestResult = overallTestResultSetupType.HasFlag(OverallTestResultSetupType.Abr) && featureConfiguration.IsAbrScreeningEnabled;
                ShowTeoaeOverallTestResult = overallTestResultSetupType.HasFlag(OverallTestResultSetupType.Teoae) && featureConfiguration.IsTeoaeScreeningEnabled;
                ShowDpoaeOverallTestResult = overallTestResultSetupType.HasFlag(OverallTestResultSetupType.Dpoae) && featureConfiguration.IsDpoaeScreeningEnabled;
                ShowAssrOverallTestResult = overallTestResultSetupType.HasFlag(OverallTestResultSetupType.Assr) && featureConfiguration.IsAssrScreeningEnabled;
                ShowAepsOverallTestResult = overallTestResultSetupType.HasFlag(OverallTestResultSetupType.Aeps) && featureConfiguration.IsAepsEnabled;
                // Column captions come from the test-type name service rather than from fixed
                // strings.
                AbrOverallTestResultName = _audiologyTestTypeNameService.Get(TestType.AbrScreening);
                DpoaeOverallTestResultName = _audiologyTestTypeNameService.Get(TestType.DpoaeScreening);
                TeoaeOverallTestResultName = _audiologyTestTypeNameService.Get(TestType.TeoaeScreening);
                AssrOverallTestResultName = _audiologyTestTypeNameService.Get(TestType.Assr);
                AepsOverallTestResultName = _audiologyTestTypeNameService.Get(TestType.Aeps);
                // Pass, Refer and Incomplete are the test results offered in the advanced search.
                AdvancedSearchTestResultOptions = new List<BindableNameValueObject<string, AudiologyTestResult>> {
                    new BindableCheckListObject<AudiologyTestResult>(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Pass, AudiologyTestResult.Pass),
                    new BindableCheckListObject<AudiologyTestResult>(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Refer, AudiologyTestResult.Refer),
                    new BindableCheckListObject<AudiologyTestResult>(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete, AudiologyTestResult.Incomplete)
                };
                IncludeRiskPatientsOptions = new List<BindableNameValueObject<string, bool>> {
                    new BindableCheckListObject<bool>(string.Empty, false), //nothing selected = all patients (risk and non risk)
                    new BindableCheckListObject<bool>(Resources.StringResources.Patient_PatientLoadOption_Search_IncludeRiskPatient_ComboEdit_Options_Include, true)
                };

                // Load and apply configurable column names for tracking fields
                _loadTrackingPatientFieldConfigurationSetService.Reset();
                // The configuration service is reset before the set is read, and a customized set
                // is used if there is one, otherwise the default.
                var trackingPatientFieldConfigurationSet = _loadTrackingPatientFieldConfigurationSetService.GetCustomizedOrDefault();
                // Maps each field number to its display name, and a missing set gives an empty
                // dictionary. A duplicate field number makes `ToDictionary` throw, which the catch
                // below logs and rethrows.
                FieldNumberNameDictionary = trackingPatientFieldConfigurationSet?.FieldConfigurations
                                         ?.ToDictionary(item => item.FieldNumber, item => item.DisplayName) ?? [];
            } catch (Exception ex) {
                // `throw;` keeps the original stack trace for the caller.
                _logger.Error(ex, "Failure while loading patient data.");
                throw;
            }

            //Retrieve last search option preferences from HostUser (if a user is logged on)
            if (SelectedSearchOption == null) {
                // With no logged-on user the id list stays empty. If no user comes back,
                // `hostUser` is null and the configured defaults are used.
                List<Guid> userIds = [];
                if (_currentUser?.UserId != null) {
                    userIds.Add(_currentUser.UserId);
                }
                var userResult = await _loadActiveUserListService.LoadByIdsAsync(userIds, cancellationToken);
                var hostUser = userResult.Entities.FirstOrDefault();
                UserPersonalSettings? preferences;
                // A missing or empty settings blob falls back to the user-profile configuration
                // defaults for the load option, worklist inclusion and linked-test selection.
                if (string.IsNullOrEmpty(hostUser?.SettingsBlob)) {
                    var configuration = _loadUserProfileManagementConfigurationService.Load();
                    preferences = new UserPersonalSettings() {
                        PatientDataLoadOption = configuration.DefaultPatientDataLoadOption,
                        PatientDataLoadOptionIncludeWorklist = configuration.DefaultPatientDataLoadOptionIncludeWorklist,
                        PatientSelectLinkedTests = configuration.DefaultPatientSelectLinkedTests
                    };
                } else {
                    // `hostUser` is non-null here, because `IsNullOrEmpty` is true for a null
                    // blob.
                    preferences = _deserializationProviderService.Deserialize<UserPersonalSettings>(hostUser.SettingsBlob);
                }

                // This block runs only while no search option is set, so a choice made earlier in
                // the session is not overwritten by later loads.
                SelectedSearchOption = preferences.PatientDataLoadOption;
                if (SelectedSearchOption == DataLoadOption.AutoLoadAll) {
                    // With DataLoadOption.AutoLoadAll, the progress bar is set to full at once.
                    ProgressValue = 100;
                }
                // Worklist inclusion and linked-test selection also come from the same
                // preferences.
                IncludePatientsInWorklist = preferences.PatientDataLoadOptionIncludeWorklist;
                SelectLinkedTests = preferences.PatientSelectLinkedTests;
            }

            //For showing the right values in the patient screening export
            PropertyChanged -= OnOwnPropertyChanged;
            // Removing the handler before adding it keeps exactly one subscription across repeated
            // calls.
            PropertyChanged += OnOwnPropertyChanged;

            // Any running background load is asked to cancel before the new load starts.
            _cancellationTokenSource?.Cancel();
            // Blocks until `_manualReset` is signalled. If the token is canceled first, an
            // `OperationCanceledException` reaches the caller and `Load` is not called.
            _manualReset.Wait(cancellationToken);
            Load();
        }

        /// <summary>
        /// Loads patients from the database and fills them in the underlying patient list.
        /// For each patient, the most rescent test results are shown in the list view.
        /// </summary>
        private async Task LoadPatientOverviewInBackground(HashSet<Guid> patientIds, CancellationToken cancellationToken) {
            // The same size sets both the service's paging and how many rows are buffered before
            // each UI update.
            const int chunkSize = 100;

            // `Data` is cleared under `_syncLock` even when there is nothing to load, so an empty
            // request leaves an empty list.
            lock (_syncLock) {
                Data?.Clear();
            }

            if (patientIds == null || patientIds.Count == 0) {
                return;
            }

            // `dxData` holds rows not yet displayed, and `loaded` counts every row received so
            // far.
            var dxData = new List<DtoPatientScreeningOverview>();
            var loaded = 0;

            try {
                // The formatter depends on `_medicalRecordType`, which `LoadAsync` sets, so that
                // method must have run first.
                var medicalRecordNumberInformationService = _typeResolverService.Resolve<IMedicalRecordNumberInformationService>(_medicalRecordType);
                
                var medicalRecordNumberFormatterService = medicalRecordNumberInformationService.MedicalRecordNumberFormatterService;

                // This flag is set before streaming starts, so LoadAsync is blocked until the loop
                // finishes. It is reset when the load ends, whether it completes, breaks for logoff, or fails.
                _isLoadingInBackground = true;

                // Overviews arrive as an async stream, so rows can be shown before the whole set
                // has loaded.
                var asyncItems = _patientOverviewLoadService.LoadAsync(patientIds, chunkSize, cancellationToken);

                await foreach (var item in asyncItems) {
                    // A cancellation throws here and is caught below, which leaves the rows
                    // already shown in place.
                    cancellationToken.ThrowIfCancellationRequested();
                        
                    // During logoff the loop stops, but rows already received are still displayed
                    // after the loop.
                    if (IsReadyToLogoff)
                        break;

                    dxData.Add(item);
                    loaded++;
                    //Display result for first patient as soon as possible to speed up patient selection
                    if (loaded == 1) {
                        // Focusing the first row as soon as one arrives lets its details load
                        // early.
                        PatientFocusedRowHandle = 0;
                    }
                    if (loaded % chunkSize == 0) {
                        // With 250 patients, chunks are shown at 100 and 200, and the last 50
                        // after the loop with `loaded` at 250. With exactly 200, the final call
                        // gets an empty buffer.
                        DisplayLoadedDataChunk(medicalRecordNumberFormatterService, dxData, loaded, patientIds.Count);
                        dxData.Clear();
                        // The waiting state is cleared only once `Data` holds at least one row.
                        if (Data?.Any() == true) { //if at least one data set has been added, waiting status can be dropped
                            IsWaiting = false;
                        }
                    }
                }
                
                // The flag is cleared before the last chunk is displayed.
                _isLoadingInBackground = false;
                
                // Flushes the remaining rows and reports the final count against the requested
                // total.
                DisplayLoadedDataChunk(medicalRecordNumberFormatterService, dxData, loaded, patientIds.Count);

            } catch (OperationCanceledException oce) {
                // Cancellation is expected, so it is logged on debug level only
                _logger.Debug(oce, "LoadPatientOverviewInBackground canceled");
            }
            catch (Exception ex) {
                // Other failures are logged and rethrown. The `finally` block still clears the
                // flag, so later loads are not blocked.
                _logger.Error(ex, "LoadPatientOverviewInBackground failed");
                throw;
            }
            finally {
                // This runs on every exit path, including cancellation, logoff and failure.
                _isLoadingInBackground = false;
            }
        }
    }
}
