/*
 * Imports risk factors and returns their ids as a HashSet<Guid>, with messages going to the
 * messaging service.
 */
using System;
using System.Collections.Generic;
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.XML;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Contracts.Services.Import;

internal interface IXmlImportRisksService
{
    HashSet<Guid> Import(RiskFactorType[] importRisks, IMessagingService<XmlDataExchangeMessageCategory> messagingService);
}
