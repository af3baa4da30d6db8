/*
 * Event data given to activation callbacks: the resolver in use and the instance, typed as T.
 */
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.IoC.Contracts.Model
{
    public class TypeResolutionEventArgs<T> : EventArgs
    {
        public ITypeResolverService TypeResolverService { get; set; }
        public T Instance { get; set; }
    }
}
