/*
 * Resolves registered types by generic argument, Type or registered name, optionally under a key,
 * and checks whether a type is resolvable. It also opens child scopes and is disposable.
 */
using System;

namespace QuareVel.IoC.Contracts.Services
{
    public interface ITypeResolverService : ICreateLifetimeScopeService, IDisposable
    {
        T Resolve<T>(object key = null);
        T ResolveOrFactoryDefault<T>(object key = null);
        object Resolve(Type type, object key = null);
        object Resolve(string registeredTypeName, object[] args);
        bool IsResolvable<T>(object key = null);
        bool IsResolvable(Type type, object key = null);
    }
}
