/*
 * Handles two delete commands of the patient list: removing a whole test and removing one comment
 * attached to a test. Both follow the same path. They return early on missing input and ask for
 * confirmation when DeleteConfirmation is set. They then raise IsWaiting, call a delete service
 * with a fresh cancellation token, and turn a failure message id into text through the provider
 * for the matching message category, falling back to a generic store-failure text. On success they
 * trim the in-memory patient data and show a success box if UpdateWarning is set. Exceptions are
 * logged and reported, and IsWaiting is reset in finally.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.Xpf.Grid;

using Fare;

using QuareVel.ANNA.Dto;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement;
using QuareVel.Serialization.Contracts;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TagManagement;
using QuareVel.TagManagement.Model;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserManagement;
using QuareVel.UserManagement.Model;

using PatientResources = QuareVel.ANNA.Modules.Patient.Resources.StringResources;
using UserInterfaceResources = QuareVel.ANNA.UserInterface.Resources.StringResources;

namespace QuareVel.ANNA.Modules.Patient.ViewModels;

/// <summary>
/// A <see cref="PatientListViewModel"/> serves as the ViewModel for the Master Patients List.
/// </summary>
public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization,
    IProvidePrepareLogoff, IDisposable
{

    #region DeleteTest_Command

    /// <summary>
    /// Deletes one test together with its items, then updates the shown test rows and focus and
    /// notifies that the selected patient changed.
    /// </summary>
    private async void Execute_DeleteTest_Command(PatientTestListViewItemModel? testItemModel)
    {
        // TestId.Value is read below without a further check, so a missing item or id must end the
        // command here.
        if (testItemModel is null or { TestId: null })
        {
            return;
        }

        // A null configuration skips the question and deletes at once; any answer other than No
        // lets the delete go ahead.
        if (_dataConfirmationSystemConfiguration is { DeleteConfirmation: true } && MessageBoxService.Show(PatientResources.Patient_DeleteTest_Confirm_MessageBox_Text,
            PatientResources.Patient_DeleteTest_MessageBox_Caption, MessageBoxButton.YesNo,
            MessageBoxImage.Question) == MessageBoxResult.No)
        {
            return;
        }

        // Read before the await so focus can later move to the row just above the removed one.
        var selectedRowHandle = TestFocusedRowHandle;

        try
        {
            IsWaiting = true;

            // A new source for each delete; the field now refers to this operation's token.
            _cancellationTokenSource = new();
            var (success, uiMessageId) =
                await _deletePatientAudiologyTestService.DeletePatientAudiologyTestAndAllItemsAsync(
                    testItemModel.TestId.Value, _cancellationTokenSource.Token);

            if (!success)
            {
                // The null-conditional in the predicate tolerates null entries in the provider
                // collection; with no matching provider the generic text below is used.
                var messageProvider =
                    _messageInformationProviders.FirstOrDefault(x =>
                        x?.MessageCategoryId == PatientManagementMessageIds.CategoryId);

                // A missing message id is looked up as the Guid default, and a null text from the
                // provider also falls back to the generic message.
                var errorMessage = messageProvider?.GetMessageTextOrDefault(uiMessageId.GetValueOrDefault(), null) ??
                    UserInterfaceResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(errorMessage,
                    PatientResources.Patient_DeleteTest_MessageBox_Caption, MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }

            // The rows are refreshed only after a successful delete. The shown list is rebuilt
            // from CurrentPatient without the deleted item, and CurrentPatient itself is left
            // unchanged.
            if (success && SelectedPatient != null)
            {
                SelectedPatient.PatientTests =
                    CurrentPatient?.PatientTests?.Except(new[] { testItemModel });
            }

            // Focus moves only if rows remain, for example from handle 3 to 2; handle 0 stays 0
            // because of Math.Max.
            if (success && SelectedPatient?.PatientTests?.Any() == true)
            {
                TestFocusedRowHandle = Math.Max(selectedRowHandle - 1, 0);
            }

            if (SelectedPatient != null)
            {
                // This runs after a failed delete too, so the patient is re-notified either way;
                // PatientId is assumed to be set.
                NotifyChangeToPatient(SelectedPatient.PatientId!.Value, isEditMode: true);
            }

            // The success box appears only after a successful delete with UpdateWarning on.
            if (success && _dataConfirmationSystemConfiguration is { UpdateWarning: true })
            {
                MessageBoxService.Show(PatientResources.Patient_DeleteTest_Success_MessageBox_Text, PatientResources.Patient_DeleteTest_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e);
            // The resource text takes the line break as its format argument.
            MessageBoxService.Show(string.Format(PatientResources.Patient_DeleteTest_Error_MessageBox_Text, Environment.NewLine), PatientResources.Patient_DeleteTest_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        finally
        {
            IsWaiting = false;
        }
    }

    #endregion DeleteTest_Command

    #region DeleteTestComment_Command

    /// <summary>
    /// Deletes one test comment through one of two services, chosen by whether the comment is free
    /// text or linked to a predefined comment, then drops it from the cached test data.
    /// </summary>
    private async void Execute_DeleteTestComment_Command(PatientTestCommentListItemModel? testCommentItemModel)
    {
        if (testCommentItemModel is null)
        {
            return;
        }

        if (_dataConfirmationSystemConfiguration is { DeleteConfirmation: true } && MessageBoxService.Show(PatientResources.Patient_DeleteTestComment_Confirm_MessageBox_Text,
            PatientResources.Patient_DeleteTestComment_MessageBox_Caption, MessageBoxButton.YesNo,
            MessageBoxImage.Question) == MessageBoxResult.No)
        {
            return;
        }

        try
        {
            IsWaiting = true;

            _cancellationTokenSource = new();
            bool success;
            Guid? uiMessageId;
            IProvideMessageIdInformationService? messageProvider;

            // A null PredefinedCommentId selects the free-text service; otherwise the link to the
            // predefined comment is removed, using the same Id in both cases.
            if (testCommentItemModel.PredefinedCommentId is null)
            {
                var result = await _deleteFreeTextCommentsService.DeleteAsync(testCommentItemModel.Id, _cancellationTokenSource.Token);

                success = result.isItemDeleted;
                // The second tuple value is used as the message id for the error lookup.
                uiMessageId = result.freeTextCommentId;

                messageProvider =
                    _messageInformationProviders.FirstOrDefault(x =>
                        x?.MessageCategoryId == FreeTextCommentManagementMessageIds.CategoryId);
            }
            else
            {
                var result = await _deletePredefinedCommentAssociationService.DeleteAsync(testCommentItemModel.Id, _cancellationTokenSource.Token);

                success = result.Item1;
                uiMessageId = result.Item2;

                messageProvider =
                    _messageInformationProviders.FirstOrDefault(x =>
                        x?.MessageCategoryId == PredefinedCommentAssociationManagementMessageIds.CategoryId);
            }

            if (!success)
            {
                var errorMessage = messageProvider?.GetMessageTextOrDefault(uiMessageId.GetValueOrDefault(), null) ??
                    UserInterfaceResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(errorMessage,
                    PatientResources.Patient_DeleteTestComment_MessageBox_Caption, MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }

            if (success && CurrentPatient is not null)
            {
                // Finds the first test whose additional data holds the deleted comment's Id; if
                // none matches, nothing in memory changes.
                var test = CurrentPatient.PatientTests?.FirstOrDefault(x => x.AdditionalTestData?.Any(x => x.Id == testCommentItemModel.Id) == true);

                if (test is not null)
                {
                    // Replaces the list with a copy without the deleted entry; a null list stays
                    // null.
                    test.AdditionalTestData = test.AdditionalTestData?.Where(x => x.Id != testCommentItemModel.Id).ToList();

                    // True when entries remain or the list is null, so the test leaves
                    // ExpandedTests then; after the last comment is removed, the list is empty and
                    // the test stays in ExpandedTests.
                    if (test.AdditionalTestData?.Any() != false)
                    {
                        ExpandedTests?.Remove(test);
                    }
                }
            }

            // Like the test delete, the success box appears only after a successful delete with
            // UpdateWarning on.
            if (success && _dataConfirmationSystemConfiguration is { UpdateWarning: true })
            {
                MessageBoxService.Show(PatientResources.Patient_DeleteTestComment_Success_MessageBox_Text, PatientResources.Patient_DeleteTestComment_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e);
            MessageBoxService.Show(string.Format(PatientResources.Patient_DeleteTestComment_Error_MessageBox_Text, Environment.NewLine), PatientResources.Patient_DeleteTestComment_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        finally
        {
            // Reached after early failures and exceptions as well, so the waiting state never
            // stays on.
            IsWaiting = false;
        }
    }

    #endregion DeleteTestComment_Command
}
