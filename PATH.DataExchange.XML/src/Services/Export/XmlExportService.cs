/*
 * Runs one XML export and reports its outcome both to the logger and to the caller's messaging
 * service. It loads the common system configuration, then passes the export setting, the current
 * time and the configured system language to the file export service. It returns true only when
 * that service reports success and gives a non-empty file path. Any exception, including
 * cancellation through the token, is caught, logged and turned into two error messages, and the
 * method returns false.
 */
using PATH.DataExchange.XML.Contracts.Services.Export;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using System.Diagnostics;

namespace PATH.DataExchange.XML.Services.Export;


internal class XmlExportService : IXmlExportService
{
    private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;


    private readonly IXmlExportToFileService _xmlExportToFileService;


    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadConfigurationService;


    private readonly IProvideDateTimeInformation _provideDateTimeInformation;

    public XmlExportService(ILogFactoryService logFactoryService, IXmlExportToFileService xmlExportToFileService, ILoadConfigurationService<CommonSystemConfiguration> loadConfigurationService, IProvideDateTimeInformation provideDateTimeInformation)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _xmlExportToFileService =
            xmlExportToFileService ?? throw new ArgumentNullException(nameof(xmlExportToFileService));
        _loadConfigurationService = loadConfigurationService ?? throw new ArgumentNullException(nameof(loadConfigurationService));
        _provideDateTimeInformation = provideDateTimeInformation ??
                                      throw new ArgumentNullException(nameof(provideDateTimeInformation));

        // Only the logger built here is kept; the factory itself is not stored, so it is checked
        // for null by hand instead of with the ?? pattern used for the other services.
        _logger = logFactoryService.Create(Model.Constants.LoggerName);
    }


    public async Task<bool> Export(XmlConfigurationSetting setting, IMessagingService<Model.XmlDataExchangeMessageCategory> messagingService, CancellationToken cancellationToken)
    {
        _logger.Info("Starting XML export ...");
        messagingService.Add(Model.XmlDataExchangeMessageCategory.Information, XmlResources.Xml_StartingExport);

        // The elapsed time logged below covers both loading the configuration and writing the
        // file.
        var sw = Stopwatch.StartNew();

        try
        {
            var commonSystemConfiguration = _loadConfigurationService.Load();

            var (exportSuccessfully, xmlFile) = await _xmlExportToFileService.ExportToFile(setting, _provideDateTimeInformation.Now, commonSystemConfiguration.SystemLanguage, messagingService, cancellationToken);

            _logger.Info("Export to XML file '{0}', duration: {1}", xmlFile, sw.Elapsed);

            // Both conditions must hold, so a reported success with a null or empty path still
            // produces the error message and returns false.
            if (exportSuccessfully && !string.IsNullOrEmpty(xmlFile))
            {
                // If the resource string is null, the format "{0}" makes the message just the file
                // path.
                messagingService.Add(Model.XmlDataExchangeMessageCategory.Information, string.Format(XmlResources.Xml_ExportSuccess ?? "{0}", xmlFile));

                return true;
            }
            else
            {
                messagingService.Add(Model.XmlDataExchangeMessageCategory.Error, XmlResources.Xml_CouldNotExport);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Export terminated");
            messagingService.Add(Model.XmlDataExchangeMessageCategory.Error, XmlResources.Xml_CouldNotExport);
            // The exception text is added after the generic error, so the user also sees the
            // cause.
            messagingService.Add(Model.XmlDataExchangeMessageCategory.Error, ex.Message);
        }

        return false;
    }
}
