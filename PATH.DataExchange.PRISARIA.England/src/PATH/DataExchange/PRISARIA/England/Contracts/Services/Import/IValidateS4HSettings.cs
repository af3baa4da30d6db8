/*
 * Declares validation of one configuration setting, given a messaging service keyed by message
 * category through which findings can be reported.
 */
using QuareVel.DataExchange.PRISARIA.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.Messaging.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;

public interface IValidateS4HSettings
{
	bool ValidateSetting(EspConfigurationSetting s4HDataExchangeSettings, IMessagingService<EspDataExchangeMessageCategory> messagingService);
}
