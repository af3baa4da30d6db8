/*
 * Contract storing external tests to Noah, returning an int and handing back Noah messages through
 * an out sequence.
 */
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IStoreExternalTestsToNoahService
    {
        int Store([NotNull] IEnumerable<ITestInformation> externalTests, out IEnumerable<string> noahMessages);
    }
}
