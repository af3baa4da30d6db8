/*
 * Boots the WPF application: it builds the dependency container, sets up logging, sub-reports,
 * system information and the theme, then handles command-line switches or starts the normal run.
 * Startup goes in a fixed order: container registration, resolving services, an optional Noah
 * register or unregister that ends the process, configuration loading, connecting to Noah, and
 * finally showing the patient viewer main window. Each failure after the switches closes the
 * splash screen, shows a message box and shuts down with its own negative exit code. The
 * constructor's Startup handler shows the splash screen, so that screen must be resolved before
 * base.OnStartup raises the event.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Connectivity.Noah;
using QuareVel.Extensions.Compression.Services;
using QuareVel.FileSystem;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Kernel.Extensions.JsonConfiguration;
using QuareVel.Configuration.Json.Services;
using QuareVel.Kernel.Extensions.JsonSerialization;
using QuareVel.Kernel.Extensions.Log4Net;
using QuareVel.Kernel.Extensions.Log4Net.Logger;
using QuareVel.Nora.Connectivity;
using QuareVel.Nora.Model;
using QuareVel.Nora.PatientViewer;
using QuareVel.PatientManagement.Model;
using QuareVel.Reports;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Services.ResourceManagers;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.UserInterface.Contracts.Gui.Services.Theme;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.Model.Printing;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.Wpf.WithDevExpress;
using QuareVel.TestViewer.Abr;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Assr.WindowsForms;
using QuareVel.TestViewer.Basd.WindowsForms;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms;
using QuareVel.TestViewer.DpoaeThreshold.WindowsForms;
using QuareVel.TestViewer.Etf.WindowsForms;
using QuareVel.TestViewer.MagicAudio.WindowsForms;
using QuareVel.TestViewer.MagicScreen.WindowsForms;
using QuareVel.TestViewer.Match.WindowsForms;
using QuareVel.TestViewer.Maus.WindowsForms;
using QuareVel.TestViewer.Pta.WindowsForms;
using QuareVel.TestViewer.Reflex.WindowsForms;
using QuareVel.TestViewer.Sun.WindowsForms;
using QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms;
using QuareVel.TestViewer.TeoaeQuick.WindowsForms;
using QuareVel.TestViewer.Tymp.WindowsForms;
using QuareVel.TestViewer.Ust.WindowsForms;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress;
using QuareVel.Device.Communication;
using Mono.Options;
using QuareVel.JALROVEX.Communication;
using QuareVel.Device.Communication.Windows.Ftdi22x;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.JALROVEX.FlashData;
using QuareVel.JALROVEX.Services;
using QuareVel.TestViewer.Services;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Services;

namespace QuareVel.Nora
{
  /// <summary>
  /// Application entry object that owns the root type resolver for the lifetime of the process and
  /// releases it in Dispose.
  /// </summary>
  public class App : Application, IDisposable
  {
    #region private fields

    /// <summary>
    /// Set by RegistrationComplete in OnStartup; every later service lookup goes through it.
    /// </summary>
    private ITypeResolverService _rootTypeResolver;
    /// <summary>
    /// Stays null until it is resolved just before base.OnStartup, so the early exits for Noah
    /// register or unregister never show a splash screen.
    /// </summary>
    private ISplashScreenService _splashScreenService;

    #endregion

    #region ctors

    public App()
    {
      // The logger type must be chosen before anything asks the factory for a logger, which is why
      // it is set in the constructor.
      LogFactory.Instance.LogApplication = typeof(Log4NetLogger);
      // Subscribed here, but only raised by base.OnStartup inside OnStartup, after the splash
      // service has been assigned.
      Startup += OnApplicationStartUp;
    }

    #endregion

    #region overrides

    protected override void OnStartup(StartupEventArgs e)
    {
      // Gives every FrameworkElement the current culture's language tag, so that WPF bindings
      // format numbers and dates for the user's locale instead of en-US.
      FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));

      // Determine application branding
      ApplicationBranding applicationBranding = ApplicationBranding.QuareVel;

      // Determine configuration file path and name
      var configurationFileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
      
      // Branding is fixed to QuareVel above, so only the first case runs here. The base folder is
      // CommonApplicationData, typically C:\ProgramData. The default branch falls back to the
      // QuareVel path.
      switch (applicationBranding)
      {
        case ApplicationBranding.QuareVel:
          configurationFileName = Path.Combine(configurationFileName, @"QUAREVEL GmbH\NoRa\NoRa.json");
          break;

        case ApplicationBranding.Jaltatec:
          configurationFileName = Path.Combine(configurationFileName, @"Jaltatec\NoBi\NoBi.json");
          break;

        case ApplicationBranding.Zalrorio:
          configurationFileName = Path.Combine(configurationFileName, @"Zalrorio\NaRa\NaRa.json");
          break;

        default:
          configurationFileName = Path.Combine(configurationFileName, @"QUAREVEL GmbH\NoRa\NoRa.json");
          break;
      }

      // All registrations below must be made on this instance before RegistrationComplete builds
      // the resolver.
      var typeManagement = new AutofacTypeManagementService();
      var infrastructureTypeManagement = new InfrastructureTypeRegistrationService(typeManagement);

      DependencyRegistrationNoRaServices.RegisterFrameworkServices(typeManagement, configurationFileName);
      DependencyRegistrationUserInterfaceWpfDevExpress.RegisterServices(typeManagement);
      DependencyRegistrationNoRaServices.RegisterServices(typeManagement, configurationFileName);

      NoRaRegistrationFactory.RegisterApplicationModules(infrastructureTypeManagement);

      // Ends registration; after this point types are only resolved, never registered.
      _rootTypeResolver = typeManagement.RegistrationComplete();

      // Logging setup is optional: it is configured only if some module registered a configuring
      // service.
      if (_rootTypeResolver.IsResolvable<IConfigureLoggingService>())
        _rootTypeResolver.Resolve<IConfigureLoggingService>().Configure();

      // register subreports 
      try
      {
        // Each test type adds its own sub-reports to the shared registration service; a failure in
        // any of them ends startup with the exception.
        var subReportService = _rootTypeResolver.Resolve<IProvideSubReportRegistrationService>();
        AbrReportRegistrationService.RegisterSubReports(subReportService);
        AssrSubReportRegistrationService.RegisterSubReports(subReportService);
        BasdSubReportRegistrationService.RegisterSubReports(subReportService);
        PtaSubReportRegistrationService.RegisterSubReports(subReportService);
        DpoaeDiagnosticSubReportRegistrationService.RegisterSubReports(subReportService);
        DpoaeThresholdSubReportRegistrationService.RegisterSubReports(subReportService);
        EtfSubReportRegistrationService.RegisterSubReports(subReportService);
        MagicAudioSubReportRegistrationService.RegisterSubReports(subReportService);
        MagicScreenSubReportRegistrationService.RegisterSubReports(subReportService);
        MatchSubReportRegistrationService.RegisterDpoaeDiagnosticSubReports(subReportService);
        MausSubReportRegistrationService.RegisterSubReports(subReportService);
        ReflexSubReportRegistrationService.RegisterSubReports(subReportService);
        TeoaeDiagnosticSubReportRegistrationService.RegisterSubReports(subReportService);
        TeoaeQuickSubReportRegistrationService.RegisterSubReports(subReportService);
        TympSubReportRegistrationService.RegisterSubReports(subReportService);
        UstSubReportRegistrationService.RegisterSubReports(subReportService);
      }
      catch (Exception)
      {
        throw;
      }


      // Both services are resolved, but only the system information service is checked for null
      // before the two Setup calls.
      var setupAppService = _rootTypeResolver.Resolve<ISetupApplicationSystemInformationService>();
      var setupAppEnvironment = _rootTypeResolver.Resolve<ISetupApplicationEnvironmentInformationService>();
      // This is the folder of the JSON configuration file, for example the NoRa folder under
      // CommonApplicationData, not the folder of the executable; it is also used later as the JIT
      // profile root.
      var executableDirectory = Path.GetDirectoryName(configurationFileName);

      if (setupAppService != null)
      {
        try
        {
          setupAppService.Setup(ApplicationSystem.NoRa, applicationBranding, "NoRa");
          setupAppEnvironment.Setup(executableDirectory, null, null);
        }
        catch (Exception)
        {
          throw;
        }
      }

      // Apply default theme.
      _rootTypeResolver.Resolve<IApplyApplicationTheme>().Apply();

      // command line parameters are processed here
      var optionArguments = e?.Args ?? new string[0];
      // Flags set by the option callbacks below; they keep these defaults whenever an argument is
      // not present.
      var showHelpScreen = false;
      var runNoahModuleRegistration = false;
      var runNoahModuleUnregistration = false;

      try
      {
        // Accepts short and long forms, for example -r or --register and -u or --unregister.
        var options = new OptionSet
      {
        {"r|register", "Register module in Noah", v => runNoahModuleRegistration = true},
        {"u|unregister", "Unregister module in Noah", v => runNoahModuleUnregistration = true},
        {"h|help", "Show this message and exit", v => showHelpScreen = v != null},
      };

        try
        {
          // A parse error passes through the inner catch and is dropped by the outer one, so
          // startup continues with the flags set up to that point.
          options.Parse(optionArguments);
        }
        catch (OptionException)
        {
          throw;
        }
      }
      catch (Exception) { }

      // If both switches are given, registration wins and unregistration is not run.
      if (runNoahModuleRegistration)
      {
        // Registration runs on the already configured container, but before configuration is
        // loaded and before any splash screen or window exists.
        var registrationService = _rootTypeResolver.Resolve<QuareVel.Connectivity.Noah.Contracts.Services.INoahApplicationRegistrationService>();

        if (registrationService.TryRegister())
        {
          MessageBox.Show("Noah registration completed successfully");
        }
        else
        {
          MessageBox.Show("Noah registration failed!");
        }

        // exit the application with code -1
        Current.Shutdown(-1);
        return;
      }
      else if (runNoahModuleUnregistration)
      {
        var registrationService = _rootTypeResolver.Resolve<QuareVel.Connectivity.Noah.Contracts.Services.INoahApplicationRegistrationService>();

        if (registrationService.TryUnregister())
        {
          MessageBox.Show("Noah unregistration completed successfully");
        }
        else
        {
          MessageBox.Show("Noah unregistration failed!");
        }

        // exit the application with code -1
        Current.Shutdown(-1);
        return;
      }

      // resolve splashScreenService
      _splashScreenService = _rootTypeResolver.Resolve<ISplashScreenService>();
      // Raises the Startup event, whose handler shows the splash screen resolved on the line
      // above.
      base.OnStartup(e);

      // Load cofiguration file
      try
      {
        // Loading fails here, before the Noah connection, so a bad configuration ends with exit
        // code -2.
        _rootTypeResolver.Resolve<ILoadConfigurationService<CommonSystemConfiguration>>().Load();
      }
      catch (Exception ex)
      {
        _splashScreenService?.Close();
        MessageBox.Show("Faiure while loading configuration! " + ex.Message);
        Current.Shutdown(-2);
        return;
      }

      // The splash text is updated only when a splash service was resolved; the null-conditional
      // calls here and below allow it to be missing.
      _splashScreenService?.SetText("Connecting to Noah and waiting for clearance...");

      try
      {
        // Any result other than Successful ends with exit code -3, while an exception while
        // connecting ends with -1.
        if (_rootTypeResolver.Resolve<QuareVel.Nora.Connectivity.Contracts.Services.IConnectExternalDataSourceService>().Connect() != QuareVel.Nora.Connectivity.Model.ExternalDataSourceConnectionResult.Successful)
        {
          _splashScreenService?.Close();
          MessageBox.Show("Can't connect to Noah!");
          Current.Shutdown(-3);
          return;
        }
      }
      catch (Exception ex)
      {
        _splashScreenService?.Close();
        MessageBox.Show("Can't connect to Noah!" + Environment.NewLine + ex.Message);
        Current.Shutdown(-1);
        return;
      }

      try
      {
        // force profile optimization JIT precompiling
        ProfileOptimization.SetProfileRoot(executableDirectory);
        // Records which methods get JIT-compiled into App.Profile in that folder; on later runs
        // the runtime compiles them ahead on background threads to speed up startup.
        ProfileOptimization.StartProfile("App.Profile");

        // show main window
        var mainModule = _rootTypeResolver.Resolve<PatientViewerMainWindow>();

        // The splash screen is closed only after the main window has been resolved, so it stays
        // visible while the window's dependencies are built.
        _splashScreenService?.Close();

        // If the resolver returns null, no window is shown and no shutdown is requested here.
        mainModule?.Show();
      }
      catch (Exception ex)
      {
        _splashScreenService?.Close();
        MessageBox.Show("Application failure. Application is shutting down. " + ex.Message);
        Current.Shutdown(-1);
      }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Handler for the Startup event that base.OnStartup raises; it depends on _splashScreenService
    /// having been assigned first.
    /// </summary>
    private void OnApplicationStartUp(object sender, StartupEventArgs e)
    {
      // Removes itself so the splash screen is shown at most once.
      Startup -= OnApplicationStartUp;
      _splashScreenService.Show();
    }

    #endregion

    #region interface IDisposable

    /// <summary>
    /// Disposes the container only if its resolver implements IDisposable; otherwise nothing is
    /// released.
    /// </summary>
    public void Dispose()
    {
      (_rootTypeResolver as IDisposable)?.Dispose();
    }

    #endregion
  }
}
