/*
 * Registers the XML data exchange services with the given type registration service, binding each
 * contract interface to its implementation under lifetime-scope registration. The configuration
 * service, the import services and the two export services are registered without a key. The
 * executor is registered under a key, so it is resolved as one keyed implementation of
 * IExecuteDataExchangePresetService. Register needs a non-null registration service and registers
 * nothing otherwise.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using PATH.DataExchange.XML.Contracts.Services;
using PATH.DataExchange.XML.Contracts.Services.Export;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.Services;
using PATH.DataExchange.XML.Services.Export;
using PATH.DataExchange.XML.Services.Import;
using QuareVel.DataExchangeManagement.Services;

namespace PATH.DataExchange.XML
{
    /// <summary>
    /// A class to register the dependencies of this assembly.
    /// </summary>
    public class DependencyRegistrationDataExchangeXmlServices
    {
        /// <summary>
        /// To register the dependencies of this assembly.
        /// </summary>
        /// <param name="typeRegistrationService">The instance of the <see cref="ITypeRegistrationService"/> to use.</param>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service throws ArgumentNullException before any type is
            // registered.
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlConfigurationService, XmlConfigurationService>();

            // The import services are registered as one group, and each contract maps to the
            // implementation with the same name without the leading I.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportSitesEtcService, XmlImportSitesEtcService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportUsersService, XmlImportUsersService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportRisksService, XmlImportRisksService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportCommentsService, XmlImportCommentsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportRaceTypesService, XmlImportRaceTypesService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportNurseryTypesService, XmlImportNurseryTypesService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportAudiologistAndPediatricianContactsService, XmlImportAudiologistAndPediatricianContactsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportContactTypesService, XmlImportContactTypesService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportPatientsService, XmlImportPatientsService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportFromFileService, XmlImportFromFileService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlSanitizeService, XmlSanitizeService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlImportService, XmlImportService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlExportService, XmlExportService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IXmlExportToFileService, XmlExportToFileService>();

            // This registration is keyed with Constants.DataExchangeAnnaXimple. Resolving
            // IExecuteDataExchangePresetService by that key yields XmlExecuteDataExchangeService,
            // which uses the configuration, export and import services registered above.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExecuteDataExchangePresetService, XmlExecuteDataExchangeService>(Constants.DataExchangeAnnaXimple);
        }
    }
}
