/*
 * Looks up localized texts for audiology test results by mapping each result to a model resource
 * key. Pass, Refer and NotTested reuse the CR, NCR and Incomplete keys, and ScreenWarning also
 * shows as Incomplete.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using QuareVel;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	internal class S4HAudiologyTestResultTextService : IProvideAudiologyTestResultTextService
	{
		private readonly ResourceManager _s4HAudiologyTestNameResourceManager;
		/// <summary>
		/// A result missing from this map makes Get return null. Each key may appear only once,
		/// because a repeated key in the initializer makes Dictionary throw when the service is
		/// constructed.
		/// </summary>
		private readonly Dictionary<AudiologyTestResult, string> _commonTestResultNames = new Dictionary<AudiologyTestResult, string>
		{
			{ AudiologyTestResult.Cr, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__CR" },
			{ AudiologyTestResult.Ncr, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__NCR" },
			{ AudiologyTestResult.Incomplete, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete" },
			
			{ AudiologyTestResult.Pass, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__CR" },
			{ AudiologyTestResult.Refer, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__NCR" },
			{ AudiologyTestResult.NotTested, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete" },
			
			{ AudiologyTestResult.ScreenWarning, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete" }
		};

		public S4HAudiologyTestResultTextService()
		{
			// The resource manager is captured at construction, and a null manager throws
			// InvalidOperationException here.
			_s4HAudiologyTestNameResourceManager = ModelResources.ResourceManager ?? throw new InvalidOperationException();
		}

		public string Get(AudiologyTestResult audiologyTestResult, CultureInfo cultureInfo = null)
		{
			if (_commonTestResultNames.TryGetValue(audiologyTestResult, out var resourceName) && !String.IsNullOrEmpty(resourceName))
			{
				// A null culture makes ResourceManager use the current UI culture. GetString
				// returns null when the key has no entry.
				return _s4HAudiologyTestNameResourceManager.GetString(resourceName, cultureInfo);
			}

			return null;
		}
	}
}
