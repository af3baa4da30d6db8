/*
 * Supplies the report list shown in the menu. The report configuration is loaded, every registered
 * IProvideReportService is resolved from the container, their report informations are flattened
 * into one list, and only entries whose paper format equals the configured one are kept. If no
 * provider is resolvable, an empty array is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;

namespace QuareVel.Reports.Services
{
    /// <summary>
    ///     CP(2202242205) Service to provide report definitions for the menu
    /// </summary>
    internal class AvailableReportInformationProviderService : IProvideAvailableApplicationReportsService
    {
        private readonly ILoadConfigurationService<ReportConfiguration> _reportConfigurationProviderService;
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        ///     CP(2202242150) Initializes a new instance of the <see cref="AvailableReportInformationProviderService" /> class.
        /// </summary>
        /// <param name="reportConfigurationProviderService">The report configuration provider service.</param>
        /// <param name="typeResolverService">The type resolver service.</param>
        public AvailableReportInformationProviderService(ILoadConfigurationService<ReportConfiguration> reportConfigurationProviderService, ITypeResolverService typeResolverService)
        {
            _reportConfigurationProviderService = reportConfigurationProviderService;
            _typeResolverService = typeResolverService;
        }

        /// <summary>
        ///     CP(2202242205) Gets the report informations.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ReportInformation> Get()
        {
            // The configuration is loaded before the provider check, so it is read even when the
            // method ends up returning an empty array.
            var reportConfiguration = _reportConfigurationProviderService.Load();
            // Resolving the provider array is attempted only when at least one provider type is
            // registered.
            if(!_typeResolverService.IsResolvable<IProvideReportService>())
            {
                return Array.Empty<ReportInformation>();
            }

            var availableReportInformationProviderServices = _typeResolverService.Resolve<IProvideReportService[]>();
            // Null report informations are dropped. The enum is cast to int because the configured
            // format is compared as an int; with a configured value of 0, only reports whose
            // PaperFormat enum value is 0 are kept.
            var ret = availableReportInformationProviderServices
                .SelectMany(r => r?.Get())
                .Where(r => r != null && (int)r.PaperFormat == reportConfiguration.PaperFormat)
                .ToList();

            // The result is a materialized list, so enumerating it again does not query the
            // providers again.
            return ret;
        }
    }
}
