/*
 * Loads a patient's audiology tests on a worker task and deletes patients after an optional
 * confirmation. LoadPatientTestsAsync resolves the test overviews for a patient id. It joins each
 * test's free-text and predefined comments and tags with user names, translated comment text and
 * tag names, then builds list item models from them. The result is handed to the UI thread as
 * CurrentPatient.PatientTests, and the last test is selected. SwitchPatient calls the delete
 * service with a fresh cancellation token and removes the row from Data under _syncLock. It then
 * moves the focused row back by one. Both methods share IsWaiting as the busy indicator, and loads
 * in flight are tracked in _loadTestTasks.
 */
using System.Text;
using System.Windows;

using DevExpress.Mvvm;

using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.ANNA.Services.Contracts.AudiologyTestManagement;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Extensions.Contracts;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement;
using QuareVel.TagManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
    {
        #region Methods
        private async void LoadPatientTestsAsync(Guid? patientId)
        {
            // Stops and drops any watchdog timer from an earlier load before a new one starts.
            _currentPatientTestLoadWatchDogTimer?.DeActivate();
            _currentPatientTestLoadWatchDogTimer = default;

            // The busy indicator is raised only when a patient id is given and the current patient
            // already shows tests. A first load for a patient with no tests runs without it.
            if (patientId is not null &&
                (CurrentPatient is not null && CurrentPatient.PatientTests?.Any() == true))
            {
                _ = WpfThreadHelper.BeginInvokeOnUiThread(() => IsWaiting = true);
            }

            Task<List<PatientTestListViewItemModel>> loadTestTask = Task.Run(() =>
            {
                // Stays empty when patientId is null or when loading throws, because the
                // assignment below only runs once every test has been mapped.
                List<PatientTestListViewItemModel> patientTestViewModels = [];
                if (patientId.HasValue)
                {
                    try
                    {
                        IList<DtoAudiologyTestOverview> patientTests = _typeResolverService.Resolve<ILoadAudiologyTestInformationOverviewService>().GetById(patientId.Value).ToList();

                        // Gathers every predefined comment and tag id referenced by any test. This
                        // lets the cached catalogs below be narrowed to the entries these tests
                        // use.
                        List<Guid> predefinedCommentIds = patientTests
                            .SelectMany(t => t.PredefinedCommentAssociations ?? Enumerable.Empty<PredefinedCommentAssociation>())
                            .Select(x => x.PredefinedCommentId)
                            .ToList();

                        List<Guid> predefinedTagIds = patientTests
                            .SelectMany(t => t.PredefinedTagAssociations ?? Enumerable.Empty<PredefinedTagAssociation>())
                            .Select(x => x.PredefinedTagId)
                            .ToList();

                        // A null catalog is treated as empty, so the lookups below then find no
                        // text.
                        IEnumerable<DtoPredefinedCommentTranslations> predefinedCommentList = (_predefinedCommentList ?? [])
                            .Where(dto => dto?.PredefinedComment != null && predefinedCommentIds.Contains(dto.PredefinedComment.Id));

                        IEnumerable<PredefinedTag> predefinedTagList = (_predefinedTagList ?? [])
                            .Where(dto => dto != null && predefinedTagIds.Contains(dto.Id));

                        IEnumerable<User> commentUsers = _loadActiveUserListService.Load(false);
                        IExtractUserInformationService extractUserInformationService = _typeResolverService.Resolve<IExtractUserInformationService>();

                        // Returns null when userId is null or matches no loaded user. Otherwise it
                        // returns the name produced by the user information service.
                        string? GetUserName(Guid? userId)
                        {
                            string? userName = null;
                            User? user = commentUsers.FirstOrDefault(u => u?.Id == userId);
                            if (user is not null)
                            {
                                userName = extractUserInformationService.GetName(user);
                            }

                            return userName;
                        }

                        // Returns null for an unknown id or an entry without translations.
                        // Otherwise GetTranslationOrDefault picks from the current user's language
                        // and the system language.
                        string? GetPredefinedCommentText(Guid pdcId)
                        {
                            DtoPredefinedCommentTranslations? predefinedComment = predefinedCommentList?.FirstOrDefault(pdc => pdc?.PredefinedComment?.Id == pdcId);
                            if (predefinedComment?.Translations == null)
                            {
                                return null;
                            }

                            return GetTranslationOrDefault(predefinedComment.Translations, _currentUser?.UserLanguage, _systemLanguage);
                        }

                        // Joins the trimmed catalog tag name and the association's own description
                        // with a newline. For example, name "Noise " and description "Left ear"
                        // give "Noise", newline, "Left ear". A missing name gives just the
                        // description, and both missing gives an empty string rather than null.
                        string? GetPredefinedTagText(PredefinedTagAssociation pta)
                        {
                            if (pta is null)
                            {
                                return null;
                            }

                            StringBuilder text = new();
                            string? tagName = predefinedTagList?.FirstOrDefault(tags => tags?.Id == pta.PredefinedTagId)?.Name?.Trim();
                            if (!string.IsNullOrWhiteSpace(tagName))
                            {
                                _ = text.Append(tagName);
                            }

                            if (!string.IsNullOrWhiteSpace(pta.Description))
                            {
                                if (!string.IsNullOrWhiteSpace(tagName))
                                {
                                    _ = text.Append(Environment.NewLine);
                                }

                                _ = text.Append(pta.Description);
                            }

                            return text.ToString();
                        }

                        patientTestViewModels = patientTests.Select(t =>
                        {
                            IEnumerable<PatientTestCommentListItemModel> freeTextComments = t.FreeTextComments?
                                .Where(ftc => ftc != null)
                                .Select(ftc =>
                                {
                                    // A photo comment with no text gets a placeholder description.
                                    // This writes into the DTO's Text before the item model is
                                    // built.
                                    if (ftc.HasPhoto && string.IsNullOrEmpty(ftc.Text))
                                    {
                                        ftc.Text = StringResources.CommentList_CommentPhoto_CommentPhotoDescription_Text;
                                    }

                                    return new PatientTestCommentListItemModel(ftc.Id, null, ftc.Text, GetUserName(ftc.UserAccountId), ((Comment)ftc).CreationDate, ftc.PhotoRawData);
                                }) ?? Array.Empty<PatientTestCommentListItemModel>();

                            IEnumerable<PatientTestCommentListItemModel> predefinedComments = t.PredefinedCommentAssociations?
                                .Where(pca => pca != null)
                                .Select(pTag => new PatientTestCommentListItemModel(pTag.AssociationId, pTag.PredefinedCommentId, GetPredefinedCommentText(pTag.PredefinedCommentId), GetUserName(pTag.UserAccountId), pTag.CreationDate, null))
                                ?? Array.Empty<PatientTestCommentListItemModel>();

                            // Union drops items that compare equal under the item model's
                            // equality. Only distinct comments reach the list.
                            List<PatientTestCommentListItemModel> comments = freeTextComments.Union(predefinedComments).ToList();

                            IEnumerable<PatientTestTagListItemModel> tags = t.FreeTags?
                                .Where(ft => ft != null)
                                .Select(ft => new PatientTestTagListItemModel(ft.Id, null, ft.Name, ft.Description, GetUserName(ft.UserAccountId), ft.Created, ft.AdditionalTagData, ft.AdditionalTagDataType, IsAdditionalTagDataExportable(ft.AdditionalTagDataType, ft.AdditionalTagData)))
                                ?? Array.Empty<PatientTestTagListItemModel>();

                            IEnumerable<PatientTestTagListItemModel> predefinedTags = t.PredefinedTagAssociations?
                                .Where(pta => pta != null)
                                .Select(x => new PatientTestTagListItemModel(x.Id, x.PredefinedTagId, GetPredefinedTagText(x), x.Description, GetUserName(x.UserAccountId), x.Created, x.AdditionalTagData, x.AdditionalTagDataType, IsAdditionalTagDataExportable(x.AdditionalTagDataType, x.AdditionalTagData)))
                                ?? Array.Empty<PatientTestTagListItemModel>();

                            // Tags are materialised once here, so the union below does not re-run
                            // the mapping and its user lookups.
                            tags = tags.Union(predefinedTags).ToList();

                            // Comments and tags are both upcast to AdditionalTestData so one
                            // sequence can be passed to the test item.
                            IEnumerable<AdditionalTestData> additionalTestData = comments.Select<PatientTestCommentListItemModel, AdditionalTestData>(c => c)
                                .Union(tags.Select<PatientTestTagListItemModel, AdditionalTestData>(x => x));

                            PatientTestListViewItemModel patientTestItem = new(t, additionalTestData);
                            // Subscribes the list view model to each item's property changes.
                            // Edits on a test row therefore reach this class.
                            patientTestItem.PropertyChanged += OnPatientTestListViewItemModelPropertyChanged;
                            return patientTestItem;
                        }).ToList();
                    }
                    catch (Exception)
                    {
                        // On any failure the busy indicator is cleared and the empty list is
                        // returned.
                        _ = WpfThreadHelper.BeginInvokeOnUiThread(() => IsWaiting = false);
                    }
                }

                return patientTestViewModels;
            });

            // Registers the running load so other code can see it is in flight.
            _loadTestTasks?.Add(loadTestTask);

            IList<PatientTestListViewItemModel>? uiPatientTests = await loadTestTask;

            // Takes one entry out of _loadTestTasks once the load finishes, keeping its count in
            // step with the loads still running.
            _ = (_loadTestTasks?.TryTake(out _));
            _ = WpfThreadHelper.BeginInvokeOnUiThread(() =>
            {
                // The loaded tests replace the current patient's list, so an empty or failed load
                // leaves it empty.
                if (CurrentPatient is not null)
                {
                    CurrentPatient.PatientTests = uiPatientTests;
                }

                // Selects the most recent test. This is null when the list is empty.
                SelectedTest = uiPatientTests.LastOrDefault();

                IsWaiting = false;
            });
        }

        private async void SwitchPatient(PatientListViewItemModel? patientItemModel)
        {
            // Nothing happens without a patient id.
            if (patientItemModel?.PatientId is null)
            {
                return;
            }

            // When delete confirmation is off or unset, deletion proceeds without asking.
            // Otherwise it proceeds unless the user answers No.
            if (!(_dataConfirmationSystemConfiguration?.DeleteConfirmation).GetValueOrDefault() || MessageBoxService.Show(StringResources.Patient_DeletePatient_Confirm_MessageBox_Text,
                    StringResources.Patient_DeletePatient_MessageBox_Caption,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question) != MessageBoxResult.No)
            {
                // The focused row is captured before deletion so focus can step back one row
                // afterwards.
                int patientFocusedRowHandle = PatientFocusedRowHandle;

                try
                {
                    IsWaiting = true;

                    // A new token source replaces the field, and its token is passed to the delete
                    // call.
                    _cancellationTokenSource = new CancellationTokenSource();

                    (bool success, Guid? messageId) = await _deletePatientService.DeletePatientAndAllItemsAsync(
                        patientItemModel.PatientId.Value,
                        _cancellationTokenSource.Token);

                    if (!success)
                    {
                        // Looks for the message provider of the patient management category to
                        // turn messageId into text. A null messageId is looked up as Guid.Empty.
                        // With no provider or no text, a generic unsuccessful-store message is
                        // shown.
                        IProvideMessageIdInformationService? messageInformationProvider =
                            _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == PatientManagementMessageIds.CategoryId);

                        string deleteErrorText = messageInformationProvider?.GetMessageTextOrDefault(messageId ?? Guid.Empty)
                                                 ?? QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                        _ = MessageBoxService.Show(deleteErrorText,
                                                  StringResources.Patient_DeletePatient_MessageBox_Caption,
                                                  MessageBoxButton.OK,
                                                  MessageBoxImage.Warning);

                        // Returning here still runs the finally block, so IsWaiting is cleared.
                        return;
                    }

                    // Data is changed under _syncLock, which guards the patient list.
                    lock (_syncLock)
                    {
                        _ = Data?.Remove(patientItemModel);

                        if (Data?.Any() == true)
                        {
                            // Moves focus to the previous row, but never below zero. For example,
                            // deleting at row 3 focuses row 2, and deleting at row 0 keeps row 0.
                            // If the list is now empty, focus is left as it was.
                            PatientFocusedRowHandle = Math.Max(patientFocusedRowHandle - 1, 0);
                        }
                    }

                    // The incomplete-patient count depends on Data, so it is re-raised after the
                    // removal.
                    RaisePropertiesChanged(nameof(PatientIncompleteCount));
                    // A success message is shown only when UpdateWarning is set.
                    if (_dataConfirmationSystemConfiguration?.UpdateWarning == true)
                    {
                        _ = MessageBoxService.Show(StringResources.Patient_DeletePatient_Success_MessageBox_Text,
                                                  StringResources.Patient_DeletePatient_MessageBox_Caption,
                                                  MessageBoxButton.OK,
                                                  MessageBoxImage.Information);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);

                    // The error text takes a newline as its format argument.
                    _ = MessageBoxService.Show(string.Format(StringResources.Patient_DeletePatient_Error_MessageBox_Text, Environment.NewLine),
                                              StringResources.Patient_DeletePatient_MessageBox_Caption,
                                              MessageBoxButton.OK,
                                              MessageBoxImage.Error);
                }
                finally
                {
                    // Clears the busy indicator on success, failure and exception alike.
                    IsWaiting = false;
                }
            }
        }
        #endregion
    }
}
