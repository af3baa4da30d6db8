/*
 * Imports from the XiMpLe record under a configuration setting. It returns nothing, so results
 * surface only through the messaging service.
 */
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.XML;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Contracts.Services.Import;

internal interface IXmlImportUsersService
{
    void Import(XiMpLe record, XmlConfigurationSetting setting, IMessagingService<XmlDataExchangeMessageCategory> messagingService);
}
