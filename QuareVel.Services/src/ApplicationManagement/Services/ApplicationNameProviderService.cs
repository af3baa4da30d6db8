using System;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;

namespace QuareVel.ApplicationManagement.Services
{
    /// <summary>
    ///     The application name provider service.
    /// </summary>
    internal class ApplicationNameProviderService : IProvideApplicationNameService
    {
        /// <summary>
        ///     The application system information service.
        /// </summary>
        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ApplicationNameProviderService" />
        /// </summary>
        /// <param name="applicationSystemInformationService">
        ///     The application system information service.
        /// </param>
        public ApplicationNameProviderService(
            IApplicationSystemInformationService applicationSystemInformationService)
        {
            _applicationSystemInformationService = applicationSystemInformationService ??
                                                   throw new ArgumentNullException(
                                                       nameof(applicationSystemInformationService));
        }

        /// <summary>
        ///     Gets the application name.
        /// </summary>
        /// <returns>
        ///     The <see cref="string" />.
        /// </returns>
        public string GetApplicationName()
        {
            var applicationInformation = _applicationSystemInformationService.Get();
            // The name depends on both system and branding; a Mira install under Jaltatec is named
            // AccuLink.
            switch (applicationInformation.ApplicationSystem)
            {
                case ApplicationSystem.Mira:
                    switch (applicationInformation.ApplicationBranding)
                    {
                        case ApplicationBranding.Jaltatec:
                            return "AccuLink";
                        case ApplicationBranding.Zalrorio:
                            return "Algo";
                        default:
                            return "Mira";
                    }
                case ApplicationSystem.NoRa:
                    switch (applicationInformation.ApplicationBranding)
                    {
                        case ApplicationBranding.Jaltatec:
                            return "Jaltatec Obvazo / Noah Connector";
                        // Every branding except Jaltatec, including ZalrorioMedical, gets the
                        // generic connector name.
                        default:
                            return "Senti + Sentiero Noah Connector";
                    }
            }

            // Systems other than Mira and Nora have no name, so callers get an empty string, never
            // null.
            return string.Empty;
        }
    }
}
