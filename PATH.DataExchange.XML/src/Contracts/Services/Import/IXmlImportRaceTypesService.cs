/*
 * Imports race types and returns their ids as a HashSet<Guid>, with messages going to the
 * messaging service.
 */
using System;
using System.Collections.Generic;
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.XML;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Contracts.Services.Import;

internal interface IXmlImportRaceTypesService
{
    HashSet<Guid> Import(RaceTypeType[] importRaceTypes, IMessagingService<XmlDataExchangeMessageCategory> messagingService);
}
