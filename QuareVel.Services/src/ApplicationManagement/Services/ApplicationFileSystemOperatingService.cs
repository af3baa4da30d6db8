namespace QuareVel.ApplicationManagement.Services;

using System;
using System.IO;
using Contracts.Services;
using FileSystem.Contracts.Services;

/// <summary>
///     The application file system operating service.
/// </summary>
internal class ApplicationFileSystemOperatingService : IProvideApplicationFileSystemOperatingService
{
    /// <summary>
    ///     The application environment information service.
    /// </summary>
    private readonly IApplicationEnvironmentInformationService _applicationEnvironmentInformationService;

    /// <summary>
    ///     The file system service.
    /// </summary>
    private readonly IProvideFileSystemOperationsService _fileSystemService;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ApplicationFileSystemOperatingService" />
    ///     class.
    /// </summary>
    /// <param name="applicationEnvironmentInformationService">
    ///     The application environment information service.
    /// </param>
    /// <param name="fileSystemService">
    ///     The file system service.
    /// </param>
    public ApplicationFileSystemOperatingService(
        IApplicationEnvironmentInformationService applicationEnvironmentInformationService,
        IProvideFileSystemOperationsService fileSystemService)
    {
        _applicationEnvironmentInformationService = applicationEnvironmentInformationService ??
                                                    throw new ArgumentNullException(
                                                        nameof(applicationEnvironmentInformationService));
        _fileSystemService = fileSystemService ?? throw new ArgumentNullException(nameof(fileSystemService));
    }

    /// <summary>
    ///     Creates the full application data file name.
    /// </summary>
    /// <param name="subFolder">
    /// The sub folder.
    /// </param>
    /// <param name="dateTime">
    /// The date Time.
    /// </param>
    /// <param name="fileSuffix">
    /// The file Suffix.
    /// </param>
    /// <returns>
    /// The <see cref="string"/>.
    /// </returns>
    public string CreateFullApplicationDataFileName(string subFolder, DateTime dateTime,
        string fileSuffix)
    {
        var programDataFolder = _applicationEnvironmentInformationService.Get().ProgramDataFolder;
        // A missing folder is reported here instead of letting Path.Combine build a relative file
        // name.
        if (string.IsNullOrWhiteSpace(programDataFolder))
        {
            throw new InvalidOperationException(Resources.StringResources.ProgramDataFolderUndefined);
        }

        // The root data folder must already exist; only the subfolder is created on demand.
        if (!_fileSystemService.DoesFolderExist(programDataFolder))
        {
            throw new InvalidOperationException(
                string.Format(Resources.StringResources.ProgramDataFolderNotExist, programDataFolder));
        }

        if (!string.IsNullOrWhiteSpace(subFolder))
        {
            programDataFolder = Path.Combine(programDataFolder, subFolder);
            // The subfolder is created before the file name is built, so callers can write
            // straight to the result.
            _fileSystemService.CheckAndCreateFolder(programDataFolder);
        }

        var baseFileName = _fileSystemService.BuildFileName(dateTime);

        // The name is the date-based base and the suffix joined by an underscore; an empty suffix
        // still leaves a trailing underscore.
        var fullFileName = Path.Combine(programDataFolder, baseFileName + "_" + fileSuffix);

        return fullFileName;
    }
}
