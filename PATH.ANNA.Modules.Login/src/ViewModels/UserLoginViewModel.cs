/*
 * Drives the login screen and the switch between it and the main application view. The constructor
 * loads the system language, applies it to the thread culture and the labels, and builds a header
 * logoff control bound to this view model. Initialize tries an auto login only on its first call,
 * and LoginCommand runs an asynchronous authentication that pressing the same button again
 * cancels. On success DoLogin stores the user for the audit trail and user management, resolves
 * the main view from a new lifetime scope and shows it with the logoff control in the header.
 * Logoff undoes those steps, writes an audit-trail logoff entry when enabled, shows a login view
 * again and disposes the scope that DoLogin created.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.Login.ViewModel;
using QuareVel.ANNA.Modules.Login.Resources;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.Services.Contracts.SystemMaintenance;
using QuareVel.ANNA.UserInterface.Infrastructure.Contracts;
using QuareVel.ANNA.UserInterface.Views.Contracts;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using System.Globalization;
using DevExpress.Xpf.Core;
using System.Windows;
using QuareVel.ANNA.Modules.Contracts.Login.View;
using System.Windows.Input;

namespace QuareVel.ANNA.Modules.Login.ViewModels;

/// <summary>
/// Distinct header item type for the logoff button placed in the main window header; it adds
/// nothing to its base.
/// </summary>
public sealed class LogoffWindowHeaderItemControl : HeaderItemControl
{
}

/// <summary>
/// Focus request for the two login inputs; a new request targets the login name field unless its
/// token is changed.
/// </summary>
public class AddUserLoginFocusRequest : AddFocusRequest<AddUserLoginFocusRequest.FocusToken>
{
    /// <summary>
    /// Tokens that FocusRequester uses to move keyboard focus between the login name and password
    /// inputs.
    /// </summary>
    public enum FocusToken
    {
        LoginName = 0,
        Password,
    }

    public AddUserLoginFocusRequest() : base()
    {
        Token = FocusToken.LoginName;
    }
}

/// <summary>
/// Holds one login session at a time: DoLogin fills the main window and the session state, and
/// Logoff clears them again.
/// </summary>
internal class UserLoginViewModel : FocusRequesterViewModel<AddUserLoginFocusRequest.FocusToken>, IUserLoginViewModel, IProvideViewModelInitialization
{
    #region Fields

    private readonly ILogger _logger;
    private readonly IAuthenticateUserService _authenticateUserService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserProfileManagementConfigurationService;
    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
    private readonly IProvideSetMainWindowElementsService _setMainWindowElementsService;
    private readonly ISetupUserManagementSystemInformationService _setupUserManagementSystemInformationService;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IAuditTrailGlobalInformationStorageService _auditTrailGlobalInformationStorageService;
    private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;
    private readonly IMessagingContainerManagerService _messageContainerService;
    private readonly IProvideUnhandledExceptionHelperService _unhandledExceptionHelperService;
    private readonly IProvideDataStoreRecoveryInformationService _dataStoreRecoveryInformationService;

    private readonly IProvideStandaloneApplicationDataStorePackService _databasePackService;
    /// <summary>
    /// Created once in the constructor and reused; DoLogin inserts it at the front of the header
    /// items and Logoff removes it.
    /// </summary>
    private readonly LogoffWindowHeaderItemControl _logoffWindowHeaderItemControl;
    /// <summary>
    /// Read once at construction, so audit configuration changes made later do not affect logoff
    /// auditing.
    /// </summary>
    private readonly bool _isAuditTrailEnabled;

    /// <summary>
    /// Scope that owns the main view of the current session; set by DoLogin, disposed and set to
    /// null by Logoff, so it is null while logged off.
    /// </summary>
    private ITypeResolverService _mainViewLifetimeScope;
    /// <summary>
    /// Shared by the running login and the cancel press; replaced after a cancellation because a
    /// cancelled source cannot be reset.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Language for the login screen; defaults to "en" when the configuration value is blank and is
    /// reloaded on every logoff.
    /// </summary>
    private string _systemLanguage;

    #endregion Fields

    #region SyncServices

    /// <summary>
    /// Looked up from the view model's service container on each access rather than injected.
    /// </summary>
    public IMessageBoxService MessageBoxService => GetService<IMessageBoxService>();

    #endregion SyncServices

    #region UI label properties

    /// <summary>
    /// Label texts are read from StringResources on each access; UpdateUiLabels sets the thread
    /// culture and raises change notifications so bindings read them again.
    /// </summary>
    public string LoginBoxLayoutGroupHeader => StringResources.Login_Box_LayoutGroup_Header;
    public string UsernameLabel => StringResources.Login_UserName_LayoutItem_Label;
    public string UsernameNullText => StringResources.Login_UserName_TextEdit_NullText;
    public string PasswordLabel => StringResources.Login_Password_LayoutItem_Label;
    public string PasswordNullText => StringResources.Login_Password_TextEdit_NullText;
    public string LoggingInMessage => StringResources.Login_LoggingInMessage_TextBlock_Text;

    /// <summary>
    /// Switches to the cancel text while a login is running; the IsLoading setter raises the change
    /// notification for this property.
    /// </summary>
    public string LoginButtonContent
    {
        get
        {
            return IsLoading ? StringResources.Cancel_Login_Button_Content : StringResources.Login_Login_Button_Content;
        }
    }
    /// <summary>
    /// Bound as the content of the header logoff control; DoLogin sets it to the logoff text, with
    /// the user's full name appended when one is present.
    /// </summary>
    public string LogoffButtonContent
    {
        get
        {
            return GetProperty(() => LogoffButtonContent);
        }
        set
        {
            SetProperty(() => LogoffButtonContent, value);
        }
    }

    private AuthenticationResult? _authResult;
    /// <summary>
    /// Maps failure kinds to one of two messages; Successfully, null and any other value give null,
    /// so no message shows. For example, UserAccountIsLocked gives the locked message and
    /// BadUserOrPassword gives the general failure message.
    /// </summary>
    public string LoginResultLabel
    {
        get
        {
            return _authResult switch
            {
                AuthenticationResult.BadUserOrPassword => StringResources.Login_LoginFailedMessage_LoginResultKindConverter_TextBlock_Text,
                AuthenticationResult.FailureUserAccountCorrupt => StringResources.Login_LoginFailedMessage_LoginResultKindConverter_TextBlock_Text,
                AuthenticationResult.Failure => StringResources.Login_LoginFailedMessage_LoginResultKindConverter_TextBlock_Text,
                AuthenticationResult.FailureDataStoreConnectionProblem => StringResources.Login_LoginFailedMessage_LoginResultKindConverter_TextBlock_Text,
                AuthenticationResult.UserAccountIsLocked => StringResources.Login_UserLockedMessage_LoginResultKindConverter_TextBlock_Text,
                _ => null,
            };
        }
    }

    #endregion UI label properties

    /// <summary>
    /// False until Initialize has run once; it keeps auto login to the first Initialize call of
    /// this instance.
    /// </summary>
    public bool IsFirstStartUp
    {
        get { return GetProperty(() => IsFirstStartUp); }
        set { SetProperty(() => IsFirstStartUp, value); }
    }

    public string LoginName
    {
        get { return GetProperty(() => LoginName); }
        set { SetProperty(() => LoginName, value); }
    }

    public string Password
    {
        get { return GetProperty(() => Password); }
        set { SetProperty(() => Password, value); }
    }

    /// <summary>
    /// Also notifies LoginButtonContent so the button swaps between its login and cancel text.
    /// </summary>
    public bool IsLoading
    {
        get { return GetProperty(() => IsLoading); }
        set { SetProperty(() => IsLoading, value); RaisePropertyChanged(nameof(LoginButtonContent)); }
    }

    /// <summary>
    /// Backed by the same field LoginResultLabel reads, so every set raises that label's change
    /// notification.
    /// </summary>
    public AuthenticationResult? AuthResult
    {
        get { return _authResult; }
        set { _authResult = value; RaisePropertyChanged(nameof(LoginResultLabel)); }
    }

    private ICommand _loginCommand;
    /// <summary>
    /// Created once on first access; it can execute only when both LoginName and Password are
    /// non-empty. While a login runs it still serves as the cancel button, because the password is
    /// only cleared after the await completes.
    /// </summary>
    public ICommand LoginCommand
    {
        get
        {
            return _loginCommand ??= new DelegateCommand(this.Login, this.IsLoginAvailable);
        }
    }

    private ICommand _logoffCommand;
    /// <summary>
    /// Bound to the header logoff control created in the constructor.
    /// </summary>
    public ICommand LogoffCommand
    {
        get
        {
            return _logoffCommand ??= new DelegateCommand(Logoff);
        }
    }

    #region Constructors

    /// <summary>
    /// Three services are only used inside the constructor and are not kept: the resource
    /// dictionary provider, the audit settings loader and the log factory.
    /// </summary>
    public UserLoginViewModel(ILogFactoryService logFactoryService, IAuthenticateUserService authenticateUserService, IProvideDateTimeInformation dateTimeInformationService,
        ILoadConfigurationService<UserManagementConfiguration> loadUserProfileManagementConfigurationService, ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
        IProvideSetMainWindowElementsService setMainWindowElementsService, IProvideApplicationResourceDictionaryService applicationResourceDictionaryProviderService,
        ISetupUserManagementSystemInformationService setupUserManagementSystemInformationService, ITypeResolverService typeResolverService,
        IAuditTrailGlobalInformationStorageService auditTrailGlobalInformationStorageService, ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
        ILoadConfigurationService<AuditTrailConfigurationSettings> auditTrailConfigurationSettingsService, IMessagingContainerManagerService messageContainerService,
        IProvideUnhandledExceptionHelperService unhandledExceptionHelperService, IProvideDataStoreRecoveryInformationService dataStoreRecoveryInformationService,
        IProvideStandaloneApplicationDataStorePackService databasePackService)
    {
        if (applicationResourceDictionaryProviderService == null)
        {
            throw new ArgumentException(nameof(applicationResourceDictionaryProviderService));
        }

        if (auditTrailConfigurationSettingsService == null)
        {
            throw new ArgumentNullException(nameof(auditTrailConfigurationSettingsService));
        }

        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _authenticateUserService = authenticateUserService ?? throw new ArgumentException(nameof(authenticateUserService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _loadUserProfileManagementConfigurationService = loadUserProfileManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserProfileManagementConfigurationService));
        _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
        _setMainWindowElementsService = setMainWindowElementsService ?? throw new ArgumentException(nameof(setMainWindowElementsService));
        _setupUserManagementSystemInformationService = setupUserManagementSystemInformationService ?? throw new ArgumentException(nameof(setupUserManagementSystemInformationService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _auditTrailGlobalInformationStorageService = auditTrailGlobalInformationStorageService ?? throw new ArgumentNullException(nameof(auditTrailGlobalInformationStorageService));
        _auditTrailInformationSaveService = auditTrailInformationSaveService ?? throw new ArgumentNullException(nameof(auditTrailInformationSaveService));
        _messageContainerService = messageContainerService ?? throw new ArgumentNullException(nameof(messageContainerService));
        _unhandledExceptionHelperService = unhandledExceptionHelperService ?? throw new ArgumentNullException(nameof(unhandledExceptionHelperService));
        _dataStoreRecoveryInformationService = dataStoreRecoveryInformationService ?? throw new ArgumentNullException(nameof(dataStoreRecoveryInformationService));
        _databasePackService = databasePackService ?? throw new ArgumentNullException(nameof(databasePackService));

        // All log entries of this view model share this logger name.
        _logger = logFactoryService.Create("ANNA.Login");

        // Loads the login view's XAML resources from this module's assembly and adds them to the
        // application-wide dictionaries so the view can find them.
        var resourceDictionary = new ResourceDictionary { Source = new Uri("/PATH.ANNA.Modules.Login;component/Views/UserLogin/Resources/UserLoginViewResources.xaml", UriKind.RelativeOrAbsolute) };
        applicationResourceDictionaryProviderService.ApplicationResourceDictionaries.Add(resourceDictionary);

        // The header control runs LogoffCommand when clicked.
        _logoffWindowHeaderItemControl = new LogoffWindowHeaderItemControl()
        {
            Command = LogoffCommand
        };

        // With this view model as the source, the header button text follows later changes to
        // LogoffButtonContent.
        _logoffWindowHeaderItemControl.SetBinding(System.Windows.Controls.ContentControl.ContentProperty, new System.Windows.Data.Binding("LogoffButtonContent")
        {
            Source = this
        });

        // Explicitly false so that the first Initialize call may run the auto login.
        IsFirstStartUp = false;

        // A null, empty or whitespace-only configured language falls back to "en"; for example "
        // " becomes "en".
        _systemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage;
        if (string.IsNullOrWhiteSpace(_systemLanguage))
        {
            _systemLanguage = "en";
        }
        // Applies the language to the thread culture and refreshes the label bindings before the
        // view is shown.
        UpdateUiLabels(_systemLanguage);

        _cancellationTokenSource = new CancellationTokenSource();

        // Snapshot of the audit switch used by AuditTrailUserLogoff.
        _isAuditTrailEnabled = auditTrailConfigurationSettingsService.Load().EnableAuditTrail;
    }
    #endregion Constructors

    #region IStartableView

    /// <summary>
    /// Called through the view's Start; it decides between auto login and a manual login form.
    /// </summary>
    public void Initialize(object parameter)
    {
        // Check for auto login user.
        var userConfig = _loadUserProfileManagementConfigurationService.Load();
        // Auto login needs a configured user id and runs only before the first Initialize has
        // completed.
        if (userConfig.AutoLoginUserId is not null && !IsFirstStartUp)
        {
            var (authenticationResult, login) = _authenticateUserService.AutoLoginUser(userConfig.AutoLoginUserId.Value);
            // A null result object leaves AuthResult null, which goes to the failure branch and
            // shows no result message.
            AuthResult = authenticationResult?.AuthenticationResult;

            if (AuthResult == AuthenticationResult.Successfully && login is not null)
            {
                // Auto login goes straight into the main view without the login form being used.
                DoLogin(login);
            }
            else
            {
                // On a failed auto login the name field shows the bracketed auto-login label and
                // focus moves to the password field.
                LoginName = $"[{StringResources.Config_AutoLoginUser_LayoutItem_Label}]";
                FocusRequester.RequestFocus(AddUserLoginFocusRequest.FocusToken.Password);
            }

            // Set in both branches, so a later Initialize call on this instance skips auto login.
            IsFirstStartUp = true;
            return;
        }

        // Without auto login the login name field receives focus first.
        IsFirstStartUp = true;
        FocusRequester.RequestFocus(AddUserLoginFocusRequest.FocusToken.LoginName);
    }
    #endregion IStartableView

    #region Methods

    /// <summary>
    /// Both fields must hold text; for example "admin" with an empty password gives false.
    /// </summary>
    private bool IsLoginAvailable()
    {
        return !string.IsNullOrEmpty(LoginName) && !string.IsNullOrEmpty(Password);
    }

    private async void Login()
    {
        // A second press while a login is running cancels its token and returns; the first call
        // then handles the cancellation and resets IsLoading.
        if (IsLoading)
        {
            _cancellationTokenSource.Cancel();
            return;
        }

        try
        {
            // Clears the previous result first so no failure message shows during the new attempt.
            AuthResult = null;
            IsLoading = true;

            // The shared token lets a later press of the same button cancel this call.
            var (authenticationResult, login) = await _authenticateUserService.LoginUserAsync(LoginName, Password, _cancellationTokenSource.Token);
            AuthResult = authenticationResult?.AuthenticationResult;
            // The password is cleared after every completed attempt, successful or not.
            Password = null;

            if (AuthResult == AuthenticationResult.Successfully && login is not null)
            {
                DoLogin(login);
            }
            else
            {
                // After a failure the user retypes only the password, so focus goes there.
                FocusRequester.RequestFocus(AddUserLoginFocusRequest.FocusToken.Password);
            }
        }
        catch (TaskCanceledException)
        {
            // Only a source whose cancellation was requested is replaced; without a new source
            // every later login would see the cancelled token.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = new CancellationTokenSource();
            }
        }
        catch (Exception)
        {
            // Any other exception is shown in a message box instead of ending the command.
            MessageBoxService.Show(string.Format(StringResources.Login_LoginFailed_MessageBox_Text, Environment.NewLine), StringResources.Login_LoginFailed_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        finally
        {
            // Runs on every outcome, restoring the login button text and the idle state.
            IsLoading = false;
        }
    }

    /// <summary>
    /// Shared by manual login and auto login; it turns an authenticated user into a running
    /// session.
    /// </summary>
    private void DoLogin(AuthenticationUserInformation userInformation)
    {
        // Clears the flag that Logoff sets, so the new session runs with normal
        // unhandled-exception handling.
        _unhandledExceptionHelperService.IsApplicationPreparingToLogoff = false;

        // A recommendation raised during an earlier failed logoff triggers packing the data stores
        // here; it is cleared only if packing does not throw.
        if (_dataStoreRecoveryInformationService.IsRecoveryRecommended)
        {
            // Do database maintenance...
            try
            {
                _databasePackService.TryPack();
                _dataStoreRecoveryInformationService.CleanRecommendation();
            }
            catch (Exception ex)
            {
                // A packing failure is logged and reported, and the login still continues.
                _logger.Error(ex, $"Failure while packing data stores.");

                MessageBoxService.Show("Database maintenance execution failed. Please let the system administrator know of this message.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        // When the user has no language, the thread culture and the logoff button text stay as
        // they were.
        if (userInformation.UserLanguage != null)
        {
            // The user's language must be a valid culture name, since the CultureInfo constructor
            // throws otherwise.
            var cultureInfo = new CultureInfo(userInformation.UserLanguage);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            if (!string.IsNullOrEmpty(userInformation.UserFullName))
            {
                LogoffButtonContent = StringResources.Login_Logoff_WindowHeaderButton_Content + ": " + userInformation.UserFullName;
            }
            else 
            {
                LogoffButtonContent = StringResources.Login_Logoff_WindowHeaderButton_Content;
            }
        }
        // Stores the user id and login name so audit entries are attributed to this user;
        // AuditTrailUserLogoff reads them back.
        _auditTrailGlobalInformationStorageService.TryStore(Signatures.AuditTrailGlobalInformationUserId, userInformation.UserId);
        _auditTrailGlobalInformationStorageService.TryStore(Signatures.AuditTrailGlobalInformationUserLoginName, userInformation.UserLoginName);
        _setupUserManagementSystemInformationService.SetupAuthenticationUserInformation(userInformation);

        // A fresh scope per login lets Logoff dispose the main view and everything resolved with
        // it in one step.
        _mainViewLifetimeScope = _typeResolverService.CreateLifetimeScope();
        var vm = _mainViewLifetimeScope.Resolve<IMainView>();

        // Falls back to "en" when the user has no language.
        _setMainWindowElementsService.TrySetMainWindowContent(vm, userInformation.UserLanguage ?? "en");

        ((IList<object>) _setMainWindowElementsService.MainWindowHeaderItems)?.Insert(0, _logoffWindowHeaderItemControl);

        // Clears the name so the login form is empty after the next logoff.
        LoginName = null;

        // Marks the session as running; Logoff sets it back to false.
        _dataStoreRecoveryInformationService.IsApplicationRunning = true;
    }

    /// <summary>
    /// Ends the session in steps that mirror DoLogin, after the main view has had a chance to
    /// refuse.
    /// </summary>
    private void Logoff()
    {
        // Prepare request from user to not stop application flow, when user logs out.
        _unhandledExceptionHelperService.IsApplicationPreparingToLogoff = true;

        // Resolved from the session scope so the existing main view instance is asked; null when
        // no session scope exists.
        IMainView mainView = _mainViewLifetimeScope?.Resolve<IMainView>();
        try
        {
            // An objection from the main view stops the logoff before anything is torn down.
            if (mainView is not null && mainView.AnySystemObjectionToQuit())
            {
                return;
            }

            (mainView as IProvidePrepareLogoff)?.PrepareLogoff();

            // Must run before the stored user id and login name are cleared below, since the audit
            // entry reads them.
            AuditTrailUserLogoff();

            _systemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage; // Load language at logoff to support runtime changes of the language.
        }
        catch (Exception ex)
        {
            // Failures in these steps are logged and not rethrown, and the logoff goes on.
            _logger.Error(ex, "Error in UserLoginViewModel's Logoff. This exception is swallowed but check for more information in inner exceptions.");

            // Makes the next DoLogin pack the data stores.
            _dataStoreRecoveryInformationService.RecommendRecovery();
        }

        // Login labels switch back to the system language even after a failed preparation step.
        UpdateUiLabels(_systemLanguage);

        // Resolved from the root resolver, not from the session scope that is about to be
        // disposed.
        var vm = _typeResolverService.Resolve<IUserLoginView>();

        // If the window does not accept the login view, the method returns early and the user,
        // header item and session scope stay in place.
        if (!_setMainWindowElementsService.TrySetMainWindowContent(vm, _systemLanguage))
        {
            return;
        }

        // Removes the user from the audit trail's global information so later entries are not
        // attributed to them.
        _auditTrailGlobalInformationStorageService.TryStore(Signatures.AuditTrailGlobalInformationUserId, (Guid?) null);
        _auditTrailGlobalInformationStorageService.TryStore(Signatures.AuditTrailGlobalInformationUserLoginName, (string) null);

        // Null clears the authenticated user in user management.
        _setupUserManagementSystemInformationService.SetupAuthenticationUserInformation(null);

        ((IList<object>) _setMainWindowElementsService.MainWindowHeaderItems)?.Remove(_logoffWindowHeaderItemControl);

        // Messages from the ended session are cleared so the next user does not see them.
        _messageContainerService.ClearAllMessages();

        // Disposing the scope releases the main view resolved in DoLogin; the field is set to null
        // so a repeated logoff does not reuse it.
        _mainViewLifetimeScope?.Dispose();
        _mainViewLifetimeScope = null;

        _dataStoreRecoveryInformationService.IsApplicationRunning = false;
    }

    /// <summary>
    /// Writes one audit session with a single "Log off" entry for the user stored at login, only
    /// when auditing was enabled at construction.
    /// </summary>
    private void AuditTrailUserLogoff()
    {
        if (!_isAuditTrailEnabled)
        {
            return;
        }

        _auditTrailGlobalInformationStorageService.TryGet(Signatures.AuditTrailGlobalInformationUserId, out Guid? userId);
        _auditTrailGlobalInformationStorageService.TryGet(Signatures.AuditTrailGlobalInformationUserLoginName, out string loginName);

        // The session gets a new id and the current time from the date-time service; the entry
        // refers to it by that id.
        var session = new AuditTrailSession
        {
            Id = Guid.NewGuid(),
            Origin = AuditTrailSignatures.SessionOriginUserLogoff,
            Timestamp = _dateTimeInformationService.Now,
            UserId = userId,
            UserLoginName = loginName,
        };

        // The only entry of its session, hence sequence 0.
        var entry = new DtoAuditTrailDataEntry
        {
            Id = Guid.NewGuid(),
            SessionId = session.Id,
            Sequence = 0,
            EntityName = "Log off",
            Operation = AuditTrailOperation.Create,
        };

        DtoAuditTrailInformation dtoAuditTrailInformation = new()
        {
            Session = session,
            Entries = new[] { entry },
        };

        try
        {
            // Save reports failure through its return value rather than by throwing.
            var (success, failureMessage) = _auditTrailInformationSaveService.Save(dtoAuditTrailInformation);
            if (!success)
            {
                var message = $"Audit trail save failed with message: {failureMessage}";
                // A reported failure is turned into an exception so it is logged by the same catch
                // as thrown errors; neither reaches the caller.
                throw new ApplicationException(message);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while saving audit trail information.");
        }
    }

    /// <summary>
    /// A null code keeps the current thread culture and only refreshes the bindings; a non-null
    /// code must be a valid culture name, since CultureInfo throws otherwise.
    /// </summary>
    private void UpdateUiLabels(string languageCode)
    {
        if (languageCode != null)
        {
            var cultureInfo = new CultureInfo(languageCode);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
        // Notify all properties that are user-interface language specific.
        RaisePropertyChanged(nameof(LoginBoxLayoutGroupHeader));
        RaisePropertyChanged(nameof(UsernameLabel));
        RaisePropertyChanged(nameof(UsernameNullText));
        RaisePropertyChanged(nameof(PasswordLabel));
        RaisePropertyChanged(nameof(PasswordNullText));
        RaisePropertyChanged(nameof(LoggingInMessage));
        // Included so the button text also follows the new culture.
        RaisePropertyChanged(nameof(LoginButtonContent));
    }
    #endregion Methods
}
