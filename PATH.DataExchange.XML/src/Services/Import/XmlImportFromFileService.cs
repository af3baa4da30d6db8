/*
 * Reads one XML file into a XiMpLe record and imports its parts in dependency order: sites,
 * location types and facilities, then users, risks, predefined comments, race types, nursery
 * types, contacts and contact types, and last the patients with their tests. The steps for sites
 * and the like, risks, comments, race types, nursery types and contacts yield ID sets. These sets
 * are handed to the patient import as Contains lookups, so patient references can be checked
 * against rows imported just before. A file that cannot be deserialized stops the import with
 * false; failures of single entries are reported by the services themselves and do not change the
 * result.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.DataExchange.XML;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Imports one XiMpLe file: first the tables the patients refer to (sites, facilities and
    /// location types, users, risks, predefined comments, race and nursery types, audiologist and
    /// physician contacts with their contact types), then the patients with their tests.
    /// </summary>
    internal class XmlImportFromFileService : IXmlImportFromFileService
    {
        private readonly ILogger _logger;
        private readonly IXmlImportSitesEtcService _importSitesEtcService;
        private readonly IXmlImportUsersService _importUsersService;
        private readonly IXmlImportRisksService _importRisksService;
        private readonly IXmlImportCommentsService _importCommentsService;
        private readonly IXmlImportRaceTypesService _importRaceTypesService;
        private readonly IXmlImportNurseryTypesService _importNurseryTypesService;
        private readonly IXmlImportAudiologistAndPediatricianContactsService _importContactsService;
        private readonly IXmlImportContactTypesService _importContactTypesService;
        private readonly IXmlImportPatientsService _importPatientsService;

        public XmlImportFromFileService(ILogFactoryService logFactoryService,
            IXmlImportSitesEtcService importSitesEtcService,
            IXmlImportUsersService importUsersService,
            IXmlImportRisksService importRisksService,
            IXmlImportCommentsService importCommentsService,
            IXmlImportRaceTypesService importRaceTypesService,
            IXmlImportNurseryTypesService importNurseryTypesService,
            IXmlImportAudiologistAndPediatricianContactsService importContactsService,
            IXmlImportContactTypesService importContactTypesService,
            IXmlImportPatientsService importPatientsService)
        {
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _importSitesEtcService = importSitesEtcService ?? throw new ArgumentNullException(nameof(importSitesEtcService));
            _importUsersService = importUsersService ?? throw new ArgumentNullException(nameof(importUsersService));
            _importRisksService = importRisksService ?? throw new ArgumentNullException(nameof(importRisksService));
            _importCommentsService = importCommentsService ?? throw new ArgumentNullException(nameof(importCommentsService));
            _importRaceTypesService = importRaceTypesService ?? throw new ArgumentNullException(nameof(importRaceTypesService));
            _importNurseryTypesService = importNurseryTypesService ?? throw new ArgumentNullException(nameof(importNurseryTypesService));
            _importContactsService = importContactsService ?? throw new ArgumentNullException(nameof(importContactsService));
            _importContactTypesService = importContactTypesService ?? throw new ArgumentNullException(nameof(importContactTypesService));
            _importPatientsService = importPatientsService ?? throw new ArgumentNullException(nameof(importPatientsService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Returns false when the file can't be read as a XiMpLe document; entries that can't be
        /// imported are reported as skipped and don't fail the file.
        /// </summary>
        public bool Import(string fileName, XmlConfigurationSetting setting, IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            XiMpLe record;
            try
            {
                // The stream is disposed when the try block ends, before any import service runs.
                using var stream = File.OpenRead(fileName);
                // XmlSerializer reports malformed or mismatching XML as an
                // InvalidOperationException whose inner exception holds the detail. Exceptions
                // from File.OpenRead, such as the one for a missing file, are not caught here and
                // reach the caller.
                record = (XiMpLe)new XmlSerializer(typeof(XiMpLe)).Deserialize(stream);
            }
            catch (InvalidOperationException e)
            {
                _logger.Error(e, $"Could not read XML file '{fileName}'.");
                messagingService.Add(XmlDataExchangeMessageCategory.Error, string.Format(XmlResources.Xml_CouldNotReadFile ?? "{0}", fileName));
                // Two messages are added: first the file name, then the inner exception's message
                // when there is one, since it names the parsing problem.
                messagingService.Add(XmlDataExchangeMessageCategory.Error, e.InnerException?.Message ?? e.Message);
                return false;
            }

            // The sets come back in the order sites, facilities, location types.
            var (siteIds, facilityIds, locationTypeIds) = _importSitesEtcService.Import(record, messagingService);
            // The configuration setting is passed only to the user import, and its result is not
            // used here.
            _importUsersService.Import(record, setting, messagingService);
            // Sections missing from the file may deserialize as null; they are passed on as empty
            // arrays so that no service receives null.
            var riskIds = _importRisksService.Import(record.RiskFactors ?? Array.Empty<RiskFactorType>(), messagingService);
            var predefinedCommentIds = _importCommentsService.Import(record.PredefinedComments ?? Array.Empty<PredefinedCommentType>(), messagingService);
            var raceTypeIds = _importRaceTypesService.Import(record.Races ?? Array.Empty<RaceTypeType>(), messagingService);
            var nurseryTypeIds = _importNurseryTypesService.Import(record.Nurseries ?? Array.Empty<NurseryTypeType>(), messagingService);
            // Contacts come before their contact types, which refer to them.
            var contactIds = _importContactsService.Import(record.Contacts ?? Array.Empty<ContactType>(), messagingService);
            // The returned contact type IDs are not passed on to the patient import.
            _importContactTypesService.Import(record.ContactTypes ?? Array.Empty<ContactTypeTableType>(), messagingService);

            // Each method group turns a set into a lookup delegate over that same set object; the
            // contact ID set is passed for two parameters.
            _importPatientsService.ImportPatientsAndTests(record.Patients ?? Array.Empty<PatientType>(),
                riskIds.Contains, predefinedCommentIds.Contains, raceTypeIds.Contains, nurseryTypeIds.Contains,
                siteIds.Contains, facilityIds.Contains, locationTypeIds.Contains,
                contactIds.Contains, contactIds.Contains, messagingService);
            // True only means the file was read; it says nothing about how many entries were
            // imported or skipped.
            return true;
        }
    }
}
