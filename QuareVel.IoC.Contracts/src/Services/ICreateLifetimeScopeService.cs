/*
 * Lets a resolver open named child scopes and list its nested scopes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QuareVel.IoC.Contracts.Services
{
    public interface ICreateLifetimeScopeService
    {
        IEnumerable<ITypeResolverService> NestedLifetimeScopes { get; }
        /// <summary>
        /// If name is omitted, the compiler passes the calling member's name.
        /// </summary>
        ITypeResolverService CreateLifetimeScope([CallerMemberName] string name = null);
    }
}
