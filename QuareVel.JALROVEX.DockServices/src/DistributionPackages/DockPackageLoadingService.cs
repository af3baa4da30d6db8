/*
 * Opens a zip distribution file and reads a docking station software description from it,
 * optionally loading each listed package's bytes. LoadQDockSoftwareInformation finds the
 * description entry by case-insensitive name, validates it against an embedded schema and
 * deserializes it. It then maps the result to the contract QDockSoftware and its
 * DockSoftwarePackage list. Load and LoadAsync then match each package's FileName to an archive
 * entry and copy its bytes into FileContent, all before the archive is disposed. The schema set is
 * built once, on the first validation, and is shared by all later calls. Failures are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockPackages;
using QuareVel.JALROVEX.Model;
using QuareVel.Assembly.Contracts.Services;
using QuareVel.Compression.Zip.Contracts.Model;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts;
using QuareVel.Serialization.Xml.Contracts.Services;

namespace QuareVel.JALROVEX.DockServices.DistributionPackages;

/// <summary>
/// A service that loads a docking station software package from a distribution file.
/// </summary>
internal class DockPackageLoadingService : ILoadDockPackageService
{
    #region Fields

    /// <summary>
    /// Manifest resource name of the embedded schema, read only by LoadSchemaSet through the schema
    /// set loading service.
    /// </summary>
    private const string QDockSoftwareSchemaResourceFile = "QuareVel.ASAG.DockServices.Model.QDockSoftware.xsd";
    /// <summary>
    /// Target namespace handed to the validation service with the schema set.
    /// </summary>
    private const string XmlNamespace = "http://devices.lorrotia.de/QDockSoftware";

    private readonly ILogger _logger;
    private readonly IProvideZipArchiveService _zipArchiveService;
    private readonly IProvideXmlValidationService _xmlValidationService;
    private readonly IProvideXmlDeserializationService<XDocument> _xmlDeserializationService;
    private readonly ILoadMultipleResourceFromAssemblyService<XmlSchemaSet> _xmlSchemaSetLoadService;
    private readonly IProvideExecutingAssemblyService _assemblyService;
    /// <summary>
    /// The factory runs on the first access of Value, during the first description validation, not
    /// in the constructor. A schema load failure therefore surfaces inside Load and is logged
    /// there. With Lazy's default thread-safety mode, the factory runs only once even under
    /// concurrent first calls, and a thrown exception is cached and rethrown on later accesses.
    /// </summary>
    private readonly Lazy<XmlSchemaSet> _lazyQDockSoftwareSchemaSet;
    /// <summary>
    /// Compared case-insensitively with archive entry names, so "qdocksoftware.xml" in the archive
    /// also matches.
    /// </summary>
    private readonly string _qDockSoftwarePackageDescriptionFile = "QDockSoftware.xml";

    #endregion

    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="DockPackageLoadingService"/> type.
    /// </summary>
    /// <param name="logFactoryService">Logger servive factory.</param>
    /// <param name="zipArchiveService">Zip reading archive service.</param>
    /// <param name="xmlValidationService">Xml validation service.</param>
    /// <param name="xmlDeserializationService">Xml deserialization service.</param>
    /// <param name="xmlSchemaSetLoadService">Xml schema set loading service.</param>
    /// <param name="assemblyService">Executing assembly provider service</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="logFactoryService"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="zipArchiveService"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="xmlValidationService"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="xmlDeserializationService"/> is <see langword="null"/>.
    /// </exception>
    public DockPackageLoadingService(ILogFactoryService logFactoryService,
        IProvideZipArchiveService zipArchiveService,
        IProvideXmlValidationService xmlValidationService,
        IProvideXmlDeserializationService<XDocument> xmlDeserializationService,
        ILoadMultipleResourceFromAssemblyService<XmlSchemaSet> xmlSchemaSetLoadService,
        IProvideExecutingAssemblyService assemblyService)
    {
        // The factory is only null-checked here; the logger is created from it after the other
        // dependencies are stored.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _zipArchiveService = zipArchiveService ?? throw new ArgumentNullException(nameof(zipArchiveService));
        _xmlValidationService = xmlValidationService ?? throw new ArgumentNullException(nameof(xmlValidationService));
        _xmlDeserializationService = xmlDeserializationService ?? throw new ArgumentNullException(nameof(xmlDeserializationService));
        _xmlSchemaSetLoadService = xmlSchemaSetLoadService ?? throw new ArgumentNullException(nameof(xmlSchemaSetLoadService));
        _assemblyService = assemblyService ?? throw new ArgumentNullException(nameof(assemblyService));
        _logger = logFactoryService.Create(Model.Constants.LoggerName);
        // Only the factory delegate is captured here; no assembly or schema is touched until a
        // package is loaded.
        _lazyQDockSoftwareSchemaSet = new Lazy<XmlSchemaSet>(LoadSchemaSet);
    }

    #endregion

    #region ILoadDockPackageService Members

    /// <summary>
    /// Loads the docking packages information.
    /// </summary>
    /// <param name="dockPackageFilename">Distribution file with the package to load.</param>
    /// <param name="loadInformationOnly">If <see langword="true"/> uses an optimization to ignore loading the actual firmware
    /// file contents, only the information about the packages will be loaded.</param>
    /// <returns>Information of the packages in the distribution file.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="dockPackageFilename"/> is <see langword="null"/> or empty.
    /// </exception>
    public QDockSoftware Load(string dockPackageFilename, bool loadInformationOnly)
    {
        // Whitespace-only names are rejected too, and also with ArgumentNullException.
        if (string.IsNullOrWhiteSpace(dockPackageFilename))
        {
            throw new ArgumentNullException(nameof(dockPackageFilename));
        }

        try
        {
            QDockSoftware result;
            // Disposal at the end of this block also covers the early return. Every FileContent
            // read must therefore happen inside it.
            using (var zipArchive = _zipArchiveService.Load(dockPackageFilename))
            {
                result = LoadQDockSoftwareInformation(zipArchive);

                // Null means the description entry was missing, empty, invalid or not
                // deserializable, and the caller gets null. With loadInformationOnly set, no
                // package bytes are read.
                if (result == null || !result.Packages.Any() || loadInformationOnly)
                {
                    return result;
                }

                // Packages are filled in place on the objects already in result, so the returned
                // instance carries the contents.
                foreach (DockSoftwarePackage? package in result.Packages)
                {
                    if (package == null)
                    {
                        continue;
                    }

                    // The entry list is fetched again for each package. A package with no matching
                    // entry is skipped without error and stays in the result without content.
                    var packageFileName = _zipArchiveService.GetFilesNames(zipArchive).FirstOrDefault(f => string.Compare(f, package.FileName, StringComparison.OrdinalIgnoreCase) == 0);
                    if (string.IsNullOrEmpty(packageFileName))
                    {
                        continue;
                    }

                    package.FileContent = _zipArchiveService.GetBinary(zipArchive, packageFileName);
                }
            }

            return result;
        }
        catch (Exception e)
        {
            // Failures from the description step were already logged there, so one failure can
            // produce two log entries. The bare throw keeps the original stack trace.
            _logger.Error(e, "Failure while loading docking station software package.");

            throw;
        }
    }

    /// <summary>
    /// Loads the docking packages information (optimized async version).
    /// </summary>
    /// <param name="dockPackageFilename">Distribution file with the package to load.</param>
    /// <param name="loadInformationOnly">If <see langword="true"/> uses an optimization to ignore loading the actual firmware
    /// file contents, only the information about the packages will be loaded.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>Information of the packages in the distribution file.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="dockPackageFilename"/> is <see langword="null"/> or empty.
    /// </exception>
    public async Task<QDockSoftware> LoadAsync(string dockPackageFilename, bool loadInformationOnly, CancellationToken cancellationToken)
    {
        // Same flow as Load. Opening the archive and reading the description stay synchronous;
        // only the package byte reads are awaited and receive the cancellation token.
        if (string.IsNullOrWhiteSpace(dockPackageFilename))
        {
            throw new ArgumentNullException(nameof(dockPackageFilename));
        }

        try
        {
            QDockSoftware result;
            using (var zipArchive = _zipArchiveService.Load(dockPackageFilename))
            {
                result = LoadQDockSoftwareInformation(zipArchive);

                if (result == null || !result.Packages.Any() || loadInformationOnly)
                {
                    return result;
                }

                foreach (DockSoftwarePackage? package in result.Packages)
                {
                    if (package == null)
                    {
                        continue;
                    }

                    // Same case-insensitive first-match lookup as in Load; unmatched packages are
                    // skipped.
                    var packageFileName = _zipArchiveService.GetFilesNames(zipArchive).FirstOrDefault(f => string.Compare(f, package.FileName, StringComparison.OrdinalIgnoreCase) == 0);
                    if (string.IsNullOrEmpty(packageFileName))
                    {
                        continue;
                    }

                    package.FileContent = await _zipArchiveService.GetBinaryAsync(zipArchive, packageFileName, cancellationToken);
                }
            }

            return result;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading docking station software package.");

            throw;
        }
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Factory for the lazy schema set; its exceptions surface from the first validation.
    /// </summary>
    private XmlSchemaSet LoadSchemaSet()
    {
        var executingAssembly = _assemblyService.Get();
        // Without the executing assembly the embedded schema resource cannot be located.
        if (executingAssembly == null)
        {
            throw new InvalidOperationException("Executing assembly can't be found");
        }

        // Only the one schema resource is requested.
        var results = _xmlSchemaSetLoadService.Load(executingAssembly,
            new List<string>
            {
                QDockSoftwareSchemaResourceFile
            });

        // A null result becomes an exception rather than a null schema set passed to validation.
        return results ?? throw new InvalidOperationException("SchemaSet for XML data is missing.");
    }

    private QDockSoftware LoadQDockSoftwareInformation(ArchiveWrapper archive)
    {
        try
        {
            // Takes the first entry whose name equals the description file name, ignoring case.
            var packageDescriptionFileName = _zipArchiveService.GetFilesNames(archive).FirstOrDefault(f => string.Compare(f, _qDockSoftwarePackageDescriptionFile, StringComparison.OrdinalIgnoreCase) == 0);
            if (string.IsNullOrEmpty(packageDescriptionFileName))
            {
                return null;
            }

            var packageDescriptionBytes = _zipArchiveService.GetBinary(archive, packageDescriptionFileName);

            // An empty entry is treated like a missing one and yields null, not an exception.
            if (packageDescriptionBytes == null || packageDescriptionBytes.Length == 0)
            {
                return null;
            }

            var packageDescriptionString = Encoding.UTF8.GetString(packageDescriptionBytes) as string;
            // Malformed XML throws here rather than returning null; the catch below logs and
            // rethrows it.
            var packageDescription = XDocument.Parse(packageDescriptionString);

            // The validation detail is discarded; an invalid document only makes the method return
            // null, which the caller passes on unchanged.
            var (isValid, _) = _xmlValidationService.Validate(packageDescription, _lazyQDockSoftwareSchemaSet.Value, XmlNamespace);
            if (!isValid)
            {
                return null;
            }

            // Deserializes to the schema-side Model.QDockSoftware type, which is then mapped to
            // the contract type of the same name.
            var qDockSoftware = _xmlDeserializationService.Deserialize<Model.QDockSoftware>(packageDescription);

            if (qDockSoftware == null)
            {
                return null;
            }

            // The schema's Date value becomes CreateTimeStamp.
            var dockSoftware = new QDockSoftware
            {
                Description = qDockSoftware.Description,
                CreateTimeStamp = qDockSoftware.Date
            };
            var dockSoftwarePackages = new List<DockSoftwarePackage>();
            // With no packages listed, Packages is never assigned and keeps whatever value the
            // contract type starts with.
            if (qDockSoftware.QDockSoftwarePackages == null || !qDockSoftware.QDockSoftwarePackages.Any())
            {
                return dockSoftware;
            }

            foreach (var qPackage in qDockSoftware.QDockSoftwarePackages)
            {
                // Null entries are dropped, so the result can hold fewer packages than the
                // description lists.
                if (qPackage == null)
                {
                    continue;
                }

                var newPackage = new DockSoftwarePackage
                {
                    FileName = qPackage.FileName,
                    Version = qPackage.Version
                };

                // Maps the schema file type to the contract type. Package maps to the plural
                // Packages member. A value outside these three cases leaves PackageType at its
                // default.
                switch (qPackage.Type)
                {
                    case Model.FileType.BridgeWare:
                        newPackage.PackageType = DockSoftwarePackageType.BridgeWare;
                        break;
                    case Model.FileType.DirectPrint:
                        newPackage.PackageType = DockSoftwarePackageType.DirectPrint;
                        break;
                    case Model.FileType.Package:
                        newPackage.PackageType = DockSoftwarePackageType.Packages;
                        break;
                }

                // Packages keep the order in which the description lists them.
                dockSoftwarePackages.Add(newPackage);
            }

            dockSoftware.Packages = dockSoftwarePackages;
            return dockSoftware;
        }
        catch (Exception e)
        {
            // Logged here, then usually logged again by Load or LoadAsync, which catch the
            // rethrown exception.
            _logger.Error(e, "Failure while loading QDock software package information.");

            throw;
        }
    }

    #endregion
}
