/*
 * Contract returning the current Noah session, which callers must check for null.
 */
using Himsa.Noah.Modules;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IProvideCurrentNoahSession
    {
        [CanBeNull]
        Session Get();
    }
}
