/*
 * Registers NoRa's services into one container in two steps, RegisterFrameworkServices and then
 * RegisterServices. Each step wraps the container's registration service in an
 * InfrastructureTypeRegistrationService, so groups written against the older contracts and groups
 * taking the kernel contract add to the same container. The configuration file path is the one
 * value both steps share: it names the log file, feeds the log4net extension and becomes the
 * fileName of every configuration loader. RegisterServices adds the test viewers, then the report
 * framework, then each viewer's reports, then device, flash data, connectivity and printing, and
 * ends with the loaders.
 */
using System;
using System.IO;
using QuareVel.Connectivity.Noah;
using QuareVel.DataExchange;
using QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Extensions.Compression.Services;
using QuareVel.Encryption.Aes.Rijndael;
using QuareVel.EventLogManagement;
using QuareVel.EventLogManagement.Contracts.Services;
using QuareVel.FileSystem;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.Kernel.Extensions.JsonConfiguration;
using QuareVel.Configuration.Json.Services;
using QuareVel.Kernel.Extensions.JsonSerialization;
using QuareVel.Kernel.Extensions.Log4Net;
using QuareVel.Logger.Log4Net;
using QuareVel.Nora.Connectivity;
using QuareVel.Nora.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.Reports;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Services.ResourceManagers;
using QuareVel.Settings;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserInterface;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.Model.Printing;
using QuareVel.UserInterface.WindowsForms;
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
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserInterface.SubReports.WithDevExpress;
using QuareVel.Device.Communication;
using QuareVel.JALROVEX.Communication;
using QuareVel.Device.Communication.Windows.Ftdi22x;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.JALROVEX;
using QuareVel.JALROVEX.FlashData;
using QuareVel.JALROVEX.Services;
using QuareVel.TestViewer.Services;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Services;

namespace QuareVel.Nora
{
  /// <summary>
  /// NoRa's registrations without its WPF parts (the WPF user interface services and the main
  /// window), which <see cref="App"/> makes between and after these two calls.
  /// </summary>
  public static class DependencyRegistrationNoRaServices
  {
    /// <summary>
    /// The kernel, framework and user interface kernel services; every configuration loader reads
    /// <paramref name="configurationFileName"/>.
    /// </summary>
    public static void RegisterFrameworkServices(ITypeRegistrationService typeManagement, string configurationFileName)
    {
      // The adapter keeps only a reference to typeManagement, so what registers through it lands
      // in the same container. The log4net logger registered next is given a path beside the
      // configuration file: for NoRa.json it gets NoRa.log in the same folder.
      var infrastructureTypeManagement = new InfrastructureTypeRegistrationService(typeManagement);

      // The kernel logger that the business services' log factory uses, beside log4net's kernel extension.
      DependencyRegistrationLog4NetLogger.RegisterServices(typeManagement, Signatures.FactoryDefaultSettings, Path.ChangeExtension(configurationFileName, ".log"));
      // Throws ArgumentNullException when typeManagement is null; the kernel groups are registered
      // right after the logger and before the framework services.
      DependencyRegistrationKernelServices.Register(typeManagement);

      //Framework
      DependencyRegistrationServices.RegisterServices(typeManagement, Guid.Empty, Guid.Empty, Guid.Empty);
      // Compression, the log4net and JSON extensions and the file system take the older contract,
      // hence the adapter; settings and the user interface kernel take typeManagement directly.
      DependencyRegistrationCompressionServices.RegisterStandardServices(infrastructureTypeManagement);
      // Gets the full configuration file path, unlike the logger above, which gets the path with
      // its extension changed to .log.
      Log4NetDependencyRegistrationExtensions.RegisterExtensions(infrastructureTypeManagement, configurationFileName);
      JsonSerializationDependencyRegistrationExtensions.RegisterDefaultExtensions(infrastructureTypeManagement);
      JsonConfigurationDependencyRegistrationExtensions.JsonConfigutationRegisterDefaultExtensions(infrastructureTypeManagement);
      DependencyRegistrationFileSystemServices.Register(infrastructureTypeManagement);
      // Settings take typeManagement directly, unlike the four groups before them.
      DependencyRegistrationSettingsServices.RegisterServices(typeManagement);


      // The user interface kernel registrations come before its report registrations, and both
      // close the framework step.
      DependencyRegistrationPathUserInterfaceKernel.RegisterUserInterfaceDependencies(typeManagement);
      DependencyRegistrationPathUserInterfaceKernel.RegisterReportDependencies(typeManagement);
    }

    /// <summary>
    /// The test viewers and their reports, the device and flash data services, the Nora and Noah
    /// connectivity and the configuration loaders.
    /// </summary>
    public static void RegisterServices(ITypeRegistrationService typeManagement, string configurationFileName)
    {
      // A new adapter over the same typeManagement; it carries no state of its own, so it behaves
      // like the one made in RegisterFrameworkServices.
      var infrastructureTypeManagement = new InfrastructureTypeRegistrationService(typeManagement);

      // The common test viewer dependencies are registered before any single viewer.
      DependencyRegistrationTestViewerCommonWindowsForms.RegisterTestViewerCommonDependencies(typeManagement);
      DependencyRegistrationTestViewerCommonWindowsForms.RegisterTestViewerCommonDependencies(typeManagement);

      // One registration per test type, seventeen in all; Sun uses a differently named method.
      // Their reports follow only after the report framework below.
      DependencyRegistrationAbr.Register(typeManagement);
      DependencyRegistrationAssrViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationBasdViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationDpoaeDiagnosticViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationDpoaeThresholdViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationEtfViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationMagicAudioViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationMagicScreenViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationMatchViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationMausViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationPtaViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationReflexViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationSunViewerWindowsForms.RegisterSunTestViewerWindowsForms(typeManagement);
      DependencyRegistrationTeoaeDiagnosticViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationTeoaeQuickViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationTympViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);
      DependencyRegistrationUstViewerWindowsForms.RegisterTestViewerWindowsForms(typeManagement);

      // Framework dependencies
      DependencyRegistrationUserInterfaceCommon.RegisterServices(typeManagement);

      // Report dependencies
      DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagement);
      // Sub-reports come after the DevExpress report dependencies and before the per-test reports
      // that follow.
      DependencyRegistrationSubReports.RegisterSubReports(typeManagement);

      // The same test types as the viewer block, in the same order, except Sun, which has no
      // report registration here.
      DependencyRegistrationAbr.RegisterTestReports(typeManagement);
      DependencyRegistrationAssrViewerWindowsForms.RegisterReports(typeManagement);
      DependencyRegistrationBasdViewerWindowsForms.RegisterReports(typeManagement);
      DependencyRegistrationDpoaeDiagnosticViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationDpoaeThresholdViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationEtfViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationMagicAudioViewerWindowsForms.RegisterReports(typeManagement);
      DependencyRegistrationMagicScreenViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationMatchViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationMausViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationPtaViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationReflexViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationTeoaeDiagnosticViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationTeoaeQuickViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationTympViewerWindowsForms.RegisterTestReports(typeManagement);
      DependencyRegistrationUstViewerWindowsForms.RegisterTestReports(typeManagement);

      // The device commands are sent encrypted where the device asks for it.
      DependencyRegistrationEncryptionAesRijndael.RegisterServices(typeManagement);
      // Device communication follows the encryption services, and the Windows transport below
      // follows both.
      DependencyRegistrationDeviceCommunication.RegisterServices(typeManagement);
      DependencyRegistrationsAsagCommunication.RegisterServices(typeManagement);

      // FtdiConfigurationSettings, from the model namespace of this transport, gets its file
      // loader at the end of this method.
      DependencyRegistrationDeviceCommunicationWindowsFtdi22X.RegisterServices(typeManagement);

      // Flash data management takes the older contract; the two registrations after it are made
      // directly on typeManagement.
      DependencyRegistrationFlashDataManagement.Register(infrastructureTypeManagement);
      // The flash data reader and writer find each record type's fields through the model's columns.
      typeManagement.TryRegisterTypeAsLifetimeScope<IProvideEntityInformationService, EntityInformationProviderService>();
      // The flash data loader logs what it skips in the event log (the business services register none).
      typeManagement.TryRegisterTypeAsLifetimeScope<IProvideEventLogService, EventLogService>();
      // These two groups are registered after the flash data and event log services.
      DependencyRegistrationsAsagKernel.RegisterServices(typeManagement);
      DependencyRegistrationAsagServices.RegisterServices(typeManagement);
      // The viewers' test deserialization reads flash data through the data exchange's entity information.
      DependencyRegistrationDataExchangeServices.RegisterServices(typeManagement);

      DependencyRegistrationNoraConnectivity.RegisterStandardServices(infrastructureTypeManagement); // for connecting to Noah
      // Both connectivity groups take the older contract through the adapter.
      DependencyRegistrationNoahConnectivity.RegisterStandardServices(infrastructureTypeManagement);

      DependencyRegistrationReportsDevExpress.RegisterPrintPreviewDependencies(typeManagement); // print, email, and export functionalities
      DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagement); // print dependencies 
      DependencyRegistrationUserInterfaceWindowsForms.RegisterFileDialogDependencies(typeManagement); // for emailing
      // Path reports follow the print preview, report and file dialog registrations.
      DependencyRegistrationPathReports.RegisterServices(typeManagement);

      DependencyRegistrationIxsaRiaServices.Register(typeManagement);
      // Registered under the provider interface closed over ITestSettingsViewer and
      // ITestViewerViewModel.
      typeManagement.TryRegisterTypeAsLifetimeScope<IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel>, AdditionalTestSettingViewerProviderService>();
      // The settings viewer that this provider resolves for the viewers' settings tab.
      typeManagement.TryRegisterTypeAsLifetimeScope<ITestSettingsViewer, TestSettingViewer>();

      // Each configuration loader below gets the same configuration file through a parameter named
      // fileName, so all eight read one file, and each is registered per lifetime scope.
      typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<FtdiConfigurationSettings>, LoadFileConfigurationService<FtdiConfigurationSettings>>(
        new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) });

      // The only singleton in this method: one provider for the container, given an array whose
      // single entry is the model's resource manager.
      typeManagement.TryRegisterTypeWithParametersAsSingleton<IProvideResourceManagerService, ResourceManagerProviderService>(new[] { TypeRegistrationParameter.Create("resourceManagers", new[] { ModelResources.ResourceManager }) });

      // The CommonSystemConfiguration type sets SystemLanguage to "en" in its own initializer.
      typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<CommonSystemConfiguration>, LoadFileConfigurationService<CommonSystemConfiguration>>(
        new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) });

      // MedicalRecordNumberConfiguration comes from the patient management model namespace, yet
      // reads the same file as the rest.
      typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<MedicalRecordNumberConfiguration>, LoadFileConfigurationService<MedicalRecordNumberConfiguration>>(
        new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) });

      // ReportConfiguration here is the alias for the system configuration model type, not another
      // ReportConfiguration from the imported namespaces.
      typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<ReportConfiguration>, LoadFileConfigurationService<ReportConfiguration>>(
        new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) });

      // Besides the file, this loader gets configurationObjectLoadedLambda: a factory that the
      // container calls with its resolver, trs, unused here, and that returns the action applied
      // to the loaded settings; the action closes over configurationFileName.
      typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<PrintConfigurationSettings>, LoadFileConfigurationService<PrintConfigurationSettings>>(
        new[] { TypeRegistrationParameter.Create("fileName", configurationFileName), 
        TypeRegistrationParameter.Create<Action<PrintConfigurationSettings>>("configurationObjectLoadedLambda", trs =>
          {
            // Runs after each load of PrintConfigurationSettings. An empty or missing
            // SpoolDirectory falls back to the folder that holds the configuration file. For
            // example, C:\ProgramData\QUAREVEL GmbH\NoRa\NoRa.json gives C:\ProgramData\QUAREVEL
            // GmbH\NoRa.
            return pcs =>
            {
              // IsNullOrEmpty treats only null and "" as missing; a SpoolDirectory made of spaces
              // is kept as it is.
              if (string.IsNullOrEmpty(pcs.SpoolDirectory))
                {
                  // A configuration file name without a folder, such as NoRa.json, gives an empty
                  // string here, so SpoolDirectory stays empty.
                  pcs.SpoolDirectory = Path.GetDirectoryName(configurationFileName);
                }
            };
          }) });

      typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AppConfiguration>, LoadFileConfigurationService<AppConfiguration>>(
        new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) });

      typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<AbrViewerConfigurationSettings>, LoadFileConfigurationService<AbrViewerConfigurationSettings>>(
        new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) });

      typeManagement.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<TrackingSystemConfiguration>, LoadFileConfigurationService<TrackingSystemConfiguration>>(
        new[] { TypeRegistrationParameter.Create("fileName", configurationFileName) });
    }
  }
}
