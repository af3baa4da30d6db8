/*
 * Contract returning the current patient's Noah sessions; the sequence itself may be null.
 */
using System.Collections.Generic;
using Himsa.Noah.Modules;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IProvideCurrentPatientSessionsService
    {
        [CanBeNull]
        IEnumerable<Session> Get();
    }
}
