/*
 * A resolver that is also a scope, identified by a Guid and a name.
 */
using System;

namespace QuareVel.IoC.Contracts.Services
{
    public interface ILifetimeScopeService : ITypeResolverService
    {
        Guid Id { get; }
        string Name { get; }
    }
}
