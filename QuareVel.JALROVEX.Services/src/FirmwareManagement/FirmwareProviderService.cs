/*
 * Finds firmware package files in a configured folder and loads each one through the package
 * loader, keeping those that load. A relative folder from the configuration is resolved against
 * the application's installation folder, and files are matched with a wildcard built from the
 * configured suffix. Get and GetAsync share these steps but treat per-file errors differently: in
 * Get one failing package stops the whole search, while GetAsync logs it and moves on. Packages
 * the loader rejects with null are skipped in both.
 */
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.FirmwareManagement;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Services.FirmwareManagement
{
    internal class FirmwareProviderService : IProvideFirmwareService
    {
        private readonly ILogger _logger;
        private readonly IApplicationEnvironmentInformationService _applicationEnvironmentInformationService;
        private readonly IProvideFileSystemOperationsService _fileSystemOperationService;
        private readonly ILoadConfigurationService<FirmwareDiscoveryConfiguration> _firmwareConfigurationLoadService;
        private readonly ILoadFirmwarePackageService _loadFirmwarePackageService;

        public FirmwareProviderService(ILogFactoryService logFactoryService, IApplicationEnvironmentInformationService applicationEnvironmentInformationService,
            IProvideFileSystemOperationsService fileSystemOperationService, ILoadConfigurationService<FirmwareDiscoveryConfiguration> firmwareConfigurationLoadService,
            ILoadFirmwarePackageService loadFirmwarePackageService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _applicationEnvironmentInformationService = applicationEnvironmentInformationService ?? throw new ArgumentNullException(nameof(applicationEnvironmentInformationService));
            _fileSystemOperationService = fileSystemOperationService ?? throw new ArgumentNullException(nameof(fileSystemOperationService));
            _firmwareConfigurationLoadService = firmwareConfigurationLoadService ?? throw new ArgumentNullException(nameof(firmwareConfigurationLoadService));
            _loadFirmwarePackageService = loadFirmwarePackageService ?? throw new ArgumentNullException(nameof(loadFirmwarePackageService));

            _logger = logFactoryService.Create(Model.Constants.LoggerName);
        }

        /// <summary>
        /// Returns an empty list when the installation folder is unknown, the resolved folder does
        /// not exist or no files match. Any exception, including one from a single package, is
        /// logged and rethrown, so no partial list is returned.
        /// </summary>
        public IEnumerable<FirmwarePackage> Get(bool loadInformationOnly)
        {
            var firmwarePackages = new List<FirmwarePackage>();

            try
            {
                var firmwareConfiguration = _firmwareConfigurationLoadService.Load();

                // IsPathRooted is false for null or empty, so a missing folder setting takes this
                // branch and resolves to the installation folder itself. For example, "Firmware"
                // under an installation folder "/app" becomes "/app/Firmware".
                if (!Path.IsPathRooted(firmwareConfiguration.FirmwareFolder))
                {
                    var installationFolder = _applicationEnvironmentInformationService.Get().InstallationFolder;
                    if (string.IsNullOrWhiteSpace(installationFolder))
                    {
                        return firmwarePackages;
                    }

                    // The resolved path is written back onto the configuration object returned by
                    // Load.
                    firmwareConfiguration.FirmwareFolder = Path.Combine(installationFolder, firmwareConfiguration.FirmwareFolder ?? String.Empty);
                    // Only relative folders are checked for existence; a rooted folder goes
                    // straight to GetFileNames.
                    if (!_fileSystemOperationService.DoesFolderExist(firmwareConfiguration.FirmwareFolder))
                    {
                        return firmwarePackages;
                    }
                }

                // The suffix is configured without a dot, e.g. "zip" gives "*.zip", and a null
                // suffix gives "*.".
                var discoveryFilter = $"*.{firmwareConfiguration.FirmwareFileSuffix}";
                var firmwareFiles = _fileSystemOperationService.GetFileNames(firmwareConfiguration.FirmwareFolder ?? string.Empty, discoveryFilter).ToList();

                if (!firmwareFiles.Any())
                {
                    return firmwarePackages;
                }

                foreach (var firmwareFile in firmwareFiles)
                {
                    // Blank names are skipped, because the loader throws on them.
                    if (string.IsNullOrWhiteSpace(firmwareFile))
                    {
                        continue;
                    }

                    // A rejected package comes back as null and is skipped; an exception leaves
                    // the loop and goes to the outer catch.
                    var fwPkg = _loadFirmwarePackageService.Load(firmwareFile, loadInformationOnly);
                    if (fwPkg != null)
                    {
                        firmwarePackages.Add(fwPkg);
                    }
                }
            }
            catch (Exception x)
            {
                // Logged and rethrown, so the caller gets the exception rather than the packages
                // collected so far.
                _logger.Error(x, "Failure while searching for firmware udpates");

                throw;
            }

            return firmwarePackages;
        }

        /// <summary>
        /// Uses the same discovery as Get, but a failing package is logged and skipped, so the
        /// result holds every package that loaded; only discovery failures are rethrown.
        /// </summary>
        public async Task<IEnumerable<FirmwarePackage>> GetAsync(bool loadInformationOnly, CancellationToken cancellationToken)
        {
            var firmwarePackages = new List<FirmwarePackage>();

            try
            {
                var firmwareConfiguration = _firmwareConfigurationLoadService.Load();

                if (!Path.IsPathRooted(firmwareConfiguration.FirmwareFolder))
                {
                    var installationFolder = _applicationEnvironmentInformationService.Get().InstallationFolder;
                    if (string.IsNullOrWhiteSpace(installationFolder))
                    {
                        return firmwarePackages;
                    }

                    firmwareConfiguration.FirmwareFolder = Path.Combine(installationFolder, firmwareConfiguration.FirmwareFolder ?? String.Empty);
                    if (!_fileSystemOperationService.DoesFolderExist(firmwareConfiguration.FirmwareFolder))
                    {
                        return firmwarePackages;
                    }
                }

                var discoveryFilter = $"*.{firmwareConfiguration.FirmwareFileSuffix}";
                var firmwareFiles = _fileSystemOperationService.GetFileNames(firmwareConfiguration.FirmwareFolder ?? string.Empty, discoveryFilter).ToList();

                if (!firmwareFiles.Any())
                {
                    return firmwarePackages;
                }

                foreach (var firmwareFile in firmwareFiles)
                {
                    if (string.IsNullOrWhiteSpace(firmwareFile))
                    {
                        continue;
                    }

                    // Declared inside the loop, so each file starts from null and a failed load
                    // cannot reuse the previous package.
                    FirmwarePackage? fwPkg = null;

                    // Errors from one package, including a cancellation, are logged and swallowed,
                    // so the loop goes on; after cancellation the later files are still tried with
                    // the same token.
                    try
                    {
                        fwPkg = await _loadFirmwarePackageService.LoadAsync(firmwareFile, loadInformationOnly, cancellationToken);
                    }
                    catch (Exception x)
                    {
                        _logger.Error(x, "Failure loading firmware package from \"" + firmwareFile + "\".");
                    }

                    if (fwPkg != null)
                    {
                        firmwarePackages.Add(fwPkg);
                        fwPkg = null;
                    }
                }
            }
            catch (Exception x)
            {
                // Only errors outside the per-file loads, such as configuration or folder lookup
                // failures, reach this catch.
                _logger.Error(x, "Failure while searching for firmware udpates");

                throw;
            }

            return firmwarePackages;
        }
    }
}
