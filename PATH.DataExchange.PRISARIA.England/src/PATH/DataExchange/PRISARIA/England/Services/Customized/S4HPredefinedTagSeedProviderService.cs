/*
 * Seeds a single predefined tag for errors that occur while sending test results to the S4H
 * server.
 */
using System.Collections.Generic;
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using QuareVel.TagManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	internal class S4HPredefinedTagSeedProviderService : IProvidePredefinedTagSeedsService
	{
		public IEnumerable<PredefinedTag> Get()
		{
			// A new list is built on every call, so callers can't change a shared instance.
			return new List<PredefinedTag>
			{
				new PredefinedTag
				{
					// The id comes from the S4H signatures, so code can refer to this tag by that
					// id.
					Id = Model.S4HSignatures.S4HTagSendTestError,
					Name = "S4H - Send Error",
					Description = "Any issue occurred when sending a test result to the S4H server."
				},
			};
		}
	}
}
