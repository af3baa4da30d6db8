/*
 * Hosts the themed main window. The constructor checks its services, reads the system language and
 * the audit trail switch from configuration, and puts the login view into the window only once
 * Loaded fires. On Closing, a main view model in the content gets two chances to cancel the close.
 * If it allows the close, it is disposed and a logoff record is written to the audit trail; any
 * exception there is logged and a data store recovery is recommended. On Closed, the recovery
 * service's running flag is cleared and both close handlers are removed.
 */
namespace QuareVel.ANNA.Application;

using System;
using DevExpress.Xpf.Core;
using System.ComponentModel;
using System.Windows;
using Application.ViewModels;
using Application.Views;
using AuditTrail.Business.Contracts.Services;
using AuditTrail.Contracts;
using AuditTrail.Contracts.Model;
using AuditTrail.Contracts.Model.Settings;
using AuditTrail.Contracts.Services;
using Calendar.Contracts.Services;
using Configuration.Contracts.Services;
using Logger.Contracts.Services;
using QuareVel.ANNA.Modules.Contracts.Login.View;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.SystemConfigurationManagement.Model;
using UserInterface.Infrastructure.Contracts;
using UserInterface.Views.Contracts;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : ThemedWindow
{
    private readonly ILogger _logger;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;
    private readonly IAuditTrailGlobalInformationStorageService _auditTrailGlobalInformationStorageService;
    private readonly IProvideDataStoreRecoveryInformationService _dataStoreRecoveryInformationService;

    /// <summary>
    /// Read once in the constructor, so later changes to the audit trail configuration do not
    /// affect logoff logging for this window.
    /// </summary>
    private readonly bool _isAuditTrailEnabled;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <inheritdoc/>
    public MainWindow(
        ILogFactoryService logFactoryService,
        IUserLoginView view,
        IProvideDateTimeInformation dateTimeInformationService,
        IProvideSetMainWindowElementsService setMainWindowElementsService,
        ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
        IAuditTrailGlobalInformationStorageService auditTrailGlobalInformationStorageService,
        ILoadConfigurationService<AuditTrailConfigurationSettings> auditTrailConfigurationSettingsService,
        ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
        IProvideDataStoreRecoveryInformationService dataStoreRecoveryInformationService)
    {
        // These four services are used only during construction or captured by the Loaded handler,
        // so they are checked here but not stored in fields.
        if (setMainWindowElementsService is null)
            throw new ArgumentNullException(nameof(setMainWindowElementsService));

        if (auditTrailConfigurationSettingsService is null)
            throw new ArgumentNullException(nameof(auditTrailConfigurationSettingsService));

        if (loadCommonSystemConfigurationService is null)
            throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));

        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _auditTrailInformationSaveService = auditTrailInformationSaveService ?? throw new ArgumentNullException(nameof(auditTrailInformationSaveService));
        _auditTrailGlobalInformationStorageService = auditTrailGlobalInformationStorageService ?? throw new ArgumentNullException(nameof(auditTrailGlobalInformationStorageService));
        _dataStoreRecoveryInformationService = dataStoreRecoveryInformationService ?? throw new ArgumentNullException(nameof(dataStoreRecoveryInformationService));
        // All log entries of this window go through this one logger, created under the fixed name
        // ANNA.
        _logger = logFactoryService.Create("ANNA");

        // view is checked after the fields are assigned but before InitializeComponent, so a null
        // view stops construction before any XAML is loaded.
        if (view is null)
            throw new ArgumentNullException(nameof(view));

        this.InitializeComponent();

        // The configuration is loaded once here, and the handler below captures the language code
        // in force at construction.
        var systemLanguageCode = loadCommonSystemConfigurationService.Load().SystemLanguage;

        // The delegate is declared as null first so that the lambda can refer to itself when it
        // unsubscribes.
        RoutedEventHandler handler = null;
        handler = (sender, _) =>
        {
            // False means the current content refused to be suspended. In that case the handler
            // stays attached and tries again the next time Loaded fires.
            var x = setMainWindowElementsService.TrySetMainWindowContent(view, systemLanguageCode);

            if (x)
                this.Loaded -= handler;
        };

        _isAuditTrailEnabled = auditTrailConfigurationSettingsService.Load().EnableAuditTrail;

        // Subscribed only after the handler and the audit flag are set, so neither is missing when
        // these events fire.
        this.Loaded += handler;
        this.Closing += this.OnMainWindowClosing;
        this.Closed += this.OnMainWindowClosed;
    }

    /// <summary>
    /// Handles the <see cref="Window.Closing"/> event.
    /// </summary>
    /// <param name="sender">Host of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void OnMainWindowClosing(object sender, CancelEventArgs e)
    {
        // Only a MainView whose DataContext is a MainViewModel gets these checks. With any other
        // content, such as the login view, the window closes without a veto, disposal or audit
        // entry.
        if (this.Content is not MainView mainView || mainView.DataContext is not MainViewModel mainViewModel)
            return;

        try
        {
            // First check for a missing administrative user
            var stopExecution = mainViewModel.ShallStopCloseApplicationDueToMissingAdministrativeUser();

            if (stopExecution)
            {
                // A null e only skips the cancel. The method still returns without disposing the
                // view model or logging the logoff.
                if (e is not null)
                    e.Cancel = true;

                return;
            }

            // Offer a backup of the data stores
            var continueExecution = mainViewModel.ContinueAfterDataStoresBackup();

            // False from the backup step cancels the close the same way and leaves the view model
            // undisposed.
            if (!continueExecution)
            {
                if (e is not null)
                    e.Cancel = true;

                return;
            }

            // Dispose first; needed to cancel any tasks that can hang closing the application
            mainViewModel.Dispose();

            // Log user logoff
            this.AuditTrailUserLogoff();
        }
        catch (Exception exception)
        {
            // The exception is not rethrown, so the close goes on unless e.Cancel was already set
            // before the throw.
            _logger.Error(exception, $"Error in {nameof(MainWindow)}'s {nameof(this.OnMainWindowClosing)}. This exception is swallowed but check for more information in inner exceptions.");

            _dataStoreRecoveryInformationService.RecommendRecovery();
        }
    }

    /// <summary>
    /// Save user logout information to the audit trail.
    /// </summary>
    private void AuditTrailUserLogoff()
    {
        // With the audit trail disabled, nothing is read from global storage and nothing is saved.
        if (!_isAuditTrailEnabled)
            return;

        // The TryGet results are ignored, so a session may be saved with a null user id or login
        // name.
        _auditTrailGlobalInformationStorageService.TryGet(Signatures.AuditTrailGlobalInformationUserId, out Guid? userId);
        _auditTrailGlobalInformationStorageService.TryGet(Signatures.AuditTrailGlobalInformationUserLoginName, out string userLoginName);

        var session = new AuditTrailSession
        {
            Id = Guid.NewGuid(),
            Origin = AuditTrailSignatures.SessionOriginApplicationClosed,
            Timestamp = _dateTimeInformationService.Now,
            UserId = userId,
            UserLoginName = userLoginName,
        };

        // The closing is recorded as a single Insert entry with sequence 0 and no fields, tied to
        // the session through session.Id.
        var auditTrailDataEntry = new DtoAuditTrailDataEntry
        {
            Id = Guid.NewGuid(),
            SessionId = session.Id,
            Sequence = 0,
            EntityName = "Application closed",
            Operation = AuditTrailOperation.Insert,
            Fields = Array.Empty<AuditTrailEntityField>(),
        };

        var auditTrailInformation = new DtoAuditTrailInformation
        {
            Session = session,
            Entries = new[] { auditTrailDataEntry },
        };

        try
        {
            // Save reports failure through a false flag and then puts its message in the second
            // value. The exception thrown for it is caught below, so a failed save only produces a
            // log entry.
            var (saved, savedId) = _auditTrailInformationSaveService.Save(auditTrailInformation);

            if (!saved)
                throw new ApplicationException($"Audit trail save failed with message: {savedId}");
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while saving audit trail information.");
        }
    }

    /// <summary>
    /// Handles the <see cref="Window.Closed"/> event.
    /// </summary>
    /// <param name="sender">Host of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void OnMainWindowClosed(object sender, EventArgs e)
    {
        // The flag is cleared on Closed rather than Closing, so it stays set whenever the close is
        // cancelled.
        _dataStoreRecoveryInformationService.IsApplicationRunning = false;

        // Removing both handlers releases the window's references to its own methods once it can
        // no longer close again.
        this.Closing -= this.OnMainWindowClosing;
        this.Closed -= this.OnMainWindowClosed;
    }
}
