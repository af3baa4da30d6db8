/*
 * Contract that opens nested resolver scopes and lists the ones it has opened.
 */
namespace QuareVel.Infrastructure.IoC.Contracts.Services {
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ICreateLifetimeScopeService
    {
        IEnumerable<ITypeResolverService> NestedLifetimeScopes { get; }

        /// <summary>
        /// Because of CallerMemberName, an omitted name is filled in by the compiler with the
        /// calling member's name.
        /// </summary>
        ITypeResolverService CreateLifetimeScope([CallerMemberName] string name = null);
    }
}
