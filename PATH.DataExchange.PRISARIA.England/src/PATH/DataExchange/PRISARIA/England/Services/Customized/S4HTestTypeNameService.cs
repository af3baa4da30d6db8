/*
 * Gives localized test-type names. ABR and OAE screening types use S4H-specific resource keys, and
 * every other case falls back to the provider resolved under the factory-default settings
 * signature. The resource manager, the key map and the fallback provider are all lazy, so
 * application branding is first read, and the fallback first resolved, on the first Get rather
 * than at construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using QuareVel;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.IoC.Contracts.Services;
using static QuareVel.Signatures;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	internal class S4HTestTypeNameService : IProvideTestTypeName
	{
		private readonly IApplicationSystemInformationService _applicationSystemInformationService;

		private readonly Lazy<ResourceManager> _lazyResourceManager;
		private readonly Lazy<Dictionary<TestType, string>> _lazyTestTypeNameDictionary;
		private readonly Lazy<IProvideTestTypeName> _lazyFallBackTestTypeNameProviderService;

		public S4HTestTypeNameService(ITypeResolverService typeResolverService, IApplicationSystemInformationService applicationSystemInformationService)
		{
			_applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));

			// Lazy uses its default thread-safe mode, so concurrent first calls build each value
			// only once.
			_lazyResourceManager = new Lazy<ResourceManager>(() => ModelResources.ResourceManager);
			_lazyTestTypeNameDictionary = new Lazy<Dictionary<TestType, string>>(InitializeTestTypeNameDictionary);
			_lazyFallBackTestTypeNameProviderService = new Lazy<IProvideTestTypeName>(() => typeResolverService.Resolve<IProvideTestTypeName>(FactoryDefaultSettings));
		}

		public string Get(TestType audiologyTestType, CultureInfo cultureInfo = null)
		{
			// Get the name using resource
			var testTypeName = default(string);
			if (_lazyTestTypeNameDictionary.Value.TryGetValue(audiologyTestType, out var testTypeResourceName) && !String.IsNullOrWhiteSpace(testTypeResourceName))
			{
				testTypeName = _lazyResourceManager.Value.GetString(testTypeResourceName, cultureInfo);
			}

			// Default to original
			if (String.IsNullOrWhiteSpace(testTypeName))
			{
				testTypeName = _lazyFallBackTestTypeNameProviderService.Value.Get(audiologyTestType, cultureInfo);
			}
			
			return testTypeName;
		}

		public string Get(int audiologyTestType, CultureInfo cultureInfo = null)
		{
			// The int is truncated to short before becoming TestType. Outside the short range it
			// wraps, so 65537 becomes 1.
			return Get((TestType)(short)audiologyTestType, cultureInfo);
		}

		private Dictionary<TestType, string> InitializeTestTypeNameDictionary()
		{
			// Branding is read only once, when the map is first built, so a later change in
			// branding doesn't change the ABR name. Echo branding uses the AbrScreening key, and
			// any other branding uses the AutoABR key.
			var abrResourceName = _applicationSystemInformationService.Get().ApplicationBranding == ApplicationBranding.Echo
				? "QuareVel__AudiologyTestManagement__Model__AudiologyTest__AbrScreening"
				: "QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__AutoABR";

			// Quick and screening ABR share the ABR name, and DPOAE screening shares the AOAE name.
			var testTypeNameDictionary = new Dictionary<TestType, string>
			{
				{ TestType.AbrQuick, abrResourceName },
				{ TestType.AbrScreening, abrResourceName },
				{ TestType.TeoaeScreening, "QuareVel__AudiologyTestManagement__Model__AudiologyTest__AOAE" },
				{ TestType.DpoaeScreening, "QuareVel__AudiologyTestManagement__Model__AudiologyTest__AOAE" }
			};

			return testTypeNameDictionary;
		}
	}
}
