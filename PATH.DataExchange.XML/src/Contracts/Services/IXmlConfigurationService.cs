/*
 * Looks up an XmlConfigurationSetting by its Guid id.
 */
using System;
using QuareVel.DataExchange.XML.Contracts.Model;

namespace PATH.DataExchange.XML.Contracts.Services;

internal interface IXmlConfigurationService
{
    XmlConfigurationSetting GetSetting(Guid settingId);
}
