/*
 * Finds the firmware package with the highest build number for a device's instrument type. The
 * device type and parsed hardware version are mapped to an instrument-type Guid, and packages
 * whose InstrumentType matches are ordered by BuildNumber, highest first. On first use, Initialize
 * caches an information-only package list behind a double-checked lock. Both public methods pass
 * loadFullFirmwarePackage as true, so they query the firmware provider again on each call. The
 * synchronous GetLatest blocks on the asynchronous path.
 */
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FirmwareManagement;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Services.FirmwareManagement
{
    internal class DeviceFirmwareProviderService : IProvideDeviceFirmwareService
    {
        private readonly ILogger _logger;
        private readonly IProvideAsagInstrumentTypeService _asagInstrumentTypeProviderService;
        private readonly IProvideFirmwareService _firmwareProviderService;

        /// <summary>
        /// Information-only packages, read once by Initialize and used only when
        /// loadFullFirmwarePackage is false.
        /// </summary>
        private List<FirmwarePackage> _firmwarePackages;
        /// <summary>
        /// Set only after _firmwarePackages has been filled, so a failed load leaves it false and
        /// the next call tries again.
        /// </summary>
        private bool _isInitialized;
        private readonly object _initializationLocker = new object();

        public DeviceFirmwareProviderService(ILogFactoryService logFactoryService, IProvideAsagInstrumentTypeService asagInstrumentTypeProviderService,
            IProvideFirmwareService firmwareProviderService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _asagInstrumentTypeProviderService = asagInstrumentTypeProviderService ?? throw new ArgumentNullException(nameof(asagInstrumentTypeProviderService));
            _firmwareProviderService = firmwareProviderService ?? throw new ArgumentNullException(nameof(firmwareProviderService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Waits on the asynchronous lookup with no cancellation, so an exception that escapes it,
        /// such as one from Initialize, arrives wrapped in an AggregateException.
        /// </summary>
        public FirmwarePackage GetLatest(AsagDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            var latestFirmwarePackage = GetLatestAsync(device, true, CancellationToken.None).Result;

            return latestFirmwarePackage;
        }

        public async Task<FirmwarePackage> GetLatestAsync(AsagDevice device, CancellationToken cancellationToken)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            var latestFirmwarePackage = await GetLatestAsync(device, true, cancellationToken);

            return latestFirmwarePackage;
        }

        /// <summary>
        /// Returns null when the device has no type, when no instrument type is found, or when any
        /// lookup step fails; otherwise it returns the matching package with the highest build.
        /// </summary>
        private async Task<FirmwarePackage> GetLatestAsync(AsagDevice device, bool loadFullFirmwarePackage, CancellationToken cancellationToken)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            // Runs before the device checks and outside the try block, so a failure loading the
            // cached list reaches the caller instead of being logged.
            Initialize();

            if (!device.DeviceType.HasValue)
            {
                return null;
            }

            // A missing or non-numeric hardware version falls back to 0, e.g. "A3" or null both
            // become 0, and the lookup still goes on.
            if (!uint.TryParse(device.HardwareVersion, out uint hardwareVersion))
            {
                hardwareVersion = 0;
            }

            try
            {
                var instrumentTypeSignature = _asagInstrumentTypeProviderService.Get(device.DeviceType.Value, hardwareVersion);
                // An empty Guid counts as no known instrument type, the same as null.
                if (null == instrumentTypeSignature || Guid.Empty == instrumentTypeSignature)
                {
                    return null;
                }

                if (loadFullFirmwarePackage)
                {
                    var firmwarePackages = await _firmwareProviderService.GetAsync(false, cancellationToken);

                    // A null entry cannot match, because the signature is non-null at this point.
                    // Ordering by BuildNumber descending makes FirstOrDefault return the highest
                    // build, e.g. builds 12, 40 and 7 give the 40 package, or null when none
                    // match.
                    var latestFirmwarePackage = firmwarePackages.Where(x => (x == null && instrumentTypeSignature == null) || (x?.InstrumentType == instrumentTypeSignature))
                        .OrderByDescending(x => x.BuildNumber).FirstOrDefault();

                    return latestFirmwarePackage;
                }
                else
                {
                    // Same selection rule, applied to the cached information-only list instead of
                    // a fresh query.
                    var latestFirmwarePackage = _firmwarePackages?.Where(x => (x == null && instrumentTypeSignature == null) || (x?.InstrumentType == instrumentTypeSignature))
                        .OrderByDescending(x => x.BuildNumber).FirstOrDefault();

                    return latestFirmwarePackage;
                }
            }
            catch (Exception x)
            {
                // Every failure inside the try, including a cancellation raised by GetAsync, is
                // logged and reported to the caller as no package.
                _logger.Error(x, "Failure while loading latest firmware package.");

                return null;
            }
        }

        /// <summary>
        /// Double-checked locking: the unlocked check skips the lock once loaded, and the check
        /// inside the lock stops a thread that waited on it from loading a second time.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }

                // Passes true to get information only; if this throws, the flag stays unset and
                // the exception goes to the caller.
                _firmwarePackages = _firmwareProviderService.Get(true).ToList();

                _isInitialized = true;
            }
        }
    }
}
