/*
 * Turns ASAG test information into display texts. A result name comes from converting the ASAG
 * result to a common audiology result, then asking the result-text service resolved at
 * construction under the Prisaria UK tracking-system signature. A detail name is handed to
 * whichever detail-result text provider is registered under the test's own detail type signature.
 * Missing results give an empty string, while a missing detail provider gives null, so callers see
 * two different "nothing" values.
 */
using System;
using System.Globalization;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using IAsagTestInformation = QuareVel.JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.IoC.Contracts.Services;
using static QuareVel.Signatures;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	/// <summary>
	/// Supplies result and detail texts for ASAG test information, rendering common results through
	/// the texts registered for the Prisaria UK tracking system.
	/// </summary>
	internal class S4HAsagTestDetailResultTextProviderService : IProvideTestDetailResultTextService
	{
		private readonly ITypeResolverService _typeResolverService;
		private readonly IConvertAsagTestResultService _asagTestDetailResultConverterService;
		private readonly IProvideAudiologyTestResultTextService _commonTestResultTextService;

		public S4HAsagTestDetailResultTextProviderService(ITypeResolverService typeResolverService, IConvertAsagTestResultService asagTestDetailResultConverterService)
		{
			_typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
			_asagTestDetailResultConverterService = asagTestDetailResultConverterService ?? throw new ArgumentNullException(nameof(asagTestDetailResultConverterService));
			// Resolved once, here, so a result-text service must already be registered under this
			// tracking-system signature when this service is built.
			_commonTestResultTextService = typeResolverService.Resolve<IProvideAudiologyTestResultTextService>(TrackingSystemPrisariaUk);
		}

		public string GetCommonName(ITestInformation testDetailInformation, CultureInfo cultureInfo = null)
		{
			// Other test information types, and ASAG tests whose result has no value, fall through
			// to the empty string.
			if (testDetailInformation is IAsagTestInformation asagTestInformation && asagTestInformation.TestResult.HasValue)
			{
				// The ASAG result is first mapped to a common result so that the shared result
				// texts can be reused.
				var commonTestResult = _asagTestDetailResultConverterService.Convert(asagTestInformation.TestResult.Value);
				return _commonTestResultTextService.Get(commonTestResult, cultureInfo);
			}

			return string.Empty;
		}

		public string GetDetailName(ITestInformation testDetailInformation, CultureInfo cultureInfo = null)
		{
			// Checking IsResolvable first means an unregistered detail signature returns null
			// instead of calling Resolve with it.
			if (!_typeResolverService.IsResolvable<IProvideTestDetailResultTextService>(testDetailInformation.DetailTestTypeSignature))
			{
				return null;
			}

			// The provider is looked up again on every call rather than being cached.
			var detailInformationResultTextProvider = _typeResolverService.Resolve<IProvideTestDetailResultTextService>(testDetailInformation.DetailTestTypeSignature);

			return detailInformationResultTextProvider.GetDetailName(testDetailInformation, cultureInfo);
		}
	}
}
