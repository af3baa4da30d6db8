/*
 * Contract adding a non-null sequence of Noah actions to the current Noah session.
 */
using System.Collections.Generic;
using Himsa.Noah.Modules;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IAddActionsToCurrentNoahSessionService
    {
        void AddRange([NotNull] IEnumerable<Action> noahActions);
    }
}
