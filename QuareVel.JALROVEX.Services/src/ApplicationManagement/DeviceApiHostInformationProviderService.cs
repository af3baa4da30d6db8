/*
 * Builds an ApplicationHostInformation snapshot for the device API host from the local application
 * information, the device API SDK version, and the current machine and OS user. Any failure while
 * gathering these values is logged and reported as a null result instead of a partially filled
 * object.
 */
namespace QuareVel.JALROVEX.Services.ApplicationManagement;

using System;
using QuareVel.JALROVEX.Model.SoftwareInformation;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ApplicationManagement.Contracts.Services;
using Services.Model;

class DeviceApiHostInformationProviderService : IProvideApplicationHostInformationService
{
    private readonly ILogger _logger;
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;
    private readonly IProvideDeviceApiSdkVersionService _deviceApiSdkVersionProviderService;

    /// <summary>
    /// Creates a new instance of the <see cref="DeviceApiHostInformationProviderService"/> class.
    /// </summary>
    public DeviceApiHostInformationProviderService(ILogFactoryService logFactoryService,
                                            IApplicationSystemInformationService applicationSystemInformationService,
                                            IProvideDeviceApiSdkVersionService deviceApiSdkVersionProviderService)
    {
        // The log factory is needed only to create the logger, so it is checked but not stored.
        if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

        _applicationSystemInformationService = applicationSystemInformationService ??
                                               throw new ArgumentNullException(
                                                   nameof(applicationSystemInformationService));
        _deviceApiSdkVersionProviderService = deviceApiSdkVersionProviderService ??
                                              throw new ArgumentNullException(
                                                  nameof(deviceApiSdkVersionProviderService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Gets the current <see cref="ApplicationHostInformation"/>.
    /// </summary>
    public ApplicationHostInformation? Get()
    {
        // Created before the try block, but returned only when every field was filled without an
        // exception.
        var applicationHostInformation = new ApplicationHostInformation();

        try
        {
            var applicationInformation = _applicationSystemInformationService.Get();

            applicationHostInformation.ApplicationSystem = applicationInformation.ApplicationSystem;
            applicationHostInformation.ApplicationSha = applicationInformation.ApplicationSha;
            applicationHostInformation.DeviceApiSdkVersionNumber = _deviceApiSdkVersionProviderService.GetSdkVersion();
            applicationHostInformation.MachineName = System.Environment.MachineName ?? "";
            applicationHostInformation.OsUserName = $"{System.Environment.UserDomainName}\\{System.Environment.UserName}";
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while loading application host information.");
            // Callers must handle null, which signals that host information could not be
            // collected.
            return null;
        }

        return applicationHostInformation;
    }
}
