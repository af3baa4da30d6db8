/*
 * Bit flags that select the tracking outputs. They combine bitwise, so for example AuditTrail |
 * Report is 1 + 8 = 9.
 */
namespace PATH.DataExchange.PRISARIA.England.Model.Configuration;

[Flags]
public enum S4HDataTrackingOptions
{
	None = 0,
	AuditTrail = 1,
	TestTags = 2,
	MessageHub = 4,
	Report = 8
}
