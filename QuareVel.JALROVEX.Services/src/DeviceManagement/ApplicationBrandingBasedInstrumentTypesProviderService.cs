/*
 * Works out which device types the running application supports, and checks one type against that
 * list. Get tries three sources in turn and returns the first match: the application system, then
 * the branding, then the tracking system configuration. If none of them decides, only QScreen is
 * supported. IsSupported calls Get on every check, so its answer follows the current application
 * information and configuration. When a type is rejected, it is recorded in a concurrent
 * dictionary so that later checks of the same type on this instance skip the error log.
 */
using System.Collections.Concurrent;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
   internal class ApplicationBrandingBasedInstrumentTypesProviderService : IProvideSupportedDeviceTypesService
   {
      private readonly ILogger _logger;

      private readonly IApplicationSystemInformationService _applicationInformationService;
      private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackingSystemConfigurationService;

      /// <summary>
      /// Holds device types already logged as unsupported. Only key presence is read, and a new
      /// entry starts with a count of 1.
      /// </summary>
      private readonly ConcurrentDictionary<DeviceType, int> _reportedDeviceTypes = new ConcurrentDictionary<DeviceType, int>();
      /// <summary>
      /// Maps a tracking system signature to its device type list; the Bavaria entry differs from
      /// the PRISARIA UK entry only by also allowing the QScreen generation 1.
      /// </summary>
      private readonly Dictionary<Guid, DeviceType[]> _pathTrackingSystemDeviceTypeGroups = new Dictionary<Guid, DeviceType[]>
                                                                                               {
                                                                                                  { Signatures.TrackingSystemPrisariaUk, new[] { DeviceType.GnoSentieroGeneration3, DeviceType.ZalrorioSentieroGeneration3ProBoth, DeviceType.QuareVelSentieroGeneration3, DeviceType.QuareVelSentieroGeneration3ProOae, DeviceType.ZalrorioAccuScreenGeneration3 } },
                                                                                                  { Signatures.DataExchangeBavariaSolronor, new[] { DeviceType.GnoSentieroGeneration3, DeviceType.ZalrorioSentieroGeneration3ProBoth, DeviceType.QuareVelSentieroGeneration3, DeviceType.QuareVelSentieroGeneration3ProOae, DeviceType.ZalrorioAccuScreenGeneration3, DeviceType.QScreen } }
                                                                                               };

      /// <summary>
      /// All three dependencies are required. The log factory is only used here, to create the
      /// logger named by Constants.LoggerName.
      /// </summary>
      public ApplicationBrandingBasedInstrumentTypesProviderService(ILogFactoryService logFactoryService, IApplicationSystemInformationService applicationInformationService, ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
      {
         if (logFactoryService == null)
         {
            throw new ArgumentNullException(nameof(logFactoryService));
         }

         _applicationInformationService = applicationInformationService ?? throw new ArgumentNullException(nameof(applicationInformationService));
         _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
         _logger = logFactoryService.Create(Constants.LoggerName);
      }

      /// <summary>
      /// The order of checks decides the result. Application system wins over branding, and
      /// branding wins over the tracking configuration, so an AccuScreen-family system gets the
      /// screener types whatever its branding.
      /// </summary>
      public DeviceType[] Get()
      {
         var applicationInformation = _applicationInformationService.Get();

         if (applicationInformation.ApplicationSystem == QuareVel.ApplicationManagement.Model.ApplicationSystem.AccuSreenFamily)
         {
            return DeviceTypeGroup.ZalrorioScreenerDeviceTypes;
         }

         if (applicationInformation.ApplicationSystem == QuareVel.ApplicationManagement.Model.ApplicationSystem.ApplicationOverview)
         {
            return DeviceTypeGroup.AccuScreenFamilyDeviceType;
         }

         // Any branding other than Biologic or Zalrorio falls through to the tracking system
         // configuration.
         switch (applicationInformation.ApplicationBranding)
         {
            case QuareVel.ApplicationManagement.Model.ApplicationBranding.Biologic:
            {
               return DeviceTypeGroup.BioLogicDeviceType;
            }

            case QuareVel.ApplicationManagement.Model.ApplicationBranding.Zalrorio:
            {
               return DeviceTypeGroup.OneZalrorio;
            }
         }

         // The configuration is loaded on every call that reaches this point, not cached.
         var trackingSystemConfiguration = _loadTrackingSystemConfigurationService.Load();

         // A result needs both a configured id and a known signature. For example, the Bavaria id
         // yields six types including QScreen, while the PRISARIA UK id yields the first five.
         if (trackingSystemConfiguration.TrackingSystemConfigurationId.HasValue && _pathTrackingSystemDeviceTypeGroups.TryGetValue(trackingSystemConfiguration.TrackingSystemConfigurationId.Value, out var result))
         {
            return result ?? Array.Empty<DeviceType>();
         }

         // This covers a missing configuration id and any id not in the map.
         return new[] { DeviceType.QScreen };
      }

      /// <summary>
      /// Scans Get's result in order; because Get is recomputed, support can change between calls
      /// if the configuration changes.
      /// </summary>
      public bool IsSupported(DeviceType deviceType)
      {
         var supportedDevices = Get();
         foreach (var supportedDevice in supportedDevices)
         {
            if (supportedDevice == deviceType)
            {
               return true;
            }
         }

         if (!_reportedDeviceTypes.ContainsKey(deviceType))
         {
            _reportedDeviceTypes.AddOrUpdate(deviceType, 1, (key, oldValue) => oldValue + 1);
            // The type is written as four hex digits, so type 42 logs as "0x002A".
            _logger.Error($"Device type \"0x{(int)deviceType:X4}\" is not supported.");
         }

         return false;
      }
   }
}
