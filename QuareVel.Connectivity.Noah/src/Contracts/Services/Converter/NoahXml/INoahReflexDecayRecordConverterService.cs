/*
 * Contract converting one reflex test information object into a non-null sequence of
 * ReflexTest_Type records, so one input may yield several.
 */
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Model.Reflex;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml
{
    public interface INoahReflexDecayRecordConverterService
    {
        [NotNull]
        IEnumerable<ReflexTest_Type> ConvertTest([NotNull] ReflexTestInformation reflexDecayTestInformation);
    }
}
