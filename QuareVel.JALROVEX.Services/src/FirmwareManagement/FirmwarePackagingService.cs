/*
 * Opens a firmware package archive and turns it into a FirmwarePackage. It needs exactly one .XML
 * entry, validates it against a schema set loaded lazily from the model assembly, deserializes it,
 * checks the image against its MD5 checksum, then copies the metadata and, unless only information
 * is wanted, the decoded image. Each .DAT entry is added as an additional file together with its
 * MD5 hash. Load and LoadAsync follow the same steps; the async one reads the .DAT contents
 * asynchronously. A rejected package yields null, while exceptions inside the main steps are
 * logged and rethrown.
 */
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.FirmwareManagement;
using QuareVel.Assembly.Contracts.Services;
using QuareVel.Compression.Zip.Contracts.Model;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Xml.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Schema;

namespace QuareVel.JALROVEX.Services.FirmwareManagement
{
    internal class FirmwarePackagingService : ILoadFirmwarePackageService
    {
        private readonly ILogger _logger;
        private readonly IProvideZipArchiveService _zipArchiveService;
        private readonly IProvideXmlValidationService _xmlValidationService;
        private readonly IProvideAssemblyLoadingService _assemblyLoadingService;
        private readonly ILoadMultipleResourceFromAssemblyService<XmlSchemaSet> _xmlSchemaSetLoadService;
        private readonly IProvideXmlDeserializationService<System.Xml.Linq.XDocument> _xmlDeserializationService;
        private readonly IProvideMd5HashComputationService _md5HashService;

        /// <summary>
        /// Built on first access by LoadFirmwareSchemaSet. With the default Lazy mode the factory
        /// runs once, so a null result or an exception from it is cached and repeated on every
        /// later load.
        /// </summary>
        private readonly Lazy<XmlSchemaSet> _lazyFirmwareSchemaSet;

        /// <summary>
        /// Namespace the firmware document is validated against.
        /// </summary>
        private readonly string _firmwareNamespace = "http://devices.example/Firmware";
        /// <summary>
        /// Resource name handed to the schema loader along with the model assembly.
        /// </summary>
        private readonly string _firmwareSchemaResourceFile = @"QuareVel.ASAG.Model.Firmwares.FirmwareFileSchema.xsd";
        /// <summary>
        /// Entry-name suffixes are compared with OrdinalIgnoreCase, so "fw.xml" and "FW.XML" both
        /// count as the firmware file and "a.dat" as an additional file.
        /// </summary>
        private readonly string _fileSuffixFirmwareFiles = ".XML";
        private readonly string _fileSuffixAdditionalFiles = ".DAT";

        public FirmwarePackagingService(ILogFactoryService logFactoryService, IProvideZipArchiveService zipArchiveService,
            IProvideXmlValidationService xmlValidationService, IProvideAssemblyLoadingService assemblyLoadingService, ILoadMultipleResourceFromAssemblyService<XmlSchemaSet> xmlSchemaSetLoadService,
            IProvideXmlDeserializationService<XDocument> xmlDeserializationService, IProvideMd5HashComputationService md5HashService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _zipArchiveService = zipArchiveService ?? throw new ArgumentNullException(nameof(zipArchiveService));
            _xmlValidationService = xmlValidationService ?? throw new ArgumentNullException(nameof(xmlValidationService));
            _assemblyLoadingService = assemblyLoadingService ?? throw new ArgumentNullException(nameof(assemblyLoadingService));
            _xmlSchemaSetLoadService = xmlSchemaSetLoadService ?? throw new ArgumentNullException(nameof(xmlSchemaSetLoadService));
            _xmlDeserializationService = xmlDeserializationService ?? throw new ArgumentNullException(nameof(xmlDeserializationService));
            _md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));

            _lazyFirmwareSchemaSet = new Lazy<XmlSchemaSet>(LoadFirmwareSchemaSet);

            _logger = logFactoryService.Create(Model.Constants.LoggerName);
        }

        /// <summary>
        /// Returns null for a package that fails a check: no schema set, not exactly one .XML
        /// entry, no stream, failed validation, missing required fields or a checksum mismatch.
        /// Malformed XML, parse errors and archive errors are logged and rethrown.
        /// </summary>
        public FirmwarePackage Load(string firmwarePackageFilename, bool loadInformationOnly)
        {
            // A blank name is rejected as well as null, e.g. "  " throws ArgumentNullException.
            if (string.IsNullOrWhiteSpace(firmwarePackageFilename))
            {
                throw new ArgumentNullException(nameof(firmwarePackageFilename));
            }

            try
            {
                // The schema set is built on first use here, inside the try, so a failure while
                // building it is logged with the package name and rethrown.
                var firmwareSchemaSet = _lazyFirmwareSchemaSet.Value;
                if (null == firmwareSchemaSet)
                {
                    return null;
                }

                // The archive is disposed when the using block ends, on every return path,
                // including the early null returns.
                using (var zipArchiveContent = _zipArchiveService.Load(firmwarePackageFilename))
                {
                    var filesWithExpectedExtension = _zipArchiveService.GetFilesNames(zipArchiveContent).Where(f => f.EndsWith(_fileSuffixFirmwareFiles, StringComparison.OrdinalIgnoreCase)).ToList();
                    // Zero matches and several matches are both rejected, e.g. an archive holding
                    // a.xml and b.XML gives null.
                    if (filesWithExpectedExtension.Count != 1) // There must be exactly one firmware file
                    {
                        return null;
                    }

                    var filename = filesWithExpectedExtension.First();
                    var stream = _zipArchiveService.GetOpenStream(zipArchiveContent, filename);
                    if (stream == null)
                    {
                        return null;
                    }

                    // XDocument.Load throws on malformed XML, which ends in the catch block rather
                    // than in a null result.
                    var firmwareXmlDocument = XDocument.Load(stream);
                    // Only the first tuple item, the pass flag, decides; the other items are
                    // ignored.
                    var validFirmwareXml = _xmlValidationService.Validate(firmwareXmlDocument, firmwareSchemaSet, _firmwareNamespace);
                    if (!validFirmwareXml.Item1)
                    {
                        return null;
                    }

                    var firmware = _xmlDeserializationService.Deserialize<FirmwareType>(firmwareXmlDocument);
                    // These four fields are parsed or dereferenced below, so a missing one rejects
                    // the package; Version, Date and UrgentBelow may be absent.
                    if (firmware?.Image == null || firmware.InstrumentType == null || firmware.BuildNumber == null || firmware.LanguagePack == null)
                    {
                        return null;
                    }

                    // The hash is computed from the Image string as stored in the XML, before
                    // Base64 decoding. The ordinal comparison makes it case-sensitive, so the
                    // letter case must match CheckSum exactly, and a missing CheckSum fails the
                    // check.
                    var firmwareMd5Hash = _md5HashService.GetMd5Hash(firmware.Image);
                    if (string.CompareOrdinal(firmwareMd5Hash, firmware.CheckSum) != 0)
                    {
                        return null;
                    }

                    // Guid.Parse and Int64.Parse throw on a malformed InstrumentType or
                    // BuildNumber, which rethrows rather than returning null. A missing or
                    // non-numeric UrgentBelow becomes null, e.g. "abc" gives null and "500" gives
                    // 500.
                    var firmwarePackage = new FirmwarePackage
                    {
                        InstrumentType = Guid.Parse(firmware.InstrumentType),
                        Version = firmware.Version,
                        BuildNumber = Int64.Parse(firmware.BuildNumber),
                        UrgentBelow = Int64.TryParse(firmware.UrgentBelow, out long urgentBelow) ? urgentBelow : (long?)null,
                        Date = firmware.Date,

                        LanguagePack = firmware.LanguagePack.ID,
                        LanguageCodes = firmware.LanguagePack.LanguageCode,

                        AdditionalFiles = new Dictionary<string, (byte[] Md5Hash, byte[] Data)>()
                    };

                    // In information-only mode Firmware is left unset, so the image is decoded and
                    // held only for full loads.
                    if (!loadInformationOnly)
                    {
                        firmwarePackage.Firmware = Convert.FromBase64String(firmware.Image);
                    }

                    // The archive's entry names are read again, this time keeping every .DAT
                    // entry; the ! only silences a nullable warning.
                    var additionalFilesList = _zipArchiveService.GetFilesNames(zipArchiveContent).Where(f => f.EndsWith(_fileSuffixAdditionalFiles!, StringComparison.OrdinalIgnoreCase)).ToList();
                    // Without .DAT entries the package comes back with an empty AdditionalFiles
                    // dictionary.
                    if (!additionalFilesList.Any())
                    {
                        return firmwarePackage;
                    }

                    foreach (var additionalFilename in additionalFilesList)
                    {
                        if (string.IsNullOrWhiteSpace(additionalFilename))
                        {
                            continue;
                        }

                        var fileBinaryData = _zipArchiveService.GetBinary(zipArchiveContent, additionalFilename);
                        // A missing or empty entry keeps this zero-length hash instead of a hash
                        // of no data.
                        var md5Hash = new byte[0];
                        if (fileBinaryData != null && fileBinaryData.Any())
                        {
                            md5Hash = _md5HashService.GetMd5HashBinary(fileBinaryData);
                        }

                        // The hash is stored even in information-only mode, where the data is
                        // swapped for an empty array. Indexer assignment means a repeated name
                        // replaces the earlier value instead of throwing.
                        firmwarePackage.AdditionalFiles[additionalFilename] = (md5Hash, loadInformationOnly ? new byte[0] : fileBinaryData);
                    }

                    return firmwarePackage;
                }
            }
            catch (Exception x)
            {
                // The package name goes into the log, and throw keeps the original exception and
                // stack trace for the caller.
                _logger.Error(x, "Failure while loading firmware package from \"" + firmwarePackageFilename + "\"");

                throw;
            }
        }

        /// <summary>
        /// Gives the same result as Load, but the cancellation token reaches only the asynchronous
        /// .DAT reads; the XML entry is still read synchronously.
        /// </summary>
        public async Task<FirmwarePackage> LoadAsync(string firmwarePackageFilename, bool loadInformationOnly, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(firmwarePackageFilename))
            {
                throw new ArgumentNullException(nameof(firmwarePackageFilename));
            }

            // This check runs outside the try block, so an exception from building the schema set
            // propagates without being logged here, unlike in Load.
            if (null == _lazyFirmwareSchemaSet.Value)
            {
                return null;
            }

            try
            {
                var firmwareSchemaSet = _lazyFirmwareSchemaSet.Value;
                if (null == firmwareSchemaSet)
                {
                    return null;
                }

                using (var zipArchiveContent = _zipArchiveService.Load(firmwarePackageFilename))
                {
                    var filesWithExpectedExtension = _zipArchiveService.GetFilesNames(zipArchiveContent).Where(f => f.EndsWith(_fileSuffixFirmwareFiles, StringComparison.OrdinalIgnoreCase)).ToList();
                    // Zero or several .XML entries reject the package, as in Load.
                    if (filesWithExpectedExtension.Count != 1) // There must be exactly one firmware file
                    {
                        return null;
                    }

                    var filename = filesWithExpectedExtension.First();
                    var stream = _zipArchiveService.GetOpenStream(zipArchiveContent, filename);
                    if (stream == null)
                    {
                        return null;
                    }

                    var firmwareXmlDocument = XDocument.Load(stream);
                    var validFirmwareXml = _xmlValidationService.Validate(firmwareXmlDocument, firmwareSchemaSet, _firmwareNamespace);
                    if (!validFirmwareXml.Item1)
                    {
                        return null;
                    }

                    var firmware = _xmlDeserializationService.Deserialize<FirmwareType>(firmwareXmlDocument);
                    if (firmware?.Image == null || firmware.InstrumentType == null || firmware.BuildNumber == null || firmware.LanguagePack == null)
                    {
                        return null;
                    }

                    var firmwareMd5Hash = _md5HashService.GetMd5Hash(firmware.Image);
                    // The same case-sensitive check on the undecoded Image string as in Load.
                    if (string.CompareOrdinal(firmwareMd5Hash, firmware.CheckSum) != 0)
                    {
                        return null;
                    }

                    var firmwarePackage = new FirmwarePackage
                    {
                        InstrumentType = Guid.Parse(firmware.InstrumentType),
                        Version = firmware.Version,
                        BuildNumber = Int64.Parse(firmware.BuildNumber),
                        UrgentBelow = Int64.TryParse(firmware.UrgentBelow, out long urgentBelow) ? urgentBelow : (long?)null,
                        Date = firmware.Date,

                        LanguagePack = firmware.LanguagePack.ID,
                        LanguageCodes = firmware.LanguagePack.LanguageCode,

                        AdditionalFiles = new Dictionary<string, (byte[] Md5Hash, byte[] Data)>()
                    };

                    if (!loadInformationOnly)
                    {
                        firmwarePackage.Firmware = Convert.FromBase64String(firmware.Image);
                    }

                    var additionalFilesList = _zipArchiveService.GetFilesNames(zipArchiveContent).Where(f => f.EndsWith(_fileSuffixAdditionalFiles!, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (!additionalFilesList.Any())
                    {
                        return firmwarePackage;
                    }

                    foreach (var addtionalFilename in additionalFilesList)
                    {
                        if (string.IsNullOrWhiteSpace(addtionalFilename))
                        {
                            continue;
                        }

                        // An exception from this read, such as one raised on cancellation, reaches
                        // the catch below and is logged and rethrown.
                        var fileBinaryData = await _zipArchiveService.GetBinaryAsync(zipArchiveContent, addtionalFilename, cancellationToken);
                        var md5Hash = new byte[0];
                        if (fileBinaryData != null && fileBinaryData.Any())
                        {
                            md5Hash = _md5HashService.GetMd5HashBinary(fileBinaryData);
                        }

                        // A repeated entry name overwrites the earlier one; information-only mode
                        // keeps the hash and drops the data.
                        firmwarePackage.AdditionalFiles[addtionalFilename] = (md5Hash, loadInformationOnly ? new byte[0] : fileBinaryData);
                    }

                    return firmwarePackage;
                }
            }
            catch (Exception x)
            {
                _logger.Error(x, "Failure while loading firmware package from \"" + firmwarePackageFilename + "\"");

                throw;
            }
        }

        /// <summary>
        /// Factory for the lazy schema set. It loads the model assembly by name and asks the schema
        /// loader for the single schema resource. A missing assembly yields null, which makes every
        /// later Load and LoadAsync on this instance return null.
        /// </summary>
        private XmlSchemaSet LoadFirmwareSchemaSet()
        {
            var srcAssembly = _assemblyLoadingService.Load("QuareVel.JALROVEX.Model");
            if (srcAssembly == null)
            {
                return null;
            }

            var fwSchemaSet = _xmlSchemaSetLoadService.Load(srcAssembly, new List<String> { _firmwareSchemaResourceFile });

            return fwSchemaSet;
        }
    }
}
