/*
 * Declares a yes-or-no check of whether a given ITestInformation is an acoustic immittance test.
 * The argument is annotated NotNull.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Verification
{
	public interface IVerifyAccousticImmettanceTestTypeIsSupportedByNoahSerivce
	{
		bool IsAccousticImmittanceTest([NotNull] ITestInformation testeInformation);
	}
}
