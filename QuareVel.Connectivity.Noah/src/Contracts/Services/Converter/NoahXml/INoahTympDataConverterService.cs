/*
 * Declares a converter that maps one TympTestInformation to exactly one TympanogramTest_Type,
 * unlike the reflex converter, which yields a sequence. Input and result are marked NotNull.
 */
using QuareVel.AudiologyTestManagement.Model.Tymp;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml
{
	public interface INoahTympDataConverterService
	{
		[return: NotNull]
		TympanogramTest_Type ConvertTest([NotNull] TympTestInformation tympTestInformation);
	}
}
