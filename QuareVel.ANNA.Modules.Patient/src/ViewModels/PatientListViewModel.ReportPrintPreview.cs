/*
 * Builds the parameter set for a patient report and opens it in a print preview dialog. The report
 * is picked by id from the report provider. The current patient's record and comments are loaded
 * through services resolved from a lifetime scope. For the three hearing screening result reports,
 * the patient's tests and their comments are added as a further parameter. The scope is disposed
 * before the preview is shown, so the preview works only from values already placed in the
 * parameter set; missing data ends the method quietly, while exceptions are logged and shown to
 * the user in a message box.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using QuareVel.ANNA.Modules.Contracts.Patient;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.UserManagement;
using QuareVel.Extensions.Contracts.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts;
using QuareVel.Messaging.Contracts;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.TestViewer.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.ParameterSets;
using IPatientTypePredicateService = QuareVel.ANNA.Modules.Contracts.Patient.Services.IPatientTypePredicateService;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    public partial class PatientListViewModel
    {
        #region Methods

        /// <summary>
        /// Opens the report print preview.
        /// </summary>
        /// <param name="reportId">The report identifier.</param>
        private async Task OpenReportPrintPreview(Guid reportId)
        {
            // No cancellation is offered; every load and the preview call get this same token,
            // which is never cancelled.
            var cancellationToken = CancellationToken.None;
            // Without a current patient that has an id there is nothing to report on, so the
            // method returns without any message.
            if (this.CurrentPatient?.PatientId == null)
            {
                return;
            }

            // If the provider service is null, the null-conditional operator skips both Get and
            // FirstOrDefault and yields null, which the next check treats like an unknown report
            // id.
            var reportInformation =
                this._reportProviderService
                    ?.Get()
                    .FirstOrDefault(info => info.Id == reportId);
            // An id not found among the provided reports ends the method here, before either try
            // block, so the user sees no error.
            if (reportInformation == null)
            {
                return;
            }

            try
            {
                // The report information entry is always added; the patient entry and the test
                // entry below are keyed by other signatures, and the test entry is added only for
                // the report kinds that need it.
                var reportParameterSet = new ObjectParameterSet();
                reportParameterSet.Add(
                    Signatures.ReportParameterReportInformation,
                    this._reportParameterCreationService.Create(
                        Signatures.ReportParameterReportInformation,
                        reportInformation));

                // The scope is named after this method and disposed when the using block ends, so
                // the services resolved from it are used only while data is loaded.
                using (var lifetimeScope =
                       this._lifetimeScopeService.CreateLifetimeScope(nameof(OpenReportPrintPreview)))
                {
                    var loadPatientService =
                        lifetimeScope.Resolve<ILoadDtoPatientInformationService>();
                    // Only the current patient's id is passed, and only the first returned entity
                    // is used below.
                    var loadPatientInfoResult =
                        await loadPatientService.LoadByIdsAsync(
                            patientIds: new[] { this.CurrentPatient.PatientId.Value },
                            cancellationToken);
                    // A failed load or an empty result returns from inside the using block; the
                    // scope is still disposed, but the user gets no message.
                    if (!loadPatientInfoResult.IsOperationSuccessful ||
                        loadPatientInfoResult.Entities.FirstOrDefault() == null)
                    {
                        return;
                    }

                    DtoPatientInformation patientInformation = loadPatientInfoResult.Entities.First();

                    var loadFreeTextService =
                        lifetimeScope.Resolve<ILoadFreeTextCommentListService>();
                    var loadPredefinedCommentsService =
                        lifetimeScope.Resolve<
                            ILoadPredefinedCommentAssociationListService>();

                    // These stay null when the loaded record has no patient id, and are then
                    // handed to the report as null rather than as empty sequences.
                    IEnumerable<FreeTextComment> freeTextComments = null;
                    IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations = null;

                    // Both kinds of comment are loaded with the patient's id as the reference id,
                    // free text first; only the Entities of each result are read, not its success
                    // flag.
                    if (patientInformation.Patient?.Id is not null)
                    {
                        var freeTextResult =
                            await loadFreeTextService.LoadByReferenceIdsAsync(
                                referenceIds: new[]
                                {
                                    patientInformation.Patient.Id
                                },
                                cancellationToken);
                        freeTextComments = freeTextResult.Entities;

                        var predefinedResult =
                            await loadPredefinedCommentsService.LoadByReferenceIdsAsync(
                                referenceIds: new[]
                                {
                                    patientInformation.Patient
                                       .Id
                                },
                                cancellationToken);
                        predefinedCommentAssociations = predefinedResult.Entities;
                    }

                    // The patient value is a nested tuple: the loaded patient record paired with
                    // the pair of free text and predefined comment lists.
                    reportParameterSet.Add(Signatures.ReportParameterPatient,
                        this._reportParameterCreationService.Create(
                            Signatures.ReportParameterPatients,
                            (patientInformation, (freeTextComments, predefinedCommentAssociations)))
                    );

                    // Only these three report ids get test data; any other report is previewed
                    // with just the report information and patient entries.
                    if (reportId == Signatures.PatientHearingScreeningResultBasicReport)
                    {
                        // A null test list becomes an empty array, so the Any check below skips
                        // the test entry instead of failing.
                        PatientTestListViewItemModel[] tests = this.CurrentPatient
                                                                   ?.PatientTests?.ToArray() ??
                                                               Array.Empty<PatientTestListViewItemModel>();

                        if (tests.Any())
                        {
                            // The basic report takes every test of the patient, selected or not,
                            // ordered so a test with a later TestDate comes before an earlier one;
                            // its value is a plain list with no comments attached.
                            List<AudiologyTestInformation> audiogramList =
                                tests.Where(t => t != null)
                                     .Select(t => t.AudiologyTestInformation)
                                     .OrderByDescending(ati => ati.TestDate)
                                     .ToList();
                            reportParameterSet.Add(
                                Signatures.ReportParameterSelectedAudiologyTestDictionary,
                                this._reportParameterCreationService.Create(
                                    Signatures.ReportParameterAudiologyTestInformationList,
                                    audiogramList)
                            );
                        }
                    }
                    else if (reportId == Signatures.PatientHearingScreeningResultDetailReport)
                    {
                        // The comparer is built from a lambda that treats two tests as equal when
                        // their AdaptiveTestProcedureId matches; Distinct below uses it, so tests
                        // sharing a procedure id count as duplicates.
                        var comparer = this._enumerableService
                                           .CreateComparerForElements<PatientTestListViewItemModel>(
                                               Array.Empty<PatientTestListViewItemModel>(),
                                               (element, second)
                                                   => element.AudiologyTestInformation
                                                       .AdaptiveTestProcedureId ==
                                                      second.AudiologyTestInformation
                                                          .AdaptiveTestProcedureId);

                        // Sequence tests are taken whether or not they are selected in the list.
                        var audiogramTests = this.CurrentPatient.PatientTests?.Where(test =>
                                                     test.AudiologyTestInformation
                                                         .IsSequenceTest)
                                                 .Distinct(comparer)
                                                 .ToList();
                        // When at least one sequence test exists, the user's selection is ignored
                        // for this report.
                        bool isSequenceTest = audiogramTests?.Any() ?? false;

                        // A second comparer with the same procedure id rule is used for the
                        // selected tests.
                        var comparerPatientTests =
                            this._enumerableService
                                .CreateComparerForElements<PatientTestListViewItemModel>(
                                    Array.Empty<
                                        PatientTestListViewItemModel>(),
                                    (element, second)
                                        => element.AudiologyTestInformation
                                            .AdaptiveTestProcedureId ==
                                           second.AudiologyTestInformation
                                               .AdaptiveTestProcedureId);

                        bool isBinauralTest = false;
                        // Only when there are no sequence tests does the report fall back to the
                        // selected tests, again de-duplicated by procedure id.
                        if (!isSequenceTest)
                        {
                            audiogramTests = this.CurrentPatient.PatientTests?.Where(test =>
                                    test?.IsSelected ?? false)
                                .Distinct(comparerPatientTests)
                                .ToList();
                            isBinauralTest = audiogramTests?.Any() ?? false;
                        }

                        // If neither path yields a test, no test entry is added and the detail
                        // report gets only the report and patient entries.
                        if (audiogramTests != null && audiogramTests.Any())
                        {
                            // Each test is wrapped in its own one-element array, and each array
                            // becomes a separate dictionary key below.
                            List<AudiologyTestInformation[]> audiogramList = audiogramTests
                                .Where(t => t != null)
                                .Select(t => new[] { t.AudiologyTestInformation })
                                .ToList();

                            IEnumerable<AudiologyTestInformation[]>? filteredAudiogramList =
                                audiogramList.Where(t => t != null);

                            // All test detail ids go into one list, so each kind of comment is
                            // loaded with a single call covering every test.
                            var testDetailIds = filteredAudiogramList.SelectMany(test => test
                                    .Where(t => t != null)
                                    .Select(t => t
                                        .TestDetailId)).ToList();

                            var freeTextResult = await loadFreeTextService.LoadByReferenceIdsAsync(
                                referenceIds: testDetailIds,
                                cancellationToken);
                            var testFreeTextComments = freeTextResult.Entities;

                            var predefinedResult =
                                await loadPredefinedCommentsService.LoadByReferenceIdsAsync(
                                    referenceIds: testDetailIds,
                                    cancellationToken);
                            var testPredefinedCommentAssociations = predefinedResult.Entities;

                            // Every key maps to the same pair of collections, which holds the
                            // comments of all listed tests, not only its own: with tests A and B,
                            // both keys get the comments loaded for A and B. Arrays compare by
                            // reference, so keys never collide even when two hold equal test
                            // information. The filtered query is enumerated again here, and it
                            // yields the same arrays because the list already holds them.
                            Dictionary<AudiologyTestInformation[], (
                                IEnumerable<FreeTextComment> comments,
                                IEnumerable<PredefinedCommentAssociation> associations)> audiogramDatas
                                = filteredAudiogramList.ToDictionary(tests => tests, tests =>
                                {
                                    return (testFreeTextComments, testPredefinedCommentAssociations);
                                });

                            // The dictionary is stored under the same key the basic report uses
                            // for its plain list, so the value type under that key depends on the
                            // report id.
                            reportParameterSet.Add(
                                Signatures.ReportParameterSelectedAudiologyTestDictionary,
                                this._reportParameterCreationService.Create(
                                    Signatures.ReportParameterAudiologyTestInformationList,
                                    audiogramDatas));
                        }
                    }
                    else if (reportId == Signatures.PatientHearingScreeningResultSideBySideReport)
                    {
                        // The side-by-side report uses only the selected tests, de-duplicated by
                        // procedure id, and does not look for sequence tests.
                        var comparer = this._enumerableService
                                           .CreateComparerForElements<PatientTestListViewItemModel>(
                                               Array.Empty<PatientTestListViewItemModel>(),
                                               (element, second)
                                                   => element.AudiologyTestInformation
                                                       .AdaptiveTestProcedureId ==
                                                      second.AudiologyTestInformation
                                                          .AdaptiveTestProcedureId);

                        // A null test list leaves this null, and the null-aware Any check below
                        // then skips the test entry.
                        var binauralTests = this.CurrentPatient.PatientTests?.Where(test =>
                                                    test?.IsSelected ?? false)
                                                .Distinct(comparer)
                                                .ToList();

                        if (binauralTests?.Any() ?? false)
                        {
                            // From here on the steps match the detail report: one-element arrays,
                            // one comment load per kind for all test detail ids, and one shared
                            // comment pair for every key.
                            List<AudiologyTestInformation[]> audiogramList = binauralTests.Where(t => t != null)
                                                    .Select(t => new[] { t.AudiologyTestInformation })
                                                    .ToList();

                            IEnumerable<AudiologyTestInformation[]>? filteredAudiogramList =
                                audiogramList.Where(t => t != null);

                            // The test detail ids are gathered in order of the selected tests; a
                            // selected test with no test information would contribute nothing,
                            // since null entries are filtered out.
                            var testDetailIds = filteredAudiogramList.SelectMany(test => test
                                    .Where(d => d != null)
                                    .Select(t => t
                                        .TestDetailId))
                                .ToList();

                            var freeTextResult = await loadFreeTextService.LoadByReferenceIdsAsync(
                                referenceIds: testDetailIds,
                                cancellationToken);
                            var testFreeTextComments = freeTextResult.Entities;

                            var predefinedResult =
                                await loadPredefinedCommentsService.LoadByReferenceIdsAsync(
                                    referenceIds: testDetailIds,
                                    cancellationToken);
                            var testPredefinedCommentAssociations = predefinedResult.Entities;

                            // As in the detail report, each single-test array is a key whose value
                            // holds the comments of all selected tests together.
                            Dictionary<AudiologyTestInformation[], (
                                IEnumerable<FreeTextComment> comments,
                                IEnumerable<PredefinedCommentAssociation> associations)> audiogramDatas
                                = filteredAudiogramList.ToDictionary(tests => tests, tests =>
                                {
                                    return (testFreeTextComments, testPredefinedCommentAssociations);
                                });

                            reportParameterSet.Add(
                                Signatures.ReportParameterSelectedAudiologyTestDictionary,
                                this._reportParameterCreationService.Create(
                                    Signatures.ReportParameterAudiologyTestInformationList,
                                    audiogramDatas));
                        }
                    }
                }

                // The preview is shown after the scope has been disposed and is awaited, so the
                // method finishes only when the preview call completes. Its own try block keeps
                // preview failures apart from failures while building the parameters.
                try
                {
                    await this._printPreviewService.ShowPreviewDialogAsync(reportParameterSet, cancellationToken);
                }
                catch (Exception e)
                {
                    // Both catch blocks show the same message box text and caption; only the log
                    // message tells a preview failure from a generation failure.
                    this._logger.Error(e, "Failure while loading print preview");

                    this.MessageBoxService.Show(
                        Resources.StringResources.PatientBrowser_OpenReportPrintPreview_Error_MessageBox_Text,
                        Resources.StringResources.PatientBrowser_OpenReportPrintPreview_Error_MessageBox_Caption,
                        System.Windows.MessageBoxButton.OK);
                }
            }
            catch (Exception e)
            {
                // Reached for exceptions while creating parameters, resolving services or loading
                // data; exceptions from the preview dialog are handled by the inner catch and do
                // not arrive here.
                this._logger.Error(e, "Failure while generating report");

                this.MessageBoxService.Show(
                    Resources.StringResources.PatientBrowser_OpenReportPrintPreview_Error_MessageBox_Text,
                    Resources.StringResources.PatientBrowser_OpenReportPrintPreview_Error_MessageBox_Caption,
                    System.Windows.MessageBoxButton.OK);
            }
        }

        #endregion
    }

}
