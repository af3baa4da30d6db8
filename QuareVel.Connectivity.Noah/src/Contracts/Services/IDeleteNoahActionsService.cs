/*
 * Contract deleting the Noah actions given in a non-null sequence, with no result returned.
 */
using System.Collections.Generic;
using Himsa.Noah.Modules;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IDeleteNoahActionsService
    {
        void Delete([NotNull] IEnumerable<Action> noahActions);
    }
}
