/*
 * View model for a console that recovers the administrative user account with a request/activation
 * code pair. Initialize loads the user-management configuration and generates a short request
 * code. The user enters an activation code and a new password. The start command is enabled only
 * when all three fields are non-blank and the validator accepts the code pair. StartRecovery
 * guards against overlapping runs with a flag and lock, then checks password complexity and
 * revalidates the codes. It then asks the recovery service to reset the account and reports the
 * outcome in a message box.
 */
using System.Windows;

using DevExpress.Mvvm;

using QuareVel.ANNA.Application.Resources;
using QuareVel.Cas.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Application.ViewModels;

public class RecoveryConsoleViewModel : ViewModelBase, IProvideViewModelInitialization
{
    private readonly ILogger _logger;
    private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserManagementConfigurationService;
    private readonly IValidateActivationCodeService _activationCodeValidationService;
    private readonly IProvideUserLoginRecoveryService _userLoginRecoveryService;
    private readonly IValidatePasswordComplexityService _passwordComplexityValidationService;
    /// <summary>
    /// StartRecovery takes the first provider whose category matches the user-management category.
    /// That provider turns a complexity error id into display text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageIdProviderServices;

    /// <summary>
    /// Stays null until Initialize runs, so Initialize must be called before this field is read.
    /// </summary>
    private UserManagementConfiguration _userMangementConfiguration = null!;

    /// <summary>
    /// Looked up through ViewModelBase on every access rather than cached.
    /// </summary>
    public IMessageBoxService MessageBoxService => GetService<IMessageBoxService>();

    public string RequestCode
    {
        get => GetProperty(() => RequestCode);
        set => SetProperty(() => RequestCode, value);
    }

    public string ActivationCode
    {
        get => GetProperty(() => ActivationCode);
        set => SetProperty(() => ActivationCode, value);
    }

    public string NewPassword
    {
        get => GetProperty(() => NewPassword);
        set => SetProperty(() => NewPassword, value);
    }

    /// <summary>
    /// Checked without the lock as a quick exit, but set and cleared only under
    /// _isReocveryRunningLocker.
    /// </summary>
    private bool _isRecoveryRunning;
    private readonly object _isReocveryRunningLocker = new();

    private System.Windows.Input.ICommand? _startRecoveryCommand;
    /// <summary>
    /// Created on first access and then reused. Its CanExecute is IsStartRecoveryAvailable, so the
    /// button stays disabled while a recovery runs or the inputs are incomplete.
    /// </summary>
    public System.Windows.Input.ICommand StartRecoveryCommand => _startRecoveryCommand ??= new DelegateCommand(
        StartRecovery, IsStartRecoveryAvailable);

    public RecoveryConsoleViewModel(
        ILogFactoryService logFactoryService,
        ILoadConfigurationService<UserManagementConfiguration> loadUserManagementConfigurationService,
        IValidatePasswordComplexityService passwordComplexityValidationService,
        IValidateActivationCodeService activationCodeValidationService,
        IProvideUserLoginRecoveryService userLoginRecoveryService,
        IProvideMessageIdInformationService[] messageIdProviderServices)
    {
        // Checked separately because it is used only to create _logger and is not stored.
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _loadUserManagementConfigurationService = loadUserManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserManagementConfigurationService));
        _passwordComplexityValidationService = passwordComplexityValidationService ?? throw new ArgumentNullException(nameof(passwordComplexityValidationService));
        _activationCodeValidationService = activationCodeValidationService ?? throw new ArgumentNullException(nameof(activationCodeValidationService));
        _userLoginRecoveryService = userLoginRecoveryService ?? throw new ArgumentNullException(nameof(userLoginRecoveryService));
        _messageIdProviderServices = messageIdProviderServices ?? throw new ArgumentNullException(nameof(messageIdProviderServices));

        _logger = logFactoryService.Create("RecoveryConsole");
    }


    /// <summary>
    /// The parameter is ignored. Any failure while loading the configuration or creating the code
    /// is logged and rethrown, so the caller still sees it.
    /// </summary>
    public void Initialize(object parameter)
    {
        try
        {
            _userMangementConfiguration = _loadUserManagementConfigurationService.Load();

            RequestCode = GetRequestCode();
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while intialization recovery console.");
            throw;
        }
    }


    /// <summary>
    /// An exception from the validator is treated the same as an invalid code pair, so the command
    /// is disabled rather than failing.
    /// </summary>
    private bool IsStartRecoveryAvailable()
    {
        if (_isRecoveryRunning)
            return false;

        if (string.IsNullOrWhiteSpace(RequestCode) || string.IsNullOrWhiteSpace(ActivationCode) || string.IsNullOrWhiteSpace(NewPassword))
            return false;

        try
        {
            return _activationCodeValidationService.IsValid(RequestCode, ActivationCode);
        }
        catch
        {
            // ignored
        }

        return false;
    }


    private void StartRecovery()
    {
        if (_isRecoveryRunning)
            return;

        try
        {
            // This re-check under the lock means that, of two calls passing the unlocked check
            // together, only one sets the flag and continues.
            lock (_isReocveryRunningLocker)
            {
                if (_isRecoveryRunning)
                    return;

                _isRecoveryRunning = true;
            }

            var passwordComplexityResult = _passwordComplexityValidationService.IsPasswordComplexitySatisfied(NewPassword);
            // When complexity fails, a translated message causes the console to reset. It gets a
            // fresh request code and clears both inputs, so the old activation code no longer
            // matches. Without a translation only the generic failure is shown. Either way no
            // recovery is attempted.
            if (passwordComplexityResult.ComplexityRulesFulfilled == false)
            {
                var messageIdProvider = _messageIdProviderServices.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);

                var messageText = messageIdProvider?.GetMessageTextOrDefault(passwordComplexityResult.ErrorMessageId);

                if (string.IsNullOrEmpty(messageText) == false)
                {
                    MessageBoxService.Show(messageText, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);

                    RequestCode = GetRequestCode();
                    ActivationCode = null!;
                    NewPassword = null!;
                }
                else
                {
                    MessageBoxService.Show(StringResources.RecoveryConsole_RecoveryFailed, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
                }

                return;
            }

            // The code pair is validated again at execution time. A false result returns without
            // any message.
            if (_activationCodeValidationService.IsValid(RequestCode, ActivationCode) == false)
                return;

            var result = _userLoginRecoveryService.TryRecoverAdministrativeUserAccount(NewPassword);
            if (result)
            {
                MessageBoxService.Show(StringResources.RecoveryConsole_CompletedSuccessfully, DialogResources.UiDialogTitle_Information, MessageBoxButton.OK);
            }
            else
            {
                MessageBoxService.Show(StringResources.RecoveryConsole_RecoveryFailed, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
            }
        }
        catch (Exception)
        {
            MessageBoxService.Show(StringResources.RecoveryConsole_RecoveryFailed, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
        }
        finally
        {
            // Runs on every exit after the try is entered, including the early returns, and clears
            // the flag.
            lock (_isReocveryRunningLocker)
            {
                _isRecoveryRunning = false;
            }
        }
    }


    private string GetRequestCode()
    {
        // A GUID's default text is 8-4-4-4-12 hex digits with hyphens. Index 9 starts the second
        // group, so "1b4e28ba-2fa1-11d2-883f-0016d3cca427" yields "2FA1", one of 65,536 possible
        // codes.
        return Guid.NewGuid().ToString().Substring(9, 4).ToUpper();
    }
}
