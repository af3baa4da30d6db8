/*
 * Keeps the patient list view model in step with its own state and with the patient's tests. When
 * a test's selection changes, other tests that share its sequence or group are given the same
 * selection, and separate helpers mark the tests that share a group or sequence with the selected
 * test. For a chosen test, it builds a test viewer and a test settings viewer inside a short-lived
 * lifetime scope, starts both with a shared context, and only then publishes them to
 * TestViewerHost and TestSettingsViewerHost. Its own property changes trigger a list refresh or a
 * delayed test load through a watchdog timer, and loaded patient chunks are added to Data under
 * _syncLock while the progress value is updated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using QuareVel.ANNA.Dto.PatientManagement.Results;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.Timer.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using Exception = System.Exception;
using MessageBoxButton = System.Windows.MessageBoxButton;
using Forms = System.Windows.Forms;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    /// <summary>
    /// A view model for the patient list view.
    /// </summary>
    public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
    {
        #region Private Methods

        /// <summary>
        /// Called when a patient test list view item model property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnPatientTestListViewItemModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var changedItemModel = sender as PatientTestListViewItemModel;
            // Only IsSelected changes coming from a PatientTestListViewItemModel go further; any
            // other sender or property is ignored.
            if (changedItemModel == null || e?.PropertyName != nameof(PatientTestListViewItemModel.IsSelected))
                return;

            // Linked selection is opt-in, so with SelectLinkedTests off only the clicked test
            // changes.
            if (!SelectLinkedTests)
                return;

            // Gathers the other tests in CurrentPatient with the same SequenceId, leaving out the
            // changed item itself. If the changed item has no SequenceId the list is empty.
            // Example: A, B and C have sequences 7, 7 and 9, so selecting A also selects B but not
            // C.
            var linkedPatientTestListViewItemModels = CurrentPatient?.PatientTests?.Where(
                itemModel => itemModel != null && itemModel != changedItemModel &&
                        itemModel.SequenceId.HasValue && changedItemModel.SequenceId.HasValue &&
                        itemModel.SequenceId == changedItemModel.SequenceId).ToList();

            if (linkedPatientTestListViewItemModels != null && linkedPatientTestListViewItemModels.Any())
            {
                foreach (var linkedPatientTestListViewItemModel in linkedPatientTestListViewItemModels)
                {
                    if (linkedPatientTestListViewItemModel != null)
                    {
                        linkedPatientTestListViewItemModel.IsSelected = changedItemModel.IsSelected;
                    }
                }
            }

            // Every other test sharing the GroupId gets its selection changed here.
            var belongToGroupPatientTestListViewItemModels = CurrentPatient?.PatientTests?.Where(
                itemModel => itemModel != null && itemModel != changedItemModel &&
                        itemModel.GroupId.HasValue && changedItemModel.GroupId.HasValue &&
                        itemModel.GroupId == changedItemModel.GroupId).ToList();

            // This step runs whether or not any sequence partners were found. It is skipped only
            // when CurrentPatient or its test list is null, because ToList never returns null.
            if (belongToGroupPatientTestListViewItemModels != null)
            {
                foreach (var belongToGroupPatientTestListViewItemModel in belongToGroupPatientTestListViewItemModels)
                    belongToGroupPatientTestListViewItemModel.IsSelected = changedItemModel.IsSelected;
            }
        }

        /// <summary>
        /// Sets the show test viewer.
        /// </summary>
        /// <param name="testItemModel">The test item model.</param>
        private void SetShowTestViewer(PatientTestListViewItemModel testItemModel)
        {
            // Both hosts are cleared first, so an early return or a failure further down leaves no
            // viewer from an earlier test on screen.
            if (TestViewerHost != null)
                TestViewerHost = null;

            if (TestSettingsViewerHost != null)
                TestSettingsViewerHost = null;

            // A test with no type signature has no viewer to create, so both hosts stay empty.
            if (testItemModel?.TestTypeSignature == null)
                return;

            // The scope is disposed in the finally block on every path, including the early
            // returns inside the try.
            var lifetimeScope = _lifetimeScopeService.CreateLifetimeScope(nameof(SetShowTestViewer));

            ITestViewer testViewerHost = null;
            ITestSettingsViewer testSettingsViewerHost = null;

            try
            {
                FrameworkElement testViewerHostView = null;
                // If no creation service can be resolved, the test viewer view stays null. The
                // context is still built and the settings viewer can still appear on its own.
                if (lifetimeScope.IsResolvable<IProvideTestViewerCreationService>())
                {
                    var testTypeSignature = testItemModel.TestTypeSignature.Value;
                    var testViewerCreationService = lifetimeScope.Resolve<IProvideTestViewerCreationService>();

                    // A null viewer returns at once, leaving both hosts cleared; the finally block
                    // still disposes the scope.
                    testViewerHost = testViewerCreationService.Create(testTypeSignature);
                    if (testViewerHost == null)
                        return;

                    // A WPF UserControl is shown as it is, while a WinForms UserControl is docked
                    // to fill and wrapped in a WindowsFormsHost. A viewer of any other type leaves
                    // the view null, but its start operation still runs.
                    if (testViewerHost is UserControl testViewerHostAsUserControl)
                    {
                        testViewerHostView = testViewerHostAsUserControl;
                    }
                    else if (testViewerHost is Forms.UserControl testViewerHostAsForm)
                    {
                        testViewerHostAsForm.Dock = Forms.DockStyle.Fill;

                        var host =
                            new Forms.Integration.WindowsFormsHost
                            {
                                Child = testViewerHostAsForm
                            };

                        testViewerHostView = host;
                    }
                }

                UserControl testSettingsViewerHostView = null;

                if (lifetimeScope.IsResolvable<ITestSettingsViewer>())
                {
                    // Only a settings viewer that is a WPF UserControl becomes a visible view.
                    testSettingsViewerHost = lifetimeScope.ResolveOrFactoryDefault<ITestSettingsViewer>();
                    if (testSettingsViewerHost is UserControl testSettingsViewerHostAsUserControl)
                    {
                        testSettingsViewerHostView = testSettingsViewerHostAsUserControl;
                    }
                }

                // If TestId is null, Id gets a fresh Guid and TestDetailId gets Guid.Empty.
                var audiologyTestInformation =
                    new AudiologyTestInformation
                    {
                        Id = testItemModel.TestId ?? Guid.NewGuid(),
                        TestDetailId = testItemModel.TestId ?? Guid.Empty,
                        ETestObject = testItemModel.Ear,
                        TestRawData = testItemModel.TestRawData,
                        TestRawDataSerializerId = testItemModel.TestRawDataSerializerId,
                    };

                // The binaural partner is the test in CurrentPatient whose TestId equals this
                // item's BinauralTestId. When BinauralTestId is null, no item matches.
                var testItemModelForBinaural =
                    CurrentPatient?.PatientTests?.FirstOrDefault(item => item != null && testItemModel.BinauralTestId.HasValue && item.TestId == testItemModel.BinauralTestId);

                AudiologyTestInformation binauralAudiologyTestInformation = null;
                if (testItemModelForBinaural != null)
                {
                    binauralAudiologyTestInformation =
                        new AudiologyTestInformation
                        {
                            TestDetailId = testItemModel.BinauralTestId ?? Guid.Empty,
                            // Connection TestItem to TestDetail
                            BinauralTestDetailId = testItemModel.TestId,
                            ETestObject = testItemModelForBinaural.Ear,
                            TestRawData = testItemModelForBinaural.TestRawData,
                            TestRawDataSerializerId = testItemModelForBinaural.TestRawDataSerializerId,
                        };
                }

                // The primary test always comes first, followed by its binaural partner when one
                // was found.
                var audiologyTests = binauralAudiologyTestInformation != null ?
                    new[] { audiologyTestInformation, binauralAudiologyTestInformation } :
                    new[] { audiologyTestInformation };

                var testViewerContextService = lifetimeScope.Resolve<ICreateTestViewerContextService>();
                var testViewerContext = testViewerContextService.Create();
                // Patient details come from SelectedPatient, while the test list above comes from
                // CurrentPatient.
                testViewerContext.PatientDoB = SelectedPatient?.PatientDateOfBirth;
                testViewerContext.PatientInformation = SelectedPatient?.PatientSummary;
                testViewerContext.AudiologyTests = audiologyTests;
                testViewerContext.PrimaryAudiologyTestId = testItemModel.TestId;

                // A viewer without IProvideStartOperation is shown without being started.
                if (testViewerHost is IProvideStartOperation testViewerStartOperationProvision)
                {
                    try
                    {
                        testViewerStartOperationProvision?.Start(testViewerContext);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, $"Failure while starting test viewer of type '{testViewerHost.GetType().Name}'");
                        MessageBoxService.Show(StringResources.PatientListViewModel_SetShowTestViewer_OpenTestViewerFailure, StringResources.Patient_NavigationBarItemModel_Tests_Caption, MessageBoxButton.OK);

                        // If the viewer fails to start, the error is logged and reported, and the
                        // method returns before either host is assigned, so nothing is shown.
                        return;
                    }
                }

                if (testSettingsViewerHost != null)
                {
                    try
                    {
                        if (testSettingsViewerHost is IProvideStartOperation testSettingsViewerStartOperationProvision)
                            testSettingsViewerStartOperationProvision?.Start(testViewerContext);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, $"Failure while starting test settings viewer of type '{testSettingsViewerHost.GetType().Name}'");
                        // If the settings viewer fails to start, only the settings view is
                        // dropped; the test viewer is still shown.
                        testSettingsViewerHostView = null;
                    }
                }

                // The hosts are published only after both start steps, so the UI never shows a
                // viewer that has not finished starting.
                TestViewerHost = testViewerHostView;
                TestSettingsViewerHost = testSettingsViewerHostView;
            }
            catch (Exception e)
            {
                // Any other failure, such as a resolve or creation error, is logged and reported
                // with the same message as a failed start.
                _logger.Error(e, $"Failure while showing viewer for test with ID \"{testItemModel.TestId}\".");
                MessageBoxService.Show(StringResources.PatientListViewModel_SetShowTestViewer_OpenTestViewerFailure, StringResources.Patient_NavigationBarItemModel_Tests_Caption, MessageBoxButton.OK);
            }
            finally
            {
                lifetimeScope.Dispose();
            }
        }

        /// <summary>
        /// Sets the show selected test group marker.
        /// </summary>
        private void SetShowSelectedTestGroupMarker(PatientTestListViewItemModel value)
        {
            // A null selection leaves the existing group markers untouched.
            if (value == null)
                return;

            // Clears every group marker first, so only the new selection's group ends up marked.
            var markerTestListViewItemModels = SelectedPatient?.PatientTests?.Where(
                t => t?.ShowGroupMarker ?? false) ?? Array.Empty<PatientTestListViewItemModel>();
            foreach (var t in markerTestListViewItemModels)
            {
                if (t != null)
                    t.ShowGroupMarker = false;
            }

            if (!value.GroupId.HasValue)
                return;

            var groupTestListViewItemModels = SelectedPatient?.PatientTests?.Where(
                t => t?.GroupId == value.GroupId)?.ToArray() ?? Array.Empty<PatientTestListViewItemModel>();
            // A group with a single member is not marked. Example: groups 3, 3 and 5; selecting
            // either test in group 3 marks both, while selecting the test in group 5 marks none.
            if (groupTestListViewItemModels.Length <= 1)
                return;

            foreach (var t in groupTestListViewItemModels)
            {
                if (t != null)
                    t.ShowGroupMarker = true;
            }
        }

        /// <summary>
        /// Sets the show selected test sequence marker.
        /// </summary>
        private void SetShowSelectedTestSequenceMarker(PatientTestListViewItemModel value)
        {
            // Works like the group marker, but uses SequenceId and ShowTestSequenceMarker.
            if (value == null)
                return;

            var markerTestListViewItemModels = SelectedPatient?.PatientTests?.Where(
                t => t?.ShowTestSequenceMarker ?? false) ?? Array.Empty<PatientTestListViewItemModel>();
            foreach (var t in markerTestListViewItemModels)
            {
                if (t != null)
                    t.ShowTestSequenceMarker = false;
            }

            if (!value.SequenceId.HasValue)
                return;

            var sequenceTestListViewItemModels = SelectedPatient?.PatientTests?.Where(
                t => t?.SequenceId == value.SequenceId)?.ToArray() ?? Array.Empty<PatientTestListViewItemModel>();
            // A sequence with only the selected test in it gets no marker.
            if (sequenceTestListViewItemModels.Length <= 1)
                return;

            foreach (var t in sequenceTestListViewItemModels)
            {
                if (t != null)
                    t.ShowTestSequenceMarker = true;
            }
        }

        /// <summary>
        /// Gets the translation or default.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="languageCode">The language code.</param>
        /// <param name="fallbackLanguageCode">The fallback language code.</param>
        /// <returns>The translation.</returns>
        private string GetTranslationOrDefault(IDictionary<string, string> dictionary, string languageCode, string fallbackLanguageCode)
        {
            // The language is tried first, then the fallback, then the first value in the
            // dictionary's own order. An entry that is present but blank is passed over. Example:
            // for {"de": "", "en": "Hi"} with "de" and fallback "en", the result is "Hi".
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (string.IsNullOrWhiteSpace(languageCode))
                throw new ArgumentNullException(nameof(languageCode));

            if (dictionary.ContainsKey(languageCode) && !string.IsNullOrWhiteSpace(dictionary[languageCode]))
                return dictionary[languageCode];

            if (dictionary.ContainsKey(fallbackLanguageCode) && !string.IsNullOrWhiteSpace(dictionary[fallbackLanguageCode]))
                return dictionary[fallbackLanguageCode];

            // This last resort may itself be blank, and it is null when the dictionary is empty.
            return dictionary.Values.FirstOrDefault();
        }

        /// <summary>
        /// Determines whether the additional tag data is exportable.
        /// </summary>
        /// <param name="additionalTagDataTypeSignature">The additional tag data type signature.</param>
        /// <param name="additionalTagData">The additional tag data.</param>
        /// <returns>Yes or no.</returns>
        private bool IsAdditionalTagDataExportable(Guid? additionalTagDataTypeSignature, byte[] additionalTagData)
        {
            // Both a type signature and a non-null byte array are required; an empty array still
            // counts as exportable.
            if (!additionalTagDataTypeSignature.HasValue || additionalTagData == null)
                return false;

            return true;
        }

        /// <summary>
        /// Own property changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnOwnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Once logoff preparation has begun, property changes no longer start refreshes or
            // test loads.
            if (IsReadyToLogoff || string.IsNullOrEmpty(e?.PropertyName))
                return;

            if (e.PropertyName.Equals(nameof(SelectedSearchOption)) ||
                e.PropertyName.Equals(nameof(IncludePatientsInWorklist)))
            {
                // A change to the search option or to the worklist inclusion reloads the list
                // through Refresh.
                Refresh();
            }
            else if (e.PropertyName.Equals(nameof(CurrentPatient)))
            {
                // When CurrentPatient changes, the existing watchdog is restarted rather than a
                // new one being created.
                if (_currentPatientTestLoadWatchDogTimer != null)
                {
                    _currentPatientTestLoadWatchDogTimer.Restart();
                }
                else
                {
                    // The first change creates the watchdog. Its callback reads CurrentPatient
                    // only when it fires, so it loads whichever patient is current at that time.
                    _currentPatientTestLoadWatchDogTimer = _watchdogFactoryService.Create(
                        CurrentPatientTestLoadDelayMs,
                        () => LoadPatientTestsAsync(CurrentPatient?.PatientId),
                        true,
                        false);

                    _currentPatientTestLoadWatchDogTimer.Activate();
                }
            }
        }

        /// <summary>
        /// Turns one chunk of screening overviews into list item models, adds them to Data, and
        /// then updates the incomplete count and the load progress. currentIteration counts the
        /// chunks loaded so far out of patientIdCount.
        /// </summary>
        private void DisplayLoadedDataChunk(
            IMedicalRecordNumberFormatterService medicalRecordNumberFormatterService,
            List<DtoPatientScreeningOverview> dtoPatientChunkList, int currentIteration, int patientIdCount)
        {
            // The item models are built before the lock is taken, so the lock is held only while
            // Data is changed.
            var patientTestListViewItemModelChunkList = dtoPatientChunkList.Select(dtoPatient => new PatientListViewItemModel(_patientIdSelectionService, _patientScreeningOverviewSummaryService, medicalRecordNumberFormatterService, dtoPatient)).ToList();
            lock (_syncLock)
            {
                foreach (var sortedTestResult in patientTestListViewItemModelChunkList)
                {
                    // If logoff begins partway through, the rest of the chunk is dropped.
                    if (IsReadyToLogoff)
                    {
                        break;
                    }
                    Data?.Add(sortedTestResult);
                }
            }

            // The incomplete count is announced once per chunk, not once per patient.
            RaisePropertiesChanged(nameof(PatientIncompleteCount));

            // The cast makes this a floating-point division. Example: 3 of 12 gives 25, where
            // integer division would give 0.
            ProgressValue = (double)currentIteration / patientIdCount * 100;
        }

        #endregion
    }
}
