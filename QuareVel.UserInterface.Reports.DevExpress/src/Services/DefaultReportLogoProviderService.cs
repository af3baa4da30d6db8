using System;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.UserInterface.Gui.Extensions;

namespace QuareVel.UserInterface.Reports.DevExpress.Services
{
    /// <summary>
    /// In this service, the default report logo is determined.
    /// This depends on the application branding.
    /// If the configured report logo is available this service is no longer used.
    /// </summary>
    internal class DefaultReportLogoProviderService : IProvideDefaultReportLogoService
    {
        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultReportLogoProviderService"/> class.
        /// </summary>
        /// <param name="applicationSystemInformationService">The application system information service.</param>
        public DefaultReportLogoProviderService(IApplicationSystemInformationService applicationSystemInformationService)
        {
            _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
        }

        /// <summary>
        /// Gets the current default report logo.
        /// </summary>
        /// <returns>The image of the current default report logo.</returns>
        public byte[] Get()
        {
            var devicePairingType = _applicationSystemInformationService.Get().ApplicationBranding;

            switch (devicePairingType)
            {
                // All four Zalrorio brandings share one logo. Every other branding value, including
                // values added later, gets the QuareVel logo.
                case ApplicationBranding.Zalrorio1:
                case ApplicationBranding.Zalrorio2:
                case ApplicationBranding.Zalrorio3:
                case ApplicationBranding.Zalrorio4:
                    {
                        // The logo is converted to a new PNG byte array on every call.
                        return Images.ZalrorioReportLogo.ConvertToPngByteArray();
                    }

                default:
                    {
                        return Images.QuareVelReportLogo.ConvertToPngByteArray();
                    }
            }
        }
    }
}
