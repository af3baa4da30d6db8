/*
 * Writes already formatted Bavaria SOLRONOR export bytes to one file in the configured export
 * directory. Store and StoreAsync run the same steps: validate the data, the directory and the
 * clinic number, build a file name from a fixed prefix, the formatted clinic number, a fixed
 * middle part, the current time and an optional checksum, write the bytes, and optionally mark the
 * file read-only. Validation failures throw before anything is logged, while failures during
 * naming or writing are logged and rethrown. Both methods take the clock from the injected
 * date-time service and all settings from the context's preset settings.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Formatter;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Services
{
    /// <summary>
    /// Bavaria SOLRONOR related file store service.
    /// </summary>
    /// <remarks><para>
    /// This is a very sensitive service! Do _not_ change the operational behavior!
    /// You've been warned...
    /// </para><para>
    /// File name and format is defined by Bavaria SOLRONOR.
    /// In case you have any doubts, please contact Bavaria SOLRONOR first.
    /// </para></remarks>
    public class BavariaSolronorFileStoreService
        : IStoreBavariaSolronorDataService
    {
        private readonly ILogger _logger;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        private readonly IProvideFileSystemOperationsService _fileSystemOperatingService;
        /// <summary>
        /// Turns the parsed numeric clinic number into the text placed in the file name.
        /// </summary>
        private readonly IFormatBavariaSolronorClinicNumber _clinicNumberFormatterService;

        /// <summary>
        /// The name parts are joined in this order: prefix, formatted clinic number, middle name,
        /// timestamp, optional checksum, suffix.
        /// </summary>
        private const string ExportFilePrefix = "SCC_";
        private const string ExportFileMiddleName = "_Hoerscreeningbefunde_";
        private const string ExportFileSuffix = ".xml";
        /// <summary>
        /// Composite format over one DateTime argument: a four-digit year, then two-digit month and
        /// day joined by single underscores, a double underscore, then two-digit 24-hour hours,
        /// minutes and seconds; a time of 14:05:09 gives 14_05_09 as the time part.
        /// </summary>
        private const string FileTimeStampPattern = "{0:yyyy}_{0:MM}_{0:dd}__{0:HH}_{0:mm}_{0:ss}";

        public BavariaSolronorFileStoreService(
            Logger.Contracts.Services.ILogFactoryService logFactoryService,
            IProvideDateTimeInformation dateTimeInformationService,
            IProvideFileSystemOperationsService fileSystemOperatingService,
            IFormatBavariaSolronorClinicNumber clinicNumberFormatterService
        )
        {
            // The factory is used only to create the logger below and is not kept.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _fileSystemOperatingService = fileSystemOperatingService ?? throw new ArgumentNullException(nameof(fileSystemOperatingService));
            _clinicNumberFormatterService = clinicNumberFormatterService ?? throw new ArgumentNullException(nameof(clinicNumberFormatterService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void Store(
            ISolronorDataExchangeContext dataExchangeContext,
            byte[] bavariaSolronorData,
            string contentCheckSum
        )
        {
            // This and the next two checks sit before the try block, so their exceptions reach the
            // caller without being logged.
            if (bavariaSolronorData == null)
            {
                throw new ArgumentNullException(nameof(bavariaSolronorData));
            }

            // A whitespace-only directory counts as undefined, just like null or empty.
            if (string.IsNullOrWhiteSpace(dataExchangeContext.DataExchangePresetSettings.ExportDirectory))
            {
                throw new InvalidOperationException("Export directory is undefined.");
            }

            // The setting must parse as an unsigned integer, so empty, negative or non-numeric
            // text fails; the default integer style still accepts surrounding whitespace.
            if (!ulong.TryParse(dataExchangeContext.DataExchangePresetSettings.ClinicNumber, out var clinicNumber))
            {
                throw new InvalidOperationException(
                    "Clinic number \"" +
                    dataExchangeContext.DataExchangePresetSettings.ClinicNumber +
                    "\" is invalid!"
                );
            }

            // Trimmed so Path.Combine receives the directory without surrounding whitespace.
            var localExportDirectory = dataExchangeContext.DataExchangePresetSettings.ExportDirectory?.Trim() ?? string.Empty;

            try
            {
                var localCheckSum = string.Empty;
                // A null or blank checksum adds nothing to the name; a checksum of abc12 ends the
                // name with _abc12 just before .xml.
                if (!string.IsNullOrWhiteSpace(contentCheckSum))
                {
                    localCheckSum = "_" + contentCheckSum;
                }

                // The name has one-second resolution, so the checksum is what tells apart files
                // written within the same second.
                var timestamp = string.Format(FileTimeStampPattern, _dateTimeInformationService.Now);

                var filename =
                    ExportFilePrefix +
                    _clinicNumberFormatterService.Format(clinicNumber) +
                    ExportFileMiddleName +
                    timestamp +
                    localCheckSum +
                    ExportFileSuffix;

                var fullFilename = Path.Combine(localExportDirectory, filename);
                // Creates the file, or overwrites an existing file of the same name.
                File.WriteAllBytes(fullFilename, bavariaSolronorData);

                // Only an exact match with the ReadOnly value applies the attribute; a stored
                // value combining ReadOnly with other attributes does not.
                if (dataExchangeContext.DataExchangePresetSettings.ExportFileAttributes == (int)FileAttributes.ReadOnly)
                {
                    _fileSystemOperatingService.SetFileAttributes(fullFilename, FileAttributes.ReadOnly);
                }
            }
            catch (Exception exception)
            {
                // Logs with the exception attached, then throw; rethrows the original exception
                // with its stack trace so the caller still sees the failure.
                _logger.Error(exception, "Failure while writing Bavaria SOLRONOR XML data to file.");
                throw;
            }
        }

        /// <summary>
        /// Runs the same validation, naming, writing and attribute steps as Store; only the logged
        /// failure message differs.
        /// </summary>
        public async Task StoreAsync(
            ISolronorDataExchangeContext dataExchangeContext,
            byte[] bavariaSolronorData,
            string contentCheckSum,
            CancellationToken cancellationToken
        )
        {
            if (bavariaSolronorData == null)
            {
                throw new ArgumentNullException(nameof(bavariaSolronorData));
            }

            if (string.IsNullOrWhiteSpace(dataExchangeContext.DataExchangePresetSettings.ExportDirectory))
            {
                throw new InvalidOperationException("Export directory is undefined.");
            }

            if (!ulong.TryParse(dataExchangeContext.DataExchangePresetSettings.ClinicNumber, out var clinicNumber))
            {
                throw new InvalidOperationException(
                    "Clinic number \"" +
                    dataExchangeContext.DataExchangePresetSettings.ClinicNumber +
                    "\" is invalid!"
                );
            }

            var localExportDirectory = dataExchangeContext.DataExchangePresetSettings.ExportDirectory?.Trim() ?? string.Empty;

            try
            {
                var localCheckSum = string.Empty;

                if (!string.IsNullOrWhiteSpace(contentCheckSum))
                {
                    localCheckSum = "_" + contentCheckSum;
                }

                var timestamp = string.Format(FileTimeStampPattern, _dateTimeInformationService.Now);

                var filename =
                    ExportFilePrefix +
                    _clinicNumberFormatterService.Format(clinicNumber) +
                    ExportFileMiddleName +
                    timestamp +
                    localCheckSum +
                    ExportFileSuffix;

                var fullFilename = Path.Combine(localExportDirectory, filename);
                File.WriteAllBytes(fullFilename, bavariaSolronorData);

                if (dataExchangeContext.DataExchangePresetSettings.ExportFileAttributes == (int)FileAttributes.ReadOnly)
                {
                    _fileSystemOperatingService.SetFileAttributes(fullFilename, FileAttributes.ReadOnly);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while writing Bavaria SOLRONOR XML data to file (async).");
                throw;
            }
        }
    }
}
