/*
 * Runs the patient list's user actions and the checks that decide when each action is offered:
 * toggling a patient's working-list flag, deleting tests and test comments, adding a comment,
 * exporting tag data, opening viewer windows, and entering, resetting or leaving layout
 * customization. Most actions set IsWaiting before calling a service and clear it in a finally
 * block, and most availability checks return false while IsWaiting is set, so other actions are
 * held back while one is running. Most availability checks also depend on IsLayoutCustomization.
 * Successful test and comment changes end by calling LoadPatientTestsAsync for the current patient
 * so the lists show the stored state. Reads of Data are wrapped in _syncLock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Dto.DeviceSynchronizationManagement;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Extensions.Contracts;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services;
using QuareVel.Timer.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Wpf.Common;
using StringResources = QuareVel.ANNA.Modules.Patient.Resources.StringResources;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
	public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
	{
		#region Commands

		#region ToggleIsPatientOnWorkingList

		/// <summary>
		/// Flips the patient's working-list flag through the screening information service, passing
		/// the ScreeningInformationModified value the item holds. The item is changed only after
		/// the service reports success, so a failed or throwing call leaves the displayed flag as
		/// it was.
		/// </summary>
		private void ToggleIsPatientOnWorkingList(PatientListViewItemModel patientItemModel)
		{
			if (patientItemModel == null || !patientItemModel.PatientId.HasValue)
				return;

			var newStatus = !patientItemModel.IsOnWorkingList;

			try
			{
				IsWaiting = true;
				_cancellationTokenSource = new CancellationTokenSource();

				// The service returns a success flag, a message id used to word a failure, and the
				// new ScreeningInformationModified value that the item keeps for its next update.
				var (result, messageId, screeningInformationModified) =
					_savePatientScreeningInformationService.UpdatePatientWorkListStatus(
						patientItemModel.PatientId.Value,
						newStatus,
						110,
						_dateTimeProviderService.Now,
						patientItemModel.ScreeningInformationModified);

				if (!result)
				{
					// Picks the message provider whose category is the patient management
					// category, skipping null entries; a missing provider, a null message id
					// (passed as default) or an unknown id all end with the generic store-failure
					// text.
					var messageInformationService = _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == PatientManagementMessageIds.CategoryId);
					var messageText = messageInformationService?.GetMessageTextOrDefault(messageId ?? default, null);

					if (messageText == null)
						messageText = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

					var message = $"{messageText}";

					MessageBoxService.Show(
						message,
						StringResources.Patient_ChangePatient_MessageBox_Caption,
						MessageBoxButton.OK,
						MessageBoxImage.Warning);

					return;
				}

				patientItemModel.IsOnWorkingList = newStatus;
				// Storing the returned value matters: the next toggle for this patient passes it
				// back to the service.
				patientItemModel.ScreeningInformationModified = screeningInformationModified;
			}
			catch (Exception ex)
			{
				_logger.Error(ex);

				MessageBoxService.Show(
					string.Format(StringResources.Patient_SetPatientOnWorkingList_Error_MessageBox_Text, Environment.NewLine),
					StringResources.Patient_ChangePatient_MessageBox_Caption,
					MessageBoxButton.OK,
					MessageBoxImage.Error);
			}
			finally
			{
				// Runs on every path, including the early return after the failure message, so
				// IsWaiting never stays set.
				IsWaiting = false;
			}
		}

		#endregion ToggleIsPatientOnWorkingList

		#region DeleteTest

		/// <summary>
		/// Asks for confirmation first; the dialog defaults to Cancel and only Yes continues.
		/// Because the method is async void, the try block is what catches failures of the awaited
		/// delete, and the finally block runs only after the delete and the reload call have been
		/// made.
		/// </summary>
		private async void DeleteTest(PatientTestListViewItemModel testItemModel)
		{
			if (testItemModel?.TestId == null)
				return;

			try
			{
				var messageResult = MessageBoxService.Show(
					string.Format(StringResources.MessageBox_DeleteTestAsync_Question, testItemModel.TestId),
					StringResources.MessageBox_DeleteTestAsync_Title,
					MessageButton.YesNoCancel,
					MessageResult.Cancel);

				if (messageResult != MessageResult.Yes)
					return;

				IsWaiting = true;
				_cancellationTokenSource = new CancellationTokenSource();

				// When no delete service is present, nothing happens after the confirmation apart
				// from setting and clearing IsWaiting.
				if (_deletePatientAudiologyTestService != null)
				{
					var requestResult = await _deletePatientAudiologyTestService.DeletePatientAudiologyTestAndAllItemsAsync(testItemModel.TestId.Value, _cancellationTokenSource.Token);

					// Item1 is the success flag; on false the method ends without changing the
					// current patient or showing a message.
					if (requestResult.Item1)
					{
						if (_currentPatient != null)
							_currentPatient.PatientTests = _currentPatient.PatientTests?.Except(new[] { testItemModel });

						// Reloading the tests refreshes the test list so it no longer shows the
						// deleted test.
						LoadPatientTestsAsync(_currentPatient?.PatientId);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex);

				MessageBoxService.Show(
					string.Format(StringResources.Patient_ConfirmDeletePatient_Error_MessageBox_Text, Environment.NewLine),
					StringResources.Patient_DeletePatient_MessageBox_Caption,
					MessageButton.OK,
					MessageIcon.Error);
			}
			finally
			{
				IsWaiting = false;
			}
		}

		#endregion DeleteTest

		#region ExportTag

		/// <summary>
		/// True only when the tag has a data type and data, and that type is either the zip archive
		/// signature or the one other fixed type id; any other type, including string data, gives
		/// false.
		/// </summary>
		private bool IsExportTagAvailable(PatientTestTagListItemModel tag)
		{
			var result = tag != null &&
						 tag.AdditionalDataType.HasValue &&
						 tag.AdditionalData != null &&
						 (tag.AdditionalDataType.Value == Signatures.DataContentZipArchive ||
						  tag.AdditionalDataType.Value == new Guid("F9EA4F0E-C8CD-4B61-A921-6834A1B7438D"));

			return result;
		}

		/// <summary>
		/// Exports a tag's data to a file. The default file name is the tag id, the file filter
		/// depends on the data type, and the writing is done by a save service resolved by that
		/// type. When no save service can be found, an error box is shown instead.
		/// </summary>
		private void ExportTag(PatientTestTagListItemModel tag)
		{
			if (tag?.AdditionalData == null)
				return;

			var fileName = $"{tag.Id}";
			var extensions = new Dictionary<string, string>();

			// Zip types get a ".ZIP" filter and string data a ".TXT" filter; any other type leaves
			// the dictionary empty, and the dialog receives it empty.
			if (tag.AdditionalDataType == Signatures.DataContentZipArchive || tag.AdditionalDataType == new Guid("F9EA4F0E-C8CD-4B61-A921-6834A1B7438D"))
				extensions.Add(".ZIP", "ZIP Archive");
			else if (tag.AdditionalDataType == Signatures.DataContentString)
				extensions.Add(".TXT", "Text Data Package");

			ISaveAdditionalTagDataService saveAdditionalTagDataService = null;
			// A service registered for the exact data type is preferred; otherwise the one
			// registered under FactoryDefaultSettings is used, and if neither resolves the
			// variable stays null.
			if (_typeResolverService.IsResolvable<ISaveAdditionalTagDataService>(tag.AdditionalDataType))
				saveAdditionalTagDataService = _typeResolverService.Resolve<ISaveAdditionalTagDataService>(tag.AdditionalDataType);
			else if (_typeResolverService.IsResolvable<ISaveAdditionalTagDataService>(Signatures.FactoryDefaultSettings))
				saveAdditionalTagDataService = _typeResolverService.Resolve<ISaveAdditionalTagDataService>(Signatures.FactoryDefaultSettings);

			if (saveAdditionalTagDataService != null)
			{
				// fileName is passed by ref, so after the dialog it holds the name the user chose
				// instead of the default tag id.
				var result = _fileSaveDialogService.ShowFileSaveAsDialog(StringResources.PatientListViewModel_ExportTag_SaveContentMessageDialogText, string.Empty, extensions, ref fileName);
				if (result && !string.IsNullOrWhiteSpace(fileName) && tag.AdditionalDataType != null)
					saveAdditionalTagDataService.Save(tag.Id, tag.AdditionalDataType.Value, tag.AdditionalData, fileName);

				// Returns whether or not the user saved, so the error box below appears only when
				// no service was resolved.
				return;
			}

			MessageBoxService.Show(
				$"The service to save tag data for the type '{tag.AdditionalDataType}' is not available. The data can't be stored!",
				StringResources.Patient_NavigationBarItemModel_Tests_Caption,
				MessageBoxButton.OK,
				MessageBoxImage.Error);
		}

		#endregion ExportTag

		#region StartLayoutCustomization

		/// <summary>
		/// While IsLayoutCustomization is true, refresh, add, edit, patient delete and several
		/// other actions report unavailable, and save, cancel and reset become available.
		/// </summary>
		private void StartLayoutCustomization() => IsLayoutCustomization = true;

		#endregion StartLayoutCustomization

		#region ResetLayoutCustomization

		/// <summary>
		/// Restores the form, patient grid and test grid layouts from the _uiFactory buffers. Each
		/// buffer is used only if it holds data and its save/restore service exists. Then the
		/// customized layouts are cleared from the stored configuration, and customization mode
		/// ends.
		/// </summary>
		private void ResetLayoutCustomization()
		{
			if (_uiFactoryFormLayout?.Any() == true)
				LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);

			if (_uiFactoryPatientGridLayout?.Any() == true)
				PatientGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryPatientGridLayout);

			if (_uiFactoryTestGridLayout?.Any() == true)
				TestGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryTestGridLayout);

			// With the three customized fields set to null before Save, the stored configuration
			// holds no customized layouts; without a configuration object only the on-screen
			// layouts are reset.
			if (_uiLayoutConfiguration != null)
			{
				_uiLayoutConfiguration.CustomizedFormLayout = null;
				_uiLayoutConfiguration.CustomizedPatientGridLayout = null;
				_uiLayoutConfiguration.CustomizedTestGridLayout = null;
				_savePatientListUiLayoutConfigurationService.Save(_uiLayoutConfiguration);
			}

			FinalizeLayoutCustomization();
		}

		#endregion ResetLayoutCustomization

		#region FinalizeLayoutCustomization

		private void FinalizeLayoutCustomization() => IsLayoutCustomization = false;

		#endregion FinalizeLayoutCustomization

		#region AddTestComment

		/// <summary>
		/// Only opens the comment flyout on the given test; the comment itself is written by
		/// SaveAddTestComment, which works on _selectedTest.
		/// </summary>
		private void AddTestComment(PatientTestListViewItemModel testItemModel)
		{
			if (testItemModel == null)
				return;

			testItemModel.IsAddCommentFlyoutOpen = true;
		}

		#endregion AddTestComment

		#region SaveAddTestComment

		private async void SaveAddTestComment()
		{
			// Same condition as IsSaveAddTestCommentAvailable: at least text or a predefined
			// comment id is required.
			if (string.IsNullOrEmpty(NewCommentText) && !NewCommentPredefinedCommentId.HasValue)
				return;

			try
			{
				IsWaiting = true;
				_cancellationTokenSource = new CancellationTokenSource();

				// The new comment gets a fresh Guid, and both references point at the selected
				// test's id; a null _selectedTest or TestId throws here and ends in the catch
				// block's error box.
				var result = (await _addFreeTextCommentService.AddAsync(
					new QuareVel.CommentManagement.Model.FreeTextComment { Id = Guid.NewGuid(), ReferenceId = _selectedTest.TestId.Value, AudiologyTestInformationId = _selectedTest.TestId.Value, Text = NewCommentText },
					_cancellationTokenSource.Token)).IsOperationSuccessful;

				if (result)
				{
					// Closing the flyout before reloading lets the refreshed test list show the
					// new comment with the flyout closed.
					_selectedTest.IsAddCommentFlyoutOpen = false;

					LoadPatientTestsAsync(_currentPatient?.PatientId);
				}
				else
				{
					MessageBoxService.Show(
						StringResources.Patient_AddTestCommentAsync_Error_MessageBox_Text,
						StringResources.Patient_AddTestCommentAsync_MessageBox_Caption,
						MessageButton.OK,
						MessageIcon.Error);
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex);

				MessageBoxService.Show(
					StringResources.Patient_SaveAddTestComment_Error_MessageBox_Text,
					StringResources.Patient_AddTestCommentAsync_MessageBox_Caption,
					MessageButton.OK,
					MessageIcon.Error);
			}
			finally
			{
				IsWaiting = false;
			}
		}

		#endregion SaveAddTestComment

		#region CancelAddTestComment

		private void CancelAddTestComment()
		{
			// With no selected test there is no flyout to close.
			if (_selectedTest == null)
				return;

			_selectedTest.IsAddCommentFlyoutOpen = false;
		}

		#endregion CancelAddTestComment

		#region DeleteTestComment

		/// <summary>
		/// Deletes a test comment after a Yes/No/Cancel confirmation that defaults to Cancel. On
		/// success the tests are reloaded; a reported failure gives a warning box, and an exception
		/// gives an error box.
		/// </summary>
		private async void DeleteTestComment(PatientTestCommentListItemModel testCommentItemModel)
		{
			if (testCommentItemModel?.Id == null)
				return;

			try
			{
				var messageResult = MessageBoxService.Show(
					StringResources.Patient_DeleteTestCommentAsync_MessageBox_Text,
					StringResources.Patient_DeleteTestCommentAsync_Caption,
					MessageButton.YesNoCancel,
					MessageResult.Cancel);

				if (messageResult != MessageResult.Yes)
					return;

				IsWaiting = true;
				_cancellationTokenSource = new CancellationTokenSource();

				// Comments without a PredefinedCommentId are free-text comments and are deleted as
				// such; comments with one are removed by deleting their association, both keyed by
				// the item's Id.
				var result = testCommentItemModel.PredefinedCommentId is null
					? (await _deleteFreeTextCommentsService.DeleteAsync(testCommentItemModel.Id, _cancellationTokenSource.Token)).isItemDeleted
					: (await _deletePredefinedCommentAssociationService.DeleteAsync(testCommentItemModel.Id, _cancellationTokenSource.Token)).Item1;

				if (result)
				{
					// Reloading the tests refreshes the comments listed with them.
					LoadPatientTestsAsync(_currentPatient?.PatientId);
				}
				else
				{
					MessageBoxService.Show(
						StringResources.Patient_DeleteTestCommentAsync_Error_MessageBox_Text,
						StringResources.Patient_DeleteTestCommentAsync_Caption,
						MessageButton.OK,
						MessageIcon.Warning);
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex);

				MessageBoxService.Show(
					string.Format(StringResources.Patient_DeleteTestCommentAsync_Error_MessageBox_Text, Environment.NewLine),
					StringResources.Patient_DeleteTestCommentAsync_Caption,
					MessageButton.OK,
					MessageIcon.Error);
			}
			finally
			{
				IsWaiting = false;
			}
		}

		#endregion DeleteTestComment

		#region OpenTestViewerDialog

		/// <summary>
		/// Lets the user pick an external test data file and shows its raw data in the external
		/// viewer window. The provider and the window service must both exist. The file suffix
		/// comes from _externalDataFileSuffixDictionary for the current _applicationSystem, and
		/// when there is no entry the method returns without any message.
		/// </summary>
		private void OpenTestViewerDialog()
		{
			if (_s4HDataExchangeTestImageRawDataProviderService == null || ExternalAlgoTestViewerWindowService == null)
				return;

			try
			{
				if (!_externalDataFileSuffixDictionary.TryGetValue(_applicationSystem, out var fileSuffix))
					return;

				// A single filter entry pairs the suffix with its description, so the dialog
				// offers only that file type.
				var filterTypeDictionaries = new List<KeyValuePair<string, string>> { new(fileSuffix, StringResources.PatientListViewModel_EspTestDataFile_OpenDialog_Filter_Description) };
				var isFileSelected = _openFileDialogProviderService.ShowOpenFileDialog(filterTypeDictionaries);
				if (!isFileSelected)
					return;

				// FullPath is read only after the dialog reported a selection; a null result from
				// the provider gives an error box and no window.
				var rawData = _s4HDataExchangeTestImageRawDataProviderService?.GetRawDataFromFile(_openFileDialogProviderService.FullPath);
				if (rawData == null)
				{
					MessageBoxService.Show(StringResources.PatientBrowser_OpenExternalAlgoTestViewer_Error_MessageBox_Text, StringResources.PatientBrowser_OpenExternalAlgoTestViewer_Error_MessageBox_Title, MessageBoxButton.OK);
					return;
				}

				// The raw data is assigned before Show so the viewer model already holds it when
				// the window opens.
				_externalAlgoTestViewerViewModel.ViewModelParameter = rawData;
				ExternalAlgoTestViewerWindowService.Title = StringResources.PatientBrowser_OpenExternalAlgoTestViewer_WindowService_Title;
				ExternalAlgoTestViewerWindowService.Show(_externalAlgoTestViewerViewModel);
			}
			catch (Exception ex)
			{
				_logger.Error(ex);

				MessageBoxService.Show(StringResources.PatientBrowser_OpenReportPrintPreview_Error_MessageBox_Text, StringResources.PatientBrowser_OpenReportPrintPreview_Error_MessageBox_Caption, MessageBoxButton.OK);
			}
		}

		#endregion OpenTestViewerDialog

		#region OpenCommentPhotoWindow

		/// <summary>
		/// Walks from the double-clicked row handle to its row element, its RowData and the
		/// AdditionalTestData row, to reach the test comment. The photo window is shown only when
		/// that comment has photo bytes.
		/// </summary>
		private void OpenCommentPhotoWindow(RowDoubleClickEventArgs args)
		{
			if (args == null || args.Source == null || args.HitInfo?.RowHandle == null)
				return;

			var rowElement = args.Source.GetRowElementByRowHandle(args.HitInfo.RowHandle);
			var dataContext = rowElement?.DataContext as RowData;
			var additionalData = dataContext?.Row as AdditionalTestData;

			var commentItemModel = additionalData?.TestComment;

			// The lifted comparison is false for a null comment, null bytes or zero length, so
			// each of these returns here.
			if (!(commentItemModel?.PhotoRawData?.Length > 0))
				return;

			// Any open photo window is closed first, so the window then shown holds the photo of
			// the row just clicked.
			CommentPhotoViewerWindowService?.Close();

			_commentPhotoViewModel.ViewModelParameter = commentItemModel.PhotoRawData;

			if (CommentPhotoViewerWindowService != null)
			{
				CommentPhotoViewerWindowService.Title = StringResources.CommentPhotoWindow_ViewCommentPhotoWindow_Title;
				CommentPhotoViewerWindowService.Show(_commentPhotoViewModel);
			}
		}

		#endregion OpenCommentPhotoWindow

		#endregion Commands

		#region FormCommandAutonomyFunctions

		private bool IsSearchPatientsAvailable()
		{
			if (IsWaiting)
				return false;

			// Search is offered only while the ExecuteSearch load option is selected.
			if (SelectedSearchOption != DataLoadOption.ExecuteSearch)
				return false;

			// Search is enabled only in the search load option and only when at least one criterion
			// is set. RiskPatientsOnly counts as set when it is true, and also when
			// PatientSearchItem itself is null.
			if ((PatientSearchItem?.PatientRecordNumber?.Length > 0 ||
				PatientSearchItem?.LastName?.Length > 0 ||
				PatientSearchItem?.FirstName?.Length > 0 ||
				PatientSearchItem?.DoB != null ||
				PatientSearchItem?.TestDate != null ||
				PatientSearchItem?.TestResult != null ||
				PatientSearchItem?.RiskPatientsOnly != false) == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Saving and cancelling layout changes need the customization permission and an active
		/// customization session.
		/// </summary>
		protected virtual bool IsSaveChangesAvailable()
		{
			if (IsWaiting)
				return false;

			return UserHasLayoutCustomizationPermission && IsLayoutCustomization;
		}

		protected virtual bool IsCancelChangesAvailable()
		{
			if (IsWaiting)
				return false;

			return UserHasLayoutCustomizationPermission && IsLayoutCustomization;
		}

		/// <summary>
		/// Adding needs the add permission and is blocked during layout customization.
		/// </summary>
		protected virtual bool IsAddItemAvailable()
		{
			if (IsWaiting)
				return false;

			return UserHasAddPermission && !IsLayoutCustomization;
		}

		protected virtual bool IsRefreshAvailable()
		{
			if (IsWaiting)
				return false;

			return !IsLayoutCustomization;
		}

		protected virtual bool IsEditItemAvailable(RowDoubleClickEventArgs args)
		{
			if (IsWaiting)
				return false;

			return !IsLayoutCustomization;
		}

		/// <summary>
		/// The full delete permission allows deleting any patient. Without it, the restricted
		/// permission allows deletion only when the patient's tests are loaded and empty. For
		/// example, a non-null empty PatientTests returns true, while a null one or one with a test
		/// returns false.
		/// </summary>
		protected virtual bool IsDeletePatientAvailable(PatientListViewItemModel patientItemModel)
		{
			if (IsWaiting || IsLayoutCustomization)
				return false;

			if (UserHasDeletePermission)
				return true;

			if (UserHasDeletePatientsWithoutTests)
			{
				if (patientItemModel?.PatientTests == null)
					return false;

				if (!patientItemModel.PatientTests.Any())
					return true;
			}

			return false;
		}

		protected virtual bool IsToggleIsPatientOnWorklistAvailable(PatientListViewItemModel patientItemModel)
		{
			if (IsWaiting)
				return false;

			return !IsLayoutCustomization;
		}

		protected virtual bool IsDeleteTestAvailable(PatientTestListViewItemModel testItemModel)
		{
			if (IsWaiting)
				return false;

			// Blocked while this test's comment flyout is open, and it requires both the add and
			// the delete permission.
			return (testItemModel?.IsAddCommentFlyoutOpen != true) && UserHasAddPermission && UserHasDeletePermission && !IsLayoutCustomization;
		}

		protected virtual bool IsStartLayoutCustomizationAvailable()
		{
			if (IsWaiting)
				return false;

			return UserHasLayoutCustomizationPermission && !IsLayoutCustomization;
		}

		protected virtual bool IsResetLayoutCustomizationInternalAvailable()
		{
			// Unlike starting customization, resetting checks no permission, only that a session
			// is active.
			return !IsWaiting && IsLayoutCustomization;
		}

		private bool IsEnablePrintReportPrintPreviewAvailable()
		{
			if (IsWaiting)
				return false;

			return !IsLayoutCustomization;
		}

		/// <summary>
		/// Decides per report id. The pass report needs at least one test for which
		/// CurrentScreeningIsPAss holds. The basic result report needs any test, and the detail and
		/// side-by-side reports need at least one selected test. Any other report id is always
		/// available when not waiting.
		/// </summary>
		private bool IsOpenReportPrintPreviewAvailable(Guid reportId)
		{
			if (IsWaiting)
				return false;

			if (reportId == Signatures.PassHearingScreeningReport)
			{
				var isAvailable = CurrentPatient?.PatientTests?.Any(PatientListViewItemModelExtensions.CurrentScreeningIsPAss) == true
								  && CurrentPatient.PatientTests.Any();

				return isAvailable;
			}

			if (reportId == Signatures.PatientHearingScreeningResultBasicReport)
				return CurrentPatient?.PatientTests?.Any() == true;

			if (reportId == Signatures.PatientHearingScreeningResultDetailReport)
				return CurrentPatient?.PatientTests?.Any(test => test?.IsSelected == true) == true;

			if (reportId == Signatures.PatientHearingScreeningResultSideBySideReport)
				return CurrentPatient?.PatientTests?.Any(test => test?.IsSelected == true) == true;

			return true;
		}

		private bool IsAddTestCommentAvailable(PatientTestListViewItemModel testItemModel)
		{
			if (IsWaiting)
				return false;

			return true;
		}

		/// <summary>
		/// Mirrors the guard at the start of SaveAddTestComment, but does not check IsWaiting.
		/// </summary>
		private bool IsSaveAddTestCommentAvailable()
		{
			if (!string.IsNullOrEmpty(NewCommentText))
				return true;

			return NewCommentPredefinedCommentId != null;
		}

		private bool IsCancelAddTestCommentAvailable() => _selectedTest?.IsAddCommentFlyoutOpen == true;

		private bool IsDeleteTestCommentAvailable(PatientTestCommentListItemModel testCommentItemModel)
		{
			if (testCommentItemModel?.Id == null)
				return false;

			return true;
		}

		/// <summary>
		/// Reads Data under _syncLock, the lock ChangePatientSelection and IsCleanWorklistAvailable
		/// also use for Data.
		/// </summary>
		private bool IsChangePatientSelectionAvailable(PatientListViewItemModel arg)
		{
			if (IsWaiting)
				return false;

			lock (_syncLock)
			{
				var result = Data?.Any() == true;

				return result;
			}
		}

		private bool IsCleanWorklistAvailable()
		{
			if (IsWaiting)
				return false;

			lock (_syncLock)
			{
				// Needs patients in the list, at least one on the worklist, and ProgressValue not
				// below 100; for example a progress of 99 gives false and 100 gives true.
				var result = Data?.Any() == true
							 && _patientListViewHelperService.PatientOnWorklistCount > 0
							 && !(ProgressValue < 100);

				return result;
			}
		}

		private bool IsOpenTestViewerDialogAvailable() => _s4HDataExchangeTestImageRawDataProviderService != null;

		/// <summary>
		/// Repeats the row lookup of OpenCommentPhotoWindow; the lifted comparison gives false when
		/// any step yields null or the photo has no bytes.
		/// </summary>
		private bool IsOpenCommentPhotoWindowAvailable(RowDoubleClickEventArgs args)
		{
			if (args?.Source == null || args.HitInfo == null)
				return false;

			var rowElement = args.Source.GetRowElementByRowHandle(args.HitInfo.RowHandle);
			var dataContext = rowElement?.DataContext as RowData;
			var additionalData = dataContext?.Row as AdditionalTestData;

			var commentItemModel = additionalData?.TestComment;

			return commentItemModel?.PhotoRawData?.Length > 0;
		}

		#endregion FormCommandAutonomyFunctions

		#region FormFunctions

		/// <summary>
		/// Ignores summaries while logging off, while waiting, or when no event data is given. A
		/// refresh is queued on the UI thread when the mapped result is data-package related, or
		/// when the summary recommends a reload.
		/// </summary>
		private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object sender, MessagingContainerManagerEventArgs e)
		{
			if (IsReadyToLogoff || IsWaiting || e == null)
				return;

			var result = _deviceSynchronizationSummaryResultMappingService.MapResult(e.SummaryInfo.Summary);

			if (result == DeviceSynchronizationSummaryResult.SynchronizeDataDataPackageRelated)
			{
				WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
				return;
			}

			if (e.SummaryInfo.ReloadDataRecommended)
				WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
		}

		/// <summary>
		/// Works as a select-all toggle. When no patient is selected, all non-null patients are
		/// selected; otherwise the selected ones are cleared. For example, with three patients of
		/// which one is selected, the first call clears that one and a second call selects all
		/// three.
		/// </summary>
		private void ChangePatientSelection(PatientListViewItemModel obj)
		{
			if (IsWaiting)
				return;

			List<PatientListViewItemModel> selection;

			lock (_syncLock)
			{
				// The selection is copied into a list under the lock, so the clearing loop below
				// works on that copy outside the lock.
				selection = Data?.Where(p => p?.IsSelected == true).ToList();
			}

			// no change of selection
			if (selection?.Any() != true)
			{
				lock (_syncLock)
				{
					if (Data?.Any() != true)
						return;

					foreach (var p in Data)
					{
						if (p != null)
							p.IsSelected = true;
					}
				}

				return;
			}

			// reduce selection
			foreach (var p in selection)
			{
				if (p != null)
					p.IsSelected = false;
			}
		}

		#endregion FormFunctions
	}
}
