/*
 * Imports every *.xml file found in a configured folder, one file at a time, and hands each file
 * to a per-file import service. Progress and failures go both to the logger and to the messaging
 * service the caller passes in. The folder is checked first, and a blank or missing path ends the
 * run with false before any file is read. A failure in one file is caught and reported without
 * stopping the rest, while an exception outside that per-file block ends the whole run. The result
 * is true only when the run was not ended early and every file found reported success.
 */
using System;
using System.Diagnostics;
using System.Linq;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Handles import of patient data from a configured XML data store.
    /// </summary>
    internal class XmlImportService: IXmlImportService
    {
        #region Private

        private readonly ILogger _logger;
        private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;
        private readonly IXmlImportFromFileService _xmlImportFromFileService;

        #endregion


        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlImportService"/> class.
        /// </summary>
        public XmlImportService(ILogFactoryService logFactoryService,
            IXmlImportFromFileService xmlImportFromFileService,
            IProvideFileSystemOperationsService fileSystemOperationsService)
        {
            // The factory is needed only to create the logger, so it is null-checked into the
            // parameter itself rather than kept in a field.
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _xmlImportFromFileService = xmlImportFromFileService ?? throw new ArgumentNullException(nameof(xmlImportFromFileService));
            _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
            // The logger is created after all checks, so a null factory raises
            // ArgumentNullException instead of failing inside Create.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion


        #region Interface implementation of IXmlImportService

        /// <inheritdoc />
        public bool Import(XmlConfigurationSetting setting,
            IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            _logger.Info("XML import started...");
            var fileCount = 0;
            var filesImported = 0;
            var importTerminated = false;
            try
            {
                var importDirectory = setting.ImportDirectory;
                // A blank path short-circuits here, so the file system is never asked about an
                // empty folder name.
                if (string.IsNullOrWhiteSpace(importDirectory) ||
                    !_fileSystemOperationsService.DoesFolderExist(importDirectory))
                {
                    _logger.Error($"The configured import directory '{importDirectory}' does not exist");
                    messagingService.Add(XmlDataExchangeMessageCategory.Error,
                        string.Format(XmlResources.Xml_FolderDoesNotExist ?? "{0}", importDirectory));
                    return false;
                }

                messagingService.Add(XmlDataExchangeMessageCategory.Information,
                    string.Format(XmlResources.Xml_ImportingFromFolder ?? "{0}", importDirectory));

                // The file list is read into a list once, so its count can be logged before the
                // loop.
                var allFiles = _fileSystemOperationsService.GetFileNames(importDirectory, "*.xml").ToList();
                _logger.Info($"Found {allFiles.Count} file(s) for XML import in '{importDirectory}'.");

                foreach (var file in allFiles)
                {
                    _logger.Info($"Importing XML file '{file}'...");
                    // The count rises before the import runs, so files that fail or throw still
                    // count toward the total.
                    fileCount++;

                    var stopwatch = Stopwatch.StartNew();
                    // This stays false when Import throws, so the file also gets the "could not
                    // import" message after the exception text.
                    var importSuccess = false;
                    try
                    {
                        messagingService.Add(XmlDataExchangeMessageCategory.Information,
                            string.Format(XmlResources.Xml_ImportingFile ?? "{0}", file));
                        importSuccess = _xmlImportFromFileService.Import(file, setting, messagingService);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, $"Failure during import of XML file '{file}'.");
                        messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
                    }
                    // The time is read after the catch, so a duration is logged for failed files
                    // as well.
                    var elapsedTime = stopwatch.Elapsed;
                    _logger.Info("Imported from XML file '{0}', duration: {1}", file, elapsedTime);
                    if (importSuccess)
                    {
                        filesImported++;
                        messagingService.Add(XmlDataExchangeMessageCategory.Information,
                            string.Format(XmlResources.Xml_ImportSuccess ?? "{0}", file));
                    }
                    else
                    {
                        messagingService.Add(XmlDataExchangeMessageCategory.Error,
                            string.Format(XmlResources.Xml_CouldNotImportFile ?? "{0}", file));
                    }
                }

                // With the fallback format, three files with two successes give "2 / 3".
                messagingService.Add(XmlDataExchangeMessageCategory.Information,
                    string.Format(XmlResources.Xml_ImportSummary ?? "{0} / {1}", filesImported, fileCount));
            }
            catch (Exception e)
            {
                // This is reached, for example, when listing the files throws; in that case no
                // summary message is added.
                importTerminated = true;
                _logger.Error(e, "Import terminated.");
                messagingService.Add(XmlDataExchangeMessageCategory.Error, XmlResources.Xml_ImportTerminated);
                messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
            }
            _logger.Info("XML import finished.");

            // Three files with two successes give 2 != 3, so false; a folder with no XML files
            // gives 0 == 0, so true.
            return !importTerminated && filesImported == fileCount;
        }

        #endregion
    }
}
