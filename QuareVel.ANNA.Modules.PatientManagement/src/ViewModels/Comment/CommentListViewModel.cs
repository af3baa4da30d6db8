/*
 * Keeps an editable list of predefined comments and their translations: it loads them, turns each
 * into a row model, and lets the user add, save, delete and reload rows. The constructor builds
 * the language table once and subscribes to the messaging event. Initialize or InitializeAsync
 * fill Data and pick a translation language. Save and delete pass the selected row to the comment
 * services. They show a warning box when the service reports failure. RefreshCommand and the
 * messaging event both lead to Refresh, which reruns InitializeAsync. Each async operation
 * replaces _cancellationTokenSource, and Dispose cancels only the current one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels;
using QuareVel.ANNA.Modules.PatientManagement.Models.Comment;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Internationalization;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.Dto.PredefinedCommentManagement;
using CommentManagementMessageIds = QuareVel.CommentManagement.Model.PredefinedCommentManagementMessageIds;

namespace QuareVel.ANNA.Modules.PatientManagement.ViewModels.Comment
{
    public class CommentListViewModel : ListViewModelBase<CommentListViewItemModel>, ICommentListViewModel, IDisposable
    {
        #region Private members

        /// <summary>
        /// The load, save and delete services are the only path to stored comments; rows in Data
        /// are local until saved.
        /// </summary>
        private readonly ILoadPredefinedCommentListService _loadPredefinedCommentListService = null;
        private readonly ISavePredefinedCommentService _savePredefinedCommentService = null;
        private readonly IDeletePredefinedCommentService _deletePredefinedCommentService = null;
        private readonly IMessagingContainerManagerService _messagingContainerManagerService = null;
        /// <summary>
        /// Searched for the provider whose category matches the comment message ids, to turn a
        /// failure message id into text.
        /// </summary>
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders = null;
        private readonly IEnumerableExtensionsService _enumerableService = null;

        /// <summary>
        /// Language code (Part1) to translated name for every language a row can be translated
        /// into. The system language is left out because its text is edited in the comment name
        /// column instead.
        /// </summary>
        private readonly Dictionary<string, string> _languages = null;
        /// <summary>
        /// Read once from the common system configuration. It selects the name shown for each
        /// loaded comment and is the key under which the name is saved.
        /// </summary>
        private readonly string _systemLanguageCode = null;

        /// <summary>
        /// Replaced by each save, delete and refresh, so only the most recent operation can be
        /// cancelled from Dispose.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = null;
        private bool _isDisposed = false;
        private ICommand _refreshCommand = null;

        #endregion

        #region Auto properties

        /// <summary>
        /// Save, add and delete all need the same MaintainComments permission.
        /// </summary>
        protected override Guid? UserSavePermission { get; } = PatientManagementPermissions.MaintainComments;

        protected override Guid? UserAddPermission { get; } = PatientManagementPermissions.MaintainComments;

        protected override Guid? UserDeletePermission { get; } = PatientManagementPermissions.MaintainComments;

        /// <summary>
        /// The setter copies the value onto every current row so all rows show the same translation
        /// language. While Data is null it only stores the value.
        /// </summary>
        public string TransLanguage
        {
            get => GetProperty(() => TransLanguage);
            set
            {
                SetProperty(() => TransLanguage, value);
                foreach (CommentListViewItemModel item in Data ?? Array.Empty<CommentListViewItemModel>())
                    item.TransLanguage = value;
            }
        }

        /// <summary>
        /// Maps the localized yes and no labels to true and false.
        /// </summary>
        public Dictionary<string, bool> ActiveStates
        {
            get => GetProperty(() => ActiveStates);
            private set => SetProperty(() => ActiveStates, value);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created lazily on first access; its CanExecute is IsRefreshAvailable.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ??= new DelegateCommand(Refresh, IsRefreshAvailable);

        #endregion

        #region Constructors

        public CommentListViewModel([NotNull] ILogFactoryService logFactoryService,
                                    [NotNull] ITypeResolverService typeResolverService,
                                    [NotNull] ILoadPredefinedCommentListService loadPredefinedCommentListService,
                                    [NotNull] ISavePredefinedCommentService savePredefinedCommentService,
                                    [NotNull] IDeletePredefinedCommentService deletePredefinedCommentService,
                                    [NotNull] IVerifyAccessPermissionService verifyAccessPermissionService,
                                    [NotNull] IProvideLanguageListService applicationLanguageListService,
                                    [NotNull] IMessagingContainerManagerService messagingContainerManagerService,
                                    [NotNull] IApplicationSystemInformationService applicationSystemInformationService,
                                    [NotNull] IProvideMessageIdInformationService[] messageInformationProviders,
                                    [NotNull] ILoadConfigurationService<CommonSystemConfiguration> commonSystemConfigurationService,
                                    [NotNull] ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
                                    [NotNull] ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
                                    [NotNull] ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService,
                                    [NotNull] IEnumerableExtensionsService enumerableService)
            : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
        {
            // These arguments are only used inside the constructor, so they are checked here but
            // not stored.
            if (typeResolverService == null)
                throw new ArgumentNullException(nameof(typeResolverService));
            if (applicationLanguageListService == null)
                throw new ArgumentNullException(nameof(applicationLanguageListService));
            if (applicationSystemInformationService == null)
                throw new ArgumentNullException(nameof(applicationSystemInformationService));
            if (commonSystemConfigurationService == null)
                throw new ArgumentNullException(nameof(commonSystemConfigurationService));
            if (loadSystemConfigurationService == null)
                throw new ArgumentNullException(nameof(loadSystemConfigurationService));

            _loadPredefinedCommentListService = loadPredefinedCommentListService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentListService));
            _savePredefinedCommentService = savePredefinedCommentService ?? throw new ArgumentNullException(nameof(savePredefinedCommentService));
            _deletePredefinedCommentService = deletePredefinedCommentService ?? throw new ArgumentNullException(nameof(deletePredefinedCommentService));
            _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));
            _messageInformationProviders = messageInformationProviders ?? throw new ArgumentNullException(nameof(messageInformationProviders));
            _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));

            // Resolves the culture provider for the current application system and fails at
            // construction if none is registered.
            IProvideApplicationCultureInformationService cultureInformationProviderService = typeResolverService.Resolve<IProvideApplicationCultureInformationService>(applicationSystemInformationService.Get().ApplicationSystem) ?? throw new InvalidOperationException();

            ActiveStates = new Dictionary<string, bool>
                               {
                                   { StringResources.Settings_Yes_ComboBox_Item, true },
                                   { StringResources.Settings_No_ComboBox_Item, false }
                               };
            _systemLanguageCode = commonSystemConfigurationService.Load().SystemLanguage;
            // Stays null when the provider returns no list; the filter below then treats every
            // language as unsupported, leaving _languages empty.
            var applicationSupportedLanguageCodes = cultureInformationProviderService.Get()?.Select(ci => ci.Name);

            // Example: system language de, supported cultures de, en, fr, and listed languages de,
            // en, fr, es give en and fr, ordered by translated name. ToDictionary throws if two
            // listed languages share a Part1 code.
            _languages = applicationLanguageListService.Get().Where(l => l.Part1 != _systemLanguageCode && (applicationSupportedLanguageCodes?.Contains(l.Part1) ?? false))
                .OrderBy(l => l.TranslatedName)
                .ToDictionary(l => l.Part1, l => l.TranslatedName);

            // Removed again in Dispose, so the event no longer calls into a disposed instance.
            messagingContainerManagerService.MessageSourceSummarySet += MessagingContainerManagerServiceOnMessageSourceSummarySet;
        }

        #endregion

        #region ViewModelBase overrides

        public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
        {
            try
            {
                IsWaiting = true;
                TransLanguage = _systemLanguageCode;

                var predefinedCommentTranslations = await _loadPredefinedCommentListService.LoadAsync(false, cancellationToken);
                Data = predefinedCommentTranslations.Select(predefinedCommentTranslations =>
                {
                    string commentName = null;
                    // A comment with no system-language translation gets a null name instead of a
                    // missing-key exception.
                    if (predefinedCommentTranslations.Translations.ContainsKey(_systemLanguageCode))
                        commentName = predefinedCommentTranslations.Translations[_systemLanguageCode];

                    return new CommentListViewItemModel(_enumerableService, commentName, TransLanguage, predefinedCommentTranslations, _languages, false);
                }).ToList();
                // With no other language, FirstOrDefault yields a default pair whose Key is null,
                // so TransLanguage becomes null.
                TransLanguage = _languages.FirstOrDefault().Key;
                // ConfigureAwait(true) resumes on the captured context, so SelectedItem and
                // IsWaiting are set on the thread that started the load.
                await base.InitializeAsync(parameter, cancellationToken).ConfigureAwait(true);
                // Selects the first row, or null when nothing was loaded.
                SelectedItem = Data?.FirstOrDefault();
            }
            finally
            {
                // Runs even when loading throws, so the view and RefreshCommand do not stay stuck
                // in the waiting state.
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Synchronous counterpart of InitializeAsync with the same steps and the same language
        /// switch.
        /// </summary>
        public override void Initialize(object parameter)
        {
            try
            {
                IsWaiting = true;
                TransLanguage = _systemLanguageCode;

                Data = _loadPredefinedCommentListService.Load(false).Select(predefinedCommentTranslations =>
                {
                    string commentName = null;
                    if (predefinedCommentTranslations.Translations.ContainsKey(_systemLanguageCode))
                        commentName = predefinedCommentTranslations.Translations[_systemLanguageCode];

                    return new CommentListViewItemModel(_enumerableService, commentName, TransLanguage, predefinedCommentTranslations, _languages, false);
                }).ToList();
                TransLanguage = _languages.FirstOrDefault().Key;

                base.Initialize(parameter);
                SelectedItem = Data?.FirstOrDefault();
            }
            finally
            {
                IsWaiting = false;
            }
        }

        protected override void AddItem(object param)
        {
            SearchString = null;
            SelectedFilterString = null;

            // The new row gets a fresh Id and CommentLanguageId, starts active and has no
            // translations. The final true marks it as new, so saving calls Add and deleting skips
            // the service.
            var newComment = new CommentListViewItemModel(
                    _enumerableService,
                    null,
                    TransLanguage,
                    new DtoPredefinedCommentTranslations
                    {
                        PredefinedComment = new QuareVel.CommentManagement.Model.PredefinedComment { Id = Guid.NewGuid(), CommentLanguageId = Guid.NewGuid().ToString(), IsActive = true },
                        Translations = new Dictionary<string, string>()
                    },
                    _languages,
                    true
                );
            // Union returns a new sequence; the new row is a fresh object, so it ends up last and
            // Data is reassigned rather than changed in place.
            var commentList = Data.Union(new[] { newComment });

            Data = commentList;
            SelectedItem = newComment;
        }

        /// <summary>
        /// Returns true only after a successful save; with nothing selected it returns false
        /// without calling the service.
        /// </summary>
        protected override async Task<bool> SaveItemChanges()
        {
            CommentListViewItemModel selectedCommentElement = SelectedItem;
            if (selectedCommentElement is not null)
            {
                _cancellationTokenSource = new CancellationTokenSource();
                var (success, messageId, changedAt) = await SaveChangesAsync(selectedCommentElement, _cancellationTokenSource.Token);
                if (!success)
                {
                    IProvideMessageIdInformationService messageIdInformationProvider = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == CommentManagementMessageIds.CategoryId);
                    // A null message id is passed as Guid.Empty. When no provider matches or it
                    // has no text, the generic store-failure text is shown.
                    string messageText = messageIdInformationProvider?.GetMessageTextOrDefault(messageId ?? default)
                                         ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                    string tryAgainText = StringResources.Settings_SaveEntity_MessageBox_Caption;
                    MessageBoxService.Show(messageText, tryAgainText, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
                else
                {
                    // changedAt is the Modified value sent with the save, which is the current
                    // time for rows that had none.
                    selectedCommentElement.Modified = changedAt!.Value;
                    selectedCommentElement.IsNew = false;
                    selectedCommentElement.Commit();
                    // Makes WPF re-query every command's CanExecute so buttons reflect the saved
                    // state.
                    CommandManager.InvalidateRequerySuggested();
                    return true;
                }
            }
            return false;
        }

        protected override async Task<bool> DeleteItem(CommentListViewItemModel item)
        {
            // Captured before Data is replaced, so focus can be placed relative to the deleted
            // row.
            int currentFocusedRowHandle = FocusedRowHandle;
            _cancellationTokenSource = new CancellationTokenSource();
            // A new row was never stored, so it is only removed from Data.
            if (!item.IsNew)
            {
                var (success, messageId) = await _deletePredefinedCommentService.DeleteCommentAsync((Guid)item.Id!, _cancellationTokenSource.Token);
                if (!success)
                {
                    IProvideMessageIdInformationService messageIdInformationProvider = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == CommentManagementMessageIds.CategoryId);
                    string messageText = messageIdInformationProvider?.GetMessageTextOrDefault(messageId ?? default)
                                         ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                    string tryAgainText = StringResources.Settings_DeleteEntity_MessageBox_Caption;
                    MessageBoxService.Show(messageText, tryAgainText, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }

            // Except builds a new sequence without the item.
            Data = Data.Except(new[] { item });
            if (Data?.Any() == true)
                FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);

            return true;
        }

        /// <summary>
        /// Refresh is blocked while a load is running and while the layout is being customized.
        /// </summary>
        protected virtual bool IsRefreshAvailable()
        {
            if (IsWaiting)
                return false;

            return !IsLayoutCustomization;
        }

        /// <summary>
        /// Being async void, no caller can observe its exceptions, so all failures are handled
        /// here.
        /// </summary>
        private async void Refresh()
        {
            // Inactive views skip reloading; this also applies to refreshes triggered by the
            // messaging event.
            if (!IsActive)
                return;

            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                await InitializeAsync(null, _cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled reload ends quietly, for example when Dispose cancels it.
                return;
            }
            catch (Exception ex)
            {
                // After disposal no message box is shown for a failure that arrives late.
                if (!_isDisposed)
                    MessageBoxService?.Show(ex.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            // Reached only after a successful reload.
            FocusedRowHandle = 0;
        }

        #endregion

        #region Private event methods

        /// <summary>
        /// Reloads the list when the messaging container reports a new message source summary. It
        /// is skipped during logoff or while a load is already running, and Refresh is queued onto
        /// the UI thread.
        /// </summary>
        private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object sender, MessagingContainerManagerEventArgs e)
        {
            if (IsReadyToLogoff || IsWaiting)
                return;

            //refresh data with with message source state
            WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the stored comment from the row, collects its translations and calls Add for new
        /// rows or Update for existing ones. It returns the service result together with the
        /// Modified value it sent.
        /// </summary>
        private async Task<(Boolean success, Guid? messageId, DateTime? changedAt)> SaveChangesAsync(CommentListViewItemModel selectedCommentElement, CancellationToken cancellationToken)
        {
            QuareVel.CommentManagement.Model.PredefinedComment comment = new QuareVel.CommentManagement.Model.PredefinedComment
            {
                Id = selectedCommentElement.Id?.Value ?? Guid.Empty,
                CommentLanguageId = selectedCommentElement.CommentLanguageId,
                IsActive = selectedCommentElement.IsActive,
                Modified = selectedCommentElement.Modified ?? DateTime.Now
            };

            // Languages with empty text are dropped, so clearing a translation leaves it out of
            // the saved set.
            Dictionary<string, string> translations = selectedCommentElement.Translations.Value
                .Where(d => !string.IsNullOrEmpty(d.Text.Value))
                .ToDictionary(d => d.Name, d => d.Text.Value);
            // The comment name is stored as the system-language translation. Dictionary.Add throws
            // if a translation under that key is already present.
            translations.Add(_systemLanguageCode, selectedCommentElement.CommentName.Value);


            var (Success, MessageId) = (selectedCommentElement.IsNew) ?
                await _savePredefinedCommentService.AddPredefinedCommentAsync(comment, translations, cancellationToken) :
                await _savePredefinedCommentService.UpdatePredefinedCommentAsync(comment, translations, cancellationToken);

            // The sent Modified value is returned because the service results hold only a success
            // flag and a message id.
            return (Success, MessageId, comment.Modified);
        }

        #endregion

        #region Dispose pattern

        /// <summary>
        /// A second call returns at once because of the _isDisposed flag.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;

            PrepareLogoff();

            _messagingContainerManagerService.MessageSourceSummarySet -= MessagingContainerManagerServiceOnMessageSourceSummarySet;

            // Cancels whatever save, delete or refresh was started last.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();

            _isDisposed = true;
        }

        #endregion
    }
}
