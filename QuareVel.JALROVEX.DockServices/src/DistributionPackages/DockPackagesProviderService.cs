using System.Text.RegularExpressions;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockPackages;
using QuareVel.Configuration.Contracts.Services;

using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DockServices.DistributionPackages;

/// <summary>
/// A service that provides the list of docking packages.
/// </summary>
internal class DockPackagesProviderService : IProvideDockPackagesService
{

    #region Fields

    private readonly ILogger _logger;
    private readonly IApplicationEnvironmentInformationService _applicationEnvironmentInformationService;
    private readonly IProvideFileSystemOperationsService _fileSystemOperationService;
    private readonly ILoadConfigurationService<DockPackageDiscoveryConfiguration> _dockPackageConfigurationLoadService;
    private readonly ILoadDockPackageService _loadDockPackageService;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="DockPackagesProviderService"/> type.
    /// </summary>
    /// <param name="logFactoryService">Logger factory service.</param>
    /// <param name="applicationEnvironmentInformationService">Application environment service.</param>
    /// <param name="fileSystemOperationService">File system operation service.</param>
    /// <param name="dockPackageConfigurationLoadService">Docking package confiugration loading service.</param>
    /// <param name="loadDockPackageService">Service to load a docking packages.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="logFactoryService"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="applicationEnvironmentInformationService"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="fileSystemOperationService"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="dockPackageConfigurationLoadService"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="loadDockPackageService"/> is <see langword="null"/>.
    /// </exception>
    public DockPackagesProviderService(ILogFactoryService logFactoryService,
        IApplicationEnvironmentInformationService applicationEnvironmentInformationService,
        IProvideFileSystemOperationsService fileSystemOperationService,
        ILoadConfigurationService<DockPackageDiscoveryConfiguration> dockPackageConfigurationLoadService,
        ILoadDockPackageService loadDockPackageService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _applicationEnvironmentInformationService = applicationEnvironmentInformationService ?? throw new ArgumentNullException(nameof(applicationEnvironmentInformationService));
        _fileSystemOperationService = fileSystemOperationService ?? throw new ArgumentNullException(nameof(fileSystemOperationService));
        _dockPackageConfigurationLoadService = dockPackageConfigurationLoadService ?? throw new ArgumentNullException(nameof(dockPackageConfigurationLoadService));
        _loadDockPackageService = loadDockPackageService ?? throw new ArgumentNullException(nameof(loadDockPackageService));
        _logger = logFactoryService.Create(Model.Constants.LoggerName);
    }

    #endregion

    #region IProvideDockPackagesService Members

    /// <summary>
    /// Gets all docking station software packages.
    /// </summary>
    /// <param name="loadInformationOnly">If <see langword="true"/> uses an optimization to ignore loading the actual firmware
    /// file contents, only the information about the packages will be loaded.</param>
    /// <returns>All available docking station software packages.</returns>
    public IEnumerable<QDockSoftware> Get(bool loadInformationOnly)
    {
        var result = new List<QDockSoftware>();

        try
        {
            var configuration = GetConfiguration();
            if (configuration == null)
            {
                return result;
            }

            // The file list is materialized once so the emptiness check and the loop see the same
            // snapshot.
            var packageFiles = GetDockFiles(configuration).ToList();

            if (!packageFiles.Any())
            {
                return result;
            }

            foreach (var packageFile in packageFiles)
            {
                if (string.IsNullOrWhiteSpace(packageFile))
                {
                    continue;
                }

                // Files are loaded one after another; an exception from any file aborts the whole
                // call after logging, while a null result only skips that file.
                var package = _loadDockPackageService.Load(packageFile, loadInformationOnly);

                if (package != null)
                {
                    result.Add(package);
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while searching for docking station updates.");

            throw;
        }

        return result;
    }

    /// <summary>
    /// Gets all docking station software packages asynchronously.
    /// </summary>
    /// <param name="loadInformationOnly">If <see langword="true"/> uses an optimization to ignore loading the actual firmware
    /// file contents, only the information about the packages will be loaded.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>All available docking station software packages.</returns>
    public async Task<IEnumerable<QDockSoftware>> GetAsync(bool loadInformationOnly, CancellationToken cancellationToken)
    {
        var result = new List<QDockSoftware>();

        try
        {
            var configuration = GetConfiguration();
            if (configuration == null)
            {
                return result;
            }

            var packageFiles = GetDockFiles(configuration).ToList();

            if (!packageFiles.Any())
            {
                return result;
            }

            foreach (var packageFile in packageFiles)
            {
                if (string.IsNullOrWhiteSpace(packageFile))
                {
                    continue;
                }

                // Each file is awaited in turn, so the cancellation token is observed only inside
                // LoadAsync, not between files.
                var package = await _loadDockPackageService.LoadAsync(packageFile, loadInformationOnly, cancellationToken);

                if (package != null)
                {
                    result.Add(package);
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while searching for docking station updates (async).");

            throw;
        }

        return result;
    }

    /// <summary>
    /// Gets the latest docking station software package.
    /// </summary>
    /// <param name="loadInformationOnly">If <see langword="true"/> uses an optimization to ignore loading the actual firmware
    /// file contents, only the information about the packages will be loaded.</param>
    /// <returns>The latest docking station software package.</returns>
    public QDockSoftware GetLatest(bool loadInformationOnly)
    {
        QDockSoftware result = null;
        try
        {
            var configuration = GetConfiguration();
            if (configuration == null)
            {
                return null;
            }

            var packageFiles = GetDockFiles(configuration).ToList();

            if (!packageFiles.Any())
            {
                return null;
            }

            // "Latest" means the greatest file name in descending order, not a date from the
            // package. Numbers in the name are compared by value, so "pkg_10" is tried before
            // "pkg_9".
            foreach (var packageFile in packageFiles.OrderByDescending(GetVersionOrderKey))
            {
                if (string.IsNullOrWhiteSpace(packageFile))
                {
                    continue;
                }

                var package = _loadDockPackageService.Load(packageFile, loadInformationOnly);

                // The first file that loads to a non-null result wins; files whose description is
                // missing or invalid are passed over for the next older name.
                if (package != null)
                {
                    result = package;
                    break;
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while searching for latest docking station update.");

            throw;
        }

        return result;
    }

    /// <summary>
    /// Gets the latest docking station software package asynchronously.
    /// </summary>
    /// <param name="loadInformationOnly">If <see langword="true"/> uses an optimization to ignore loading the actual firmware
    /// file contents, only the information about the packages will be loaded.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The latest docking station software package.</returns>
    public async Task<QDockSoftware> GetLatestAsync(bool loadInformationOnly, CancellationToken cancellationToken)
    {
        QDockSoftware result = null;
        try
        {
            var configuration = GetConfiguration();
            if (configuration == null)
            {
                return null;
            }

            var packageFiles = GetDockFiles(configuration).ToList();

            if (!packageFiles.Any())
            {
                return null;
            }

            // Uses the same name-descending order as GetLatest, so both variants pick the same
            // package for the same folder.
            foreach (var packageFile in packageFiles.OrderByDescending(GetVersionOrderKey))
            {
                if (string.IsNullOrWhiteSpace(packageFile))
                {
                    continue;
                }

                var package = await _loadDockPackageService.LoadAsync(packageFile, loadInformationOnly, cancellationToken);

                if (package != null)
                {
                    result = package;
                    break;
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while searching for latest docking station update (async).");

            throw;
        }

        return result;
    }

    #endregion


    #region Private Members

    private DockPackageDiscoveryConfiguration? GetConfiguration()
    {
        var configuration = _dockPackageConfigurationLoadService.Load();

        // A rooted folder is returned as configured without an existence check, while a relative
        // one is resolved against the installation folder and must exist.
        if (!Path.IsPathRooted(configuration.DockPackageFolder))
        {
            // Returns null when the installation folder is blank, which makes every public method
            // return empty or null instead of throwing.
            var installationFolder = _applicationEnvironmentInformationService.Get().InstallationFolder;

            if (string.IsNullOrWhiteSpace(installationFolder))
            {
                return null;
            }

            // This overwrites the loaded configuration object's folder with the combined path. A
            // null folder becomes the installation folder itself.
            configuration.DockPackageFolder = Path.Combine(installationFolder, configuration.DockPackageFolder ?? string.Empty);

            if (!_fileSystemOperationService.DoesFolderExist(configuration.DockPackageFolder))
            {
                return null;
            }
        }

        return configuration;
    }

    private IEnumerable<string> GetDockFiles(DockPackageDiscoveryConfiguration dockPackageConfiguration)
    {
        // The suffix is used without its dot, so a suffix "zip" gives the pattern "*.zip"; a blank
        // suffix gives "*.".
        var wildCard = $"*.{dockPackageConfiguration.DockPackageFileSuffix}";

        // A null folder is passed as an empty string; how that is handled is up to the file system
        // service.
        var packageFiles = _fileSystemOperationService.GetFileNames(dockPackageConfiguration.DockPackageFolder ?? string.Empty, wildCard).ToList();
        return packageFiles;
    }

    /// <summary>
    /// Pads every number in the file name, so names order by the value of their numbers:
    /// "pkg_10" after "pkg_9".
    /// </summary>
    private static string GetVersionOrderKey(string fileName)
    {
        return Regex.Replace(fileName, @"\d+", match => match.Value.PadLeft(10, '0'));
    }

    #endregion
}
