/*
 * Contract for exporting to a file from a setting, a start time and a base language. It returns a
 * success flag together with a filename, and reports through the messaging service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.XML.Contracts.Services.Export;

internal interface IXmlExportToFileService
{
    Task<(bool success, string filename)> ExportToFile(XmlConfigurationSetting setting, DateTime startTime, string baseLanguage,
                                                        IMessagingService<XmlDataExchangeMessageCategory> messagingService, CancellationToken cancellationToken);
}
