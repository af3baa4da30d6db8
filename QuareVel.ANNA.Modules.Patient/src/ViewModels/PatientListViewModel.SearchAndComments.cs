/*
 * Handles patient search and adding comments to tests for the patient list view model.
 * SearchPatient empties Data under _syncLock and runs a synchronous search with the fields of
 * PatientSearchItem. It then hands the distinct hits to LoadPatientOverviewInBackground with a
 * token from a new source stored in _cancellationTokenSource. AddTestComment saves either a
 * free-text comment or a predefined-comment link for _selectedTest, then appends a matching list
 * item to that test's AdditionalTestData. Both methods are async void, set IsWaiting during the
 * work, catch every exception themselves and reset IsWaiting in finally.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;

using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;

using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.CommentManagement.Model;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

using UiStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;

namespace QuareVel.ANNA.Modules.Patient.ViewModels;

public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
{
    #region Methods

    #region PatientSearch

    /// <summary>
    /// The attribute exposes this method as a DevExpress command; UseCommandManager lets WPF's
    /// CommandManager trigger the requery of its can-execute state.
    /// </summary>
    [Command(UseCommandManager = true)]
    public async void SearchPatient()
    {
        // Data is cleared before the availability checks, so the list empties even when no search
        // runs.
        lock (_syncLock) Data?.Clear();

        if (IsSearchPatientsAvailable() && PatientSearchItem != null)
        {
            IsWaiting = true;

            try
            {
                // The source is kept in the field while loading is awaited; the using block
                // disposes it when loading ends, and finally sets the field back to null.
                _cancellationTokenSource = new CancellationTokenSource();
                using (_cancellationTokenSource)
                {
                    var cancellationToken = _cancellationTokenSource.Token;

                    // This call is synchronous and runs before any await; an unsuccessful result
                    // leaves the list empty and shows no message.
                    var result = _patientSearchService.SearchByOverviewFields(
                        PatientSearchItem.PatientRecordNumber,
                        PatientSearchItem.LastName,
                        PatientSearchItem.FirstName,
                        PatientSearchItem.DoB, 
                        PatientSearchItem.TestDate,
                        PatientSearchItem.TestResult,
                        PatientSearchItem.RiskPatientsOnly,
                        IncludePatientsInWorklist);

                    if (result.IsOperationSuccessful)
                    {
                        // ToHashSet drops duplicate values under their default equality before
                        // loading.
                        var patients = result.Values.ToHashSet();
                        if (patients.Any()) await LoadPatientOverviewInBackground(patients, cancellationToken);
                        else
                        {
                            // With no hits no loading runs, so progress is set straight to its end
                            // value of 100.
                            ProgressValue = 100;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged here; the user sees an empty list and IsWaiting is reset.
                _logger.Error(exception);
            }
            finally
            {
                IsWaiting = false;
                _cancellationTokenSource = null;
            }
        }
    }
    #endregion

    #region TestComments

    public async void AddTestComment()
    {
        // Without a selected test or a test id, nothing is saved and no dialog is shown.
        if (_selectedTest?.TestId == null)
        {
            return;
        }

        // The confirmation is asked only when SaveConfirmation is true; answering No returns
        // before IsWaiting is set.
        if (_dataConfirmationSystemConfiguration?.SaveConfirmation == true
            && MessageBoxService.Show(StringResources.Patient_AddTestComment_Confirm_MessageBox_Text, StringResources.Patient_AddTestComment_MessageBox_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
        {
            return;
        }

        try
        {
            IsWaiting = true;
            _cancellationTokenSource = new CancellationTokenSource();

            var testId = _selectedTest.TestId.Value;

            // Free text takes precedence: when both text and a predefined id are set, only the
            // free-text comment is saved.
            if (!string.IsNullOrEmpty(NewCommentText))
            {
                var freeTextComment = new FreeTextComment
                {
                    Id = Guid.NewGuid(),
                    ReferenceId = testId,
                    AudiologyTestInformationId = testId,
                    Text = NewCommentText
                };
                // The creation date is set through the Comment type, so the value is assigned as
                // declared on that base class.
                freeTextComment.UserAccountId = _currentUser?.UserId;
                ((Comment)freeTextComment).CreationDate = _dateTimeProviderService.Now;

                var result = await _addFreeTextCommentService.AddAsync(freeTextComment, _cancellationTokenSource.Token);

                if (!result.IsOperationSuccessful)
                {
                    // Takes the first message provider of the patient-management category; a
                    // missing MessageId is looked up as 0, and with no provider or text the
                    // generic store-failure text is shown.
                    var message = _messageInformationProviders
                                      .FirstOrDefault(x => x?.MessageCategoryId == PatientManagementMessageIds.CategoryId)
                                      ?.GetMessageTextOrDefault(result.MessageId.GetValueOrDefault(), null)
                                  ?? UiStringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                    MessageBoxService.Show(message, StringResources.Patient_AddTestComment_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // The list item is built from the local values, so the test shows the new comment
                // without reloading.
                var commentModel = new PatientTestCommentListItemModel(freeTextComment.Id, null, freeTextComment.Text, _currentUser?.UserFullName, ((Comment)freeTextComment).CreationDate, null);
                var additionalTestData = new AdditionalTestData { Type = AdditionalTestDataType.TestComment, TestComment = commentModel };

                // Union skips an item equal to one already present; if AdditionalTestData is null
                // the result stays null and the item is not added.
                _selectedTest.AdditionalTestData = _selectedTest.AdditionalTestData?.Union(new[] { additionalTestData }).ToList();
            }
            else if (NewCommentPredefinedCommentId.HasValue)
            {
                var predefinedCommentAssociation = new PredefinedCommentAssociation { AssociationId = Guid.NewGuid() };
                predefinedCommentAssociation.UserAccountId = _currentUser?.UserId;
                predefinedCommentAssociation.ReferenceId = testId;
                predefinedCommentAssociation.AudiologyTestInformationId = testId;
                predefinedCommentAssociation.CreationDate = _dateTimeProviderService.Now;
                predefinedCommentAssociation.PredefinedCommentId = NewCommentPredefinedCommentId.Value;

                var result = await _addPredefinedCommentAssociationService.AddAsync(predefinedCommentAssociation, _cancellationTokenSource.Token);

                if (!result.IsOperationSuccessful)
                {
                    var message = _messageInformationProviders
                                      .FirstOrDefault(x => x?.MessageCategoryId == PatientManagementMessageIds.CategoryId)
                                      ?.GetMessageTextOrDefault(result.MessageId.GetValueOrDefault(), null)
                                  ?? UiStringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                    MessageBoxService.Show(message, StringResources.Patient_AddTestComment_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // The display name comes from PredefinedComments by matching Value; with no match
                // the item has no text.
                var commentText = PredefinedComments?.FirstOrDefault(bnvo => bnvo?.Value == NewCommentPredefinedCommentId)?.Name;

                var commentModel = new PatientTestCommentListItemModel(predefinedCommentAssociation.AssociationId, predefinedCommentAssociation.PredefinedCommentId, commentText, _currentUser?.UserFullName, predefinedCommentAssociation.CreationDate, null);
                var additionalTestData = new AdditionalTestData { Type = AdditionalTestDataType.TestComment, TestComment = commentModel };

                _selectedTest.AdditionalTestData = _selectedTest.AdditionalTestData?.Union(new[] { additionalTestData }).ToList();
            }

            // The success notice depends only on UpdateWarning being true.
            if (_dataConfirmationSystemConfiguration?.UpdateWarning == true)
            {
                MessageBoxService.Show(StringResources.Patient_AddTestComment_Success_MessageBox_Text, StringResources.Patient_AddTestComment_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // Both inputs are cleared, and the change of NewCommentEditValue is raised by hand
            // because it is not assigned here.
            NewCommentText = null;
            NewCommentPredefinedCommentId = null;
            RaisePropertyChanged(nameof(NewCommentEditValue));

            // The test is added to ExpandedTests so it stays in that collection after the comment
            // is added.
            ExpandedTests?.Add(_selectedTest);

            if (_selectedTest != null)
            {
                // Closes the add-comment flyout of this test.
                _selectedTest.IsAddCommentFlyoutOpen = false;
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
            // The error text receives Environment.NewLine as its format argument.
            MessageBoxService.Show(string.Format(StringResources.Patient_AddTestComment_Error_MessageBox_Text, Environment.NewLine), StringResources.Patient_AddTestComment_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        finally
        {
            // Runs on success, on caught errors and on every early exit inside the try block.
            IsWaiting = false;
        }
    }

    #endregion

    #endregion
}
