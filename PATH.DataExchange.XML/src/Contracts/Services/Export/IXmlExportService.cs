/*
 * Contract for running an XML export from a configuration setting, reporting through a categorized
 * messaging service and returning a bool success flag.
 */
using System.Threading;
using System.Threading.Tasks;
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Contracts.Services.Export;

public interface IXmlExportService
{
    Task<bool> Export(XmlConfigurationSetting setting, IMessagingService<XmlDataExchangeMessageCategory> messagingService, CancellationToken cancellationToken);
}
