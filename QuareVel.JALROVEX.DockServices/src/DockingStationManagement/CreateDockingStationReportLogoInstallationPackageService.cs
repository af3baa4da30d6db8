/*
 * Builds a password-protected zip package that installs a report logo on the docking station.
 * CreateAsync adds a generated shell install script and the logo image to the injected zip
 * service, sets the password and returns the archive bytes. If the archive comes back null, it
 * returns an empty array instead. The script replaces a fixed configuration directory with one
 * holding the logo, then starts the bridge software in the background. Errors are logged and
 * rethrown to the caller.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
using QuareVel.JALROVEX.DockServices.Model;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DockServices.DockingStationManagement;

internal class CreateDockingStationReportLogoInstallationPackageService : ICreateDockingStationReportLogoInstallationPackageService
{
    #region Components
    private readonly ILogger _logger;
    private readonly ICreateEnhancedZipArchiveService _enhancedZipFileCreationService;
    #endregion

    #region Construction
    public CreateDockingStationReportLogoInstallationPackageService(ILogFactoryService logFactoryService,
        ICreateEnhancedZipArchiveService enhancedZipFileCreationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _enhancedZipFileCreationService = enhancedZipFileCreationService ?? throw new ArgumentNullException(nameof(enhancedZipFileCreationService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion
    #region Implementation of ICreateDockingStationReportLogoInstallationPackageService

    [ItemCanBeNull]
    public async Task<byte[]> CreateAsync(string reportLogoFileName, byte[] reportLogoImage, CancellationToken cancellationToken)
    {
        try
        {

            var installScript = CreateInstallScript(reportLogoFileName);
            // The script is stored under the fixed name install.sh. The logo is stored under its
            // own file name, which the script's cp command refers to, so both places must use the
            // same name.
            _enhancedZipFileCreationService.AddFile("install.sh", installScript);

            _enhancedZipFileCreationService.AddFile(reportLogoFileName, reportLogoImage);

            // add the password for the download package as fix and hardcoded.
            _enhancedZipFileCreationService.SetPassword("<zip-package-password>");
            var package = await _enhancedZipFileCreationService.GetArchiveAsync(cancellationToken);
            return package ?? Array.Empty<byte>();
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Faliure while creating report logo package for docking station.");
            throw;
        }
       
    }

    [Localizable(false)]
    private byte[] CreateInstallScript(string reportLogoFileName)
    {
        // A blank name throws here, inside CreateAsync's try block, so the exception is logged and
        // rethrown to the caller.
        if (string.IsNullOrWhiteSpace(reportLogoFileName))
        {
            throw new ArgumentNullException(nameof(reportLogoFileName));
        }

        var lineEnding = "\n";
        var fullDirectoryPath = "/home/pi/DirectPrintConfig";
        
        var installScript = new StringBuilder();
        installScript.Append($"#!/bin/sh{lineEnding}");
        
        // remove old folder
        installScript.Append($"rm -rf {fullDirectoryPath}{lineEnding}");
        
        // create folders
        installScript.Append($"mkdir {fullDirectoryPath}{lineEnding}");

        // copy new report logo
        installScript.Append($"cp /home/pi/QDockBridge/unpacked_update/{QuoteForShell(reportLogoFileName)} {fullDirectoryPath}/{lineEnding}");

        // restart bridge software
        installScript.Append($"/home/pi/QDockBridge/start_bridge &{lineEnding}"); // note: no sync!

        return Encoding.UTF8.GetBytes(installScript.ToString());
    }

    [Localizable(false)]
    private static string QuoteForShell(string value)
    {
        // Wraps the value in single quotes and replaces each embedded quote with '\'' (close
        // quote, escaped quote, reopen quote). A name like o'logo.png therefore reaches cp as one
        // literal argument.
        return "'" + value.Replace("'", "'\\''") + "'";
    }
    #endregion
}
