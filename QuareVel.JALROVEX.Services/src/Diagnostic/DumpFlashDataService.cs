/*
 * Writes a byte array to a .bin file in a DeviceData subfolder of the configured program data
 * folder. Dump looks up the folder from the environment information on each call and creates the
 * subfolder if it is absent. The file name is built from a timestamp of the current time followed
 * by the caller's description. Empty data ends the call without writing, and so does a blank
 * program data folder, which is also logged as an error.
 */
namespace QuareVel.JALROVEX.Services.Diagnostic;

using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.Diagnostic;
using Calendar.Contracts.Services;
using FileSystem.Contracts.Services;
using Logger.Contracts.Services;
using System;
using System.IO;

internal class DumpFlashDataService
    : IDumpFlashDataService
{
    private readonly ILogger _logger;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly IApplicationEnvironmentInformationService _applicationEnvironmentInformationService;
    private readonly IProvideFileSystemOperationsService _fileSystemOperationService;

    private readonly string _flashDumpFileSuffix = ".bin";
    private readonly string _flashDumpSubFolder = "DeviceData";

    public DumpFlashDataService(ILogFactoryService logFactoryService, IProvideDateTimeInformation dateTimeInformationService,
        IApplicationEnvironmentInformationService applicationEnvironmentInformationService, IProvideFileSystemOperationsService fileSystemOperationService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _applicationEnvironmentInformationService = applicationEnvironmentInformationService ?? throw new ArgumentNullException(nameof(applicationEnvironmentInformationService));
        _fileSystemOperationService = fileSystemOperationService ?? throw new ArgumentNullException(nameof(fileSystemOperationService));
        _logger = logFactoryService.Create(QuareVel.JALROVEX.Services.Model.Constants.LoggerName);
    }

    public void Dump(byte[] rawData, string contentDescription)
    {
        // An empty array produces nothing at all, not even the folder.
        if (rawData.Length == 0)
        {
            return;
        }

        var applicationEnvironmentInformation = _applicationEnvironmentInformationService.Get();
        var programDataFolder = applicationEnvironmentInformation.ProgramDataFolder;
        if (string.IsNullOrWhiteSpace(programDataFolder))
        {
            _logger.Error("Skipped raw data dump due to unconfigured program data folder.");
            return;
        }

        // Folder lookup and creation run outside the try block below, so their exceptions reach
        // the caller.
        programDataFolder = Path.Combine(programDataFolder, _flashDumpSubFolder);
        if (!_fileSystemOperationService.DoesFolderExist(programDataFolder))
        {
            _fileSystemOperationService.CreateFolder(programDataFolder);
        }

        // The name is the formatted current time, then the description, then the suffix. For the
        // description "Settings", the file name ends in "Settings.bin". The description is
        // appended as given.
        var targetFileName = _fileSystemOperationService.BuildFileName(_dateTimeInformationService.Now)
            + contentDescription
            + _flashDumpFileSuffix;
        targetFileName = Path.Combine(programDataFolder, targetFileName);
        try
        {
            // WriteAllBytes overwrites any existing file with the same name.
            File.WriteAllBytes(targetFileName, rawData);
        }
        catch (Exception ex)
        {
            // A failed write is logged and not rethrown.
            _logger.Error(ex, "Failure while dumping raw data");
        }
    }
}
