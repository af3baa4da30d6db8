/*
 * Declares a yes-or-no check of whether a given ITestInformation is an audiogram test. The
 * argument is marked NotNull.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Verification
{
	public interface IVerifyAudiogramTestTypeIsSupportedByNoahService
	{
		bool IsAudiogramTest([NotNull] ITestInformation testInformation);
	}
}
