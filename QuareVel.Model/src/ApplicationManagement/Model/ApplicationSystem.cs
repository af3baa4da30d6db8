/*
 * Identifies the system an application belongs to; None, the first member, is the default of an
 * unset value.
 */
namespace QuareVel.ApplicationManagement.Model;

public enum ApplicationSystem
{
	None,
	AccuLink,
	Mira,
	PathTrack,
	PathServiceTool,
	Feeds,
	NoRa,
	AlgoLink,
	QLink,
	AriaAlgoManager,
	AriaTmaManager,
	AriaSiteManager,
	TorneniaAlgoManager,
	TorneniaLateralFlowManager,
	TorneniaTmaManager,
	QAnalytics,
	IPHost,
	MediHost,
	Plus,
	Mk6,
	Path,
	AccuSreenFamily,
	ApplicationOverview
}
