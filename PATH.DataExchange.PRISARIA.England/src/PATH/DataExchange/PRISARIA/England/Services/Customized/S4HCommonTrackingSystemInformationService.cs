/*
 * Reports the tracking system's display name as a fixed string.
 */
using QuareVel.TrackingManagement.Contracts;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	internal class S4HCommonTrackingSystemInformationService : IProvideCommonTrackingSystemInformationService
	{
		public string GetName()
		{
			return "SMaRT4Hearing (S4H)";
		}
	}
}
