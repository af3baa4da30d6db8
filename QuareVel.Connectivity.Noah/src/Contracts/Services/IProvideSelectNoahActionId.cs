/*
 * Contract returning the selected Noah action id as a nullable int.
 */
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IProvideSelectNoahActionId
    {
        [CanBeNull]
        int? Get();
    }
}
