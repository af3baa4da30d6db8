/*
 * Declares a converter that turns one ReflexTestInformation into a sequence of ReflexTest_Type
 * records. Both the argument and the result are annotated as never null.
 */
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Model.Reflex;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml
{
	public interface INoahReflexRecordConverterService
	{
		[return: NotNull]
		IEnumerable<ReflexTest_Type> ConvertTest([NotNull] ReflexTestInformation reflexTestInformation);
	}
}
