/*
 * Contract for resolving registered services by generic type, by Type, or by registered name with
 * arguments, optionally under a key. It can also check resolvability beforehand. It creates nested
 * scopes and must be disposed.
 */
namespace QuareVel.Infrastructure.IoC.Contracts.Services {
    using System;

    public interface ITypeResolverService : ICreateLifetimeScopeService, IDisposable
    {
        T Resolve<T>(object key = null);

        object Resolve(Type type, object key = null);

        object Resolve(string registeredTypeName, object[] args);

        bool IsResolvable<T>(object key = null);

        bool IsResolvable(Type type, object key = null);
    }
}
