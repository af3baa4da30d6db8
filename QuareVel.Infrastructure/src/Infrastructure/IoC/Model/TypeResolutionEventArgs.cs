/*
 * Generic event data that pairs an instance of T with the resolver service; both properties are
 * settable.
 */
using System;
using QuareVel.Infrastructure.IoC.Contracts.Services;

namespace QuareVel.Infrastructure.IoC.Model
{
    public class TypeResolutionEventArgs<T> : EventArgs
    {
        #region Properties

        public ITypeResolverService TypeResolverService { get; set; }

        public T Instance { get; set; }

        #endregion
    }
}
