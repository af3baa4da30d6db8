/*
 * Contract converting a non-null list of external test information into a non-null sequence of
 * Noah actions, given a reference-type argument T.
 */
using System.Collections.Generic;
using Himsa.Noah.Modules;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter
{
    public interface IExternalTestToNoahActionConverterService
    {
        [NotNull]
        IEnumerable<Action> ConvertToNoah<T>([NotNull] IEnumerable<ITestInformation> testDetailInformationList) where T : class;
    }
}
