/*
 * Reads and writes a report logo kept as a file named ReportLogo.PNG in the application's program
 * data folder. Both operations first get that folder from the environment information service and
 * return false when it is empty or whitespace. Errors while loading or writing the file are logged
 * and reported as false instead of being thrown. The class carries an Obsolete attribute with
 * error set to true, so any reference to it fails to compile.
 */
namespace QuareVel.UserInterface.Reports.DevExpress.Services
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using ApplicationManagement.Contracts.Services;
    using Contracts.Services;
    using FileSystem.Contracts.Services;
    using Logger.Contracts.Services;
    using Model;

    /// <inheritdoc />
    [Obsolete("Please use ILoadConfigurationService<ReportConfiguration> and ISaveConfigurationService<ReportConfiguration>", true)]
    internal class FileReportLogoProviderService : IProvideReportLogoService
    {
        /// <summary>
        /// The fixed file name is joined to the program data folder, so reading and writing always
        /// target the same path.
        /// </summary>
        private const string ReportLogoFileName = "ReportLogo.PNG";

        private readonly ILogger _logger;

        private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;

        private readonly IApplicationEnvironmentInformationService _applicationEnvironmentInformationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileReportLogoProviderService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="fileSystemOperationsService">The file system operations service.</param>
        /// <param name="applicationEnvironmentInformationService">The application environment information service.</param>
        public FileReportLogoProviderService(
            ILogFactoryService logFactoryService,
            IProvideFileSystemOperationsService fileSystemOperationsService,
            IApplicationEnvironmentInformationService applicationEnvironmentInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
            _applicationEnvironmentInformationService = applicationEnvironmentInformationService ?? throw new ArgumentNullException(nameof(applicationEnvironmentInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public bool TryGet(out Image image)
        {
            var applicationEnvironmentInformation = _applicationEnvironmentInformationService.Get();

            // The out value is cleared before the first early return, so every false result leaves
            // it null.
            image = null;
            if (string.IsNullOrWhiteSpace(applicationEnvironmentInformation.ProgramDataFolder))
            {
                return false;
            }

            var filePath = Path.Combine(applicationEnvironmentInformation.ProgramDataFolder, ReportLogoFileName);

            if (_fileSystemOperationsService.DoesFileExist(filePath))
            {
                try
                {
                    // The bitmap loaded from the file is copied into a new Bitmap and then
                    // disposed. Because of this, the returned image does not keep the file open,
                    // and TrySet can overwrite the file later.
                    using (var bitmap = new Bitmap(filePath))
                    {
                        image = new Bitmap(bitmap);
                    }

                    return true;
                }
                catch (Exception exception)
                {
                    // A load error, such as a corrupt or non-image file, is only logged. The image
                    // stays null and the method falls through to return false.
                    _logger.Error(exception, "Failure while loading report image logo from " + filePath);
                }
            }

            return false;
        }

        /// <inheritdoc />
        public bool TrySet(Image binaryImage)
        {
            var applicationEnvironmentInformation = _applicationEnvironmentInformationService.Get();

            if (string.IsNullOrWhiteSpace(applicationEnvironmentInformation.ProgramDataFolder))
            {
                return false;
            }

            var filePath = Path.Combine(applicationEnvironmentInformation.ProgramDataFolder, ReportLogoFileName);

            // The bytes are encoded in the image's own raw format, taken from the Guid of its
            // RawFormat.
            var imageFormat = new ImageFormat(binaryImage.RawFormat.Guid);
            byte[] imageBytes;
            using (var memoryStream = new MemoryStream())
            {
                // Encoding happens outside the try block, so an exception from Save reaches the
                // caller; only errors from writing the file are logged and turned into false.
                binaryImage.Save(memoryStream, imageFormat);
                imageBytes = memoryStream.ToArray();
            }

            try
            {
                // WriteAllBytes creates the file, or replaces the whole content of an existing
                // logo file.
                File.WriteAllBytes(filePath, imageBytes);
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while saving report image logo to file " + filePath);
            }

            return false;
        }
    }
}
