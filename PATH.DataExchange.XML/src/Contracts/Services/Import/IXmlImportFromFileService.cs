/*
 * Imports from the named file under a configuration setting, reporting through the messaging
 * service and returning success.
 */
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Contracts.Services.Import;

internal interface IXmlImportFromFileService
{
    bool Import(string fileName, XmlConfigurationSetting setting, IMessagingService<XmlDataExchangeMessageCategory> messagingService);
}
