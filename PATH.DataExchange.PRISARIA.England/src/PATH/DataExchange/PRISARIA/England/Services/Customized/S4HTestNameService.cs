/*
 * Produces test names by combining an explicit test name with the S4H test-type name service.
 */
using System;
using System.Globalization;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	internal class S4HTestNameService : IProvideAudiologyTestNameService
	{
		private readonly S4HTestTypeNameService _s4HTestTypeNameProviderService;

		public S4HTestNameService(S4HTestTypeNameService s4HTestTypeNameProviderService)
		{
			_s4HTestTypeNameProviderService = s4HTestTypeNameProviderService ?? throw new ArgumentNullException(nameof(s4HTestTypeNameProviderService));
		}

		public string Get(AudiologyTestInformation audiologyTestInformation, CultureInfo cultureInfo)
		{
			// A null, empty or whitespace-only name counts as missing, so the localized name for
			// the test type in the given culture is used instead.
			if (!String.IsNullOrWhiteSpace(audiologyTestInformation.TestName))
			{
				return audiologyTestInformation.TestName;
			}

			// The enum is cast to int and goes through the service's int overload, which casts it
			// back to TestType.
			var testTypeName = _s4HTestTypeNameProviderService.Get((int)audiologyTestInformation.TestType, cultureInfo);

			return testTypeName;
		}

		public string GetTestName(int? audiologyTestType, Guid? audiologyTestTypeSignature, string testName)
		{
			// Unlike Get, the type number wins over the passed name here. The name is looked up
			// without a culture, so the resource manager's current UI culture applies.
			if (audiologyTestType.HasValue)
			{
				return _s4HTestTypeNameProviderService.Get(audiologyTestType.Value);
			}
			
			return testName;
		}
	}
}
