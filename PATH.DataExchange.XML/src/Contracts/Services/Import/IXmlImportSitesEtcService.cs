/*
 * Imports from the XiMpLe record and returns three id sets as an unnamed tuple. Callers tell the
 * three sets apart only by their position.
 */
using System;
using System.Collections.Generic;
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.XML;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Contracts.Services.Import;

internal interface IXmlImportSitesEtcService
{
    (HashSet<Guid>, HashSet<Guid>, HashSet<Guid>) Import(XiMpLe record, IMessagingService<XmlDataExchangeMessageCategory> messagingService);
}
