/*
 * Location type names whose text matches the FacilityLocationType XML values, including the spaced
 * "Home Visit".
 */
namespace PATH.DataExchange.PRISARIA.England.Model;

internal static class EspConstants
{
	public const string LocationTypeInpatient = "Inpatient";
	public const string LocationTypeOutpatient = "Outpatient";
	public const string LocationTypeHomeVisit = "Home Visit";
}
