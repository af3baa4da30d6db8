/*
 * A resolver scope that also exposes an identifying Guid and a name.
 */
namespace QuareVel.Infrastructure.IoC.Contracts.Services {
    using System;

    public interface ILifetimeScopeService : ITypeResolverService
    {
        Guid Id { get; }

        string Name { get; }

    }
}
