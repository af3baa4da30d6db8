/*
 * Returns device picture bytes, either for a connected device or for a device type, by asking a
 * chain of image providers chosen by the application's branding. Get reads the device type and an
 * optional numeric serial from the device's optional interfaces and passes them to
 * GetByDeviceType. GetByDeviceType maps the icon size and queries the providers in order until one
 * returns bytes. The provider list is built once, on first use, and shared by all later calls.
 * Callers get an empty array, never null, when nothing is found.
 */
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.Services.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Contracts.Model;
using QuareVel.Device.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserInterface.Model.Gui;
using System;
using System.Collections.Generic;
using System.Linq;
using ASAG_DeviceType = QuareVel.JALROVEX.Model.DeviceManagement.DeviceType;

namespace QuareVel.ANNA.Services.Services.InstrumentManagement
{
    internal class InstrumentImageProviderService : IProvideInstrumentImage
    {
        private readonly ILogger _logger;
        private readonly ITypeResolverService _typeResolverService;
        private readonly IApplicationSystemInformationService _applicationInformationService;
        private readonly Lazy<IEnumerable<IProvideDeviceImageService>> _imageServices;
        /// <summary>
        /// Maps each branding to the manufacturer types whose providers are used, in priority
        /// order: where two types are listed, the first type's provider is asked first. A branding
        /// missing here gets no providers, so every lookup returns an empty array.
        /// </summary>
        private readonly Dictionary<QuareVel.ApplicationManagement.Model.ApplicationBranding, ManufacturerType[]> _manufacturerTypesByBranding = new Dictionary<QuareVel.ApplicationManagement.Model.ApplicationBranding, ManufacturerType[]>()
        {
            { QuareVel.ApplicationManagement.Model.ApplicationBranding.PathQ, new ManufacturerType[] { ManufacturerType.Neurosoft, ManufacturerType.Path } },
            { QuareVel.ApplicationManagement.Model.ApplicationBranding.Madsen, new ManufacturerType[] { ManufacturerType.Path } },
            { QuareVel.ApplicationManagement.Model.ApplicationBranding.Zalrorio, new ManufacturerType[] { ManufacturerType.Zalrorio } },
            { QuareVel.ApplicationManagement.Model.ApplicationBranding.Inventis, new ManufacturerType[] { ManufacturerType.Inventis } }
        };

        public InstrumentImageProviderService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IApplicationSystemInformationService applicationInformationService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _applicationInformationService = applicationInformationService ?? throw new ArgumentNullException(nameof(applicationInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);

            // Initialize runs at most once, on the first lookup, even with concurrent callers. Its
            // result, including the empty list produced after a failure, is cached for the
            // service's lifetime, so a failed setup is not retried.
            _imageServices = new Lazy<IEnumerable<IProvideDeviceImageService>>(Initialize, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
        }

        /// <summary>
        /// A device without manufacturer information, or without a device type, yields an empty
        /// array and no provider is asked.
        /// </summary>
        public byte[] Get(IDevice client, IconImageSize size)
        {
            if (client is null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            byte[] image = Array.Empty<byte>();

            // The serial is optional. A missing serial interface, a null serial or text that is
            // not an unsigned number leaves deviceSerial null; for example "0042" gives 42, but
            // "A42" gives null.
            var serialInformation = client as IProvideSerialInformation;
            if (client is IProvideManufacturerInformation manufacturerInformation)
            {
                uint? deviceSerial = null;
                if (uint.TryParse(serialInformation?.Serial, out var result))
                {
                    deviceSerial = result;
                }

                if (manufacturerInformation.DeviceType.HasValue)
                {
                    // The value is cast into the device-management enum, so both enums must share
                    // numeric values for the right image to be found.
                    image = GetByDeviceType((ASAG_DeviceType)manufacturerInformation.DeviceType.Value, deviceSerial, size);
                }
            }

            return image;
        }

        /// <summary>
        /// The first non-empty array stops the loop. A null provider or a null result moves on to
        /// the next provider, and when no provider yields bytes the result is an empty array.
        /// </summary>
        public byte[] GetByDeviceType(ASAG_DeviceType deviceType, uint? deviceSerial, IconImageSize size)
        {
            byte[] image = Array.Empty<byte>();
            DeviceImageSize providerSize = GetDeviceImageSize(size);
            foreach (var imageService in _imageServices.Value)
            {
                image = imageService?.Get((int)deviceType, providerSize, deviceSerial);

                if (image != null && image.Any())
                {
                    break;
                }
            }

            return image ?? Array.Empty<byte>();
        }

        /// <summary>
        /// Maps 32, 64 and 128 pixel icons to Smallest, Medium and Large; any other size falls back
        /// to Smallest.
        /// </summary>
        private DeviceImageSize GetDeviceImageSize(IconImageSize iconImageSize)
        {
            switch (iconImageSize)
            {
                case IconImageSize.ImageSize32:
                    return DeviceImageSize.Smallest;

                case IconImageSize.ImageSize64:
                    return DeviceImageSize.Medium;

                case IconImageSize.ImageSize128:
                    return DeviceImageSize.Large;

                default:
                    return DeviceImageSize.Smallest;
            }
        }

        private IEnumerable<IProvideDeviceImageService> Initialize()
        {
            try
            {
                var branding = _applicationInformationService.Get().ApplicationBranding;
                var imageServices = new List<IProvideDeviceImageService>();
                if (_manufacturerTypesByBranding.TryGetValue(branding, out var manufacturerTypes) && manufacturerTypes != null && manufacturerTypes.Any())
                {
                    foreach (var manufacturerType in manufacturerTypes)
                    {
                        // Providers are keyed by the pair (branding, manufacturer type). A pair
                        // with no registration is skipped instead of failing.
                        if (_typeResolverService.IsResolvable<IProvideDeviceImageService>((branding, manufacturerType)))
                        {
                            imageServices.Add(_typeResolverService.Resolve<IProvideDeviceImageService>((branding, manufacturerType)));
                        }
                    }
                }

                return imageServices;
            }
            catch (Exception ex)
            {
                // An exception while reading the branding or resolving providers is logged and
                // becomes an empty provider list, which makes every later lookup return an empty
                // array.
                _logger.Error(ex, "Failure while initilization device image provider.");
                return Array.Empty<IProvideDeviceImageService>();
            }
        }
    }
}
