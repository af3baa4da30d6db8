/*
 * Contract returning information on the current Noah patient's actions as a non-null, possibly
 * empty sequence.
 */
using System.Collections.Generic;
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IProvideCurrentNoahPatientTestsService
    {
        [NotNull]
        IEnumerable<NoahActionInformation> Get();
    }
}
