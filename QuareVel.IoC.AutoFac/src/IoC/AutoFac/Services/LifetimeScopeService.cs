/*
 * Wraps an Autofac lifetime scope so services can be resolved by generic type, by runtime Type, or
 * by type name with positional constructor arguments, and so callers can ask whether a
 * registration exists. Each instance can create child scopes. A child shares its parent's
 * dictionary of Autofac scopes to wrappers and its factory default key. When a child is disposed
 * it raises LifetimeScopeDisposing, and the parent then unsubscribes and drops it from its list.
 * Disposal goes depth-first: a scope disposes its children from a snapshot, then its own Autofac
 * scope, then removes itself from the shared dictionary. Every resolve or registration query after
 * disposal throws InvalidOperationException.
 */
using Autofac;
using QuareVel.IoC.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace QuareVel.IoC.AutoFac.Services
{
    [DebuggerDisplay("LTS {Name}")]
    public class LifetimeScopeService : ILifetimeScopeService
    {
        /// <summary>
        /// Fallback key for ResolveOrFactoryDefault. It stays null when the two-argument
        /// constructor is used.
        /// </summary>
        private readonly Guid? _factoryDefaultSettingId;
        private readonly ILifetimeScope _autofacLifetimeScope;
        /// <summary>
        /// The same instance is handed down to every descendant and is locked on itself while it is
        /// changed. It is null with the two-argument constructor, and then no entries are recorded.
        /// </summary>
        private readonly Dictionary<ILifetimeScope, LifetimeScopeService> _typeResolverServices;
        /// <summary>
        /// Children created by this instance that have not been disposed yet. Children remove
        /// themselves through the disposing event, so every access takes
        /// _nestedLifeTimeScopeLocker.
        /// </summary>
        private readonly List<ITypeResolverService> _nestedLifetimeScopes;
        private readonly object _nestedLifeTimeScopeLocker = new();
        /// <summary>
        /// Set only at the end of Dispose(bool). Each public resolve and query method checks it
        /// first.
        /// </summary>
        private bool _isDisposed;
        public LifetimeScopeService(ILifetimeScope autofacLifetimeScope, string name)
        {
            Id = Guid.NewGuid();
            // A null name becomes a fresh GUID string, which differs from Id.
            Name = name ?? Convert.ToString(Guid.NewGuid());
            _autofacLifetimeScope = autofacLifetimeScope;
            _nestedLifetimeScopes = new List<ITypeResolverService>();
        }
        /// <summary>
        /// CreateLifetimeScope uses this constructor to pass the shared dictionary and the factory
        /// default key down to each child.
        /// </summary>
        public LifetimeScopeService(ILifetimeScope autofacLifetimeScope, string name, Dictionary<ILifetimeScope, LifetimeScopeService> typeResolverServices, Guid? factoryDefaultSettingId) : this(autofacLifetimeScope, name)
        {
            _factoryDefaultSettingId = factoryDefaultSettingId;
            _typeResolverServices = typeResolverServices;
        }

        /// <summary>
        /// With no key this calls Resolve&lt;T&gt;, otherwise ResolveKeyed&lt;T&gt;. Autofac's
        /// exception is traced with the requested type and rethrown unchanged.
        /// </summary>
        public T? Resolve<T>(object? key = null)
        {
            if (_isDisposed)
            {
                throw new InvalidOperationException(nameof(LifetimeScopeService) + " has been disposed.");
            }
            if (_autofacLifetimeScope is null)
            {
                throw new InvalidOperationException("No container to resolve types! Please build container first!");
            }
            object ret;
            try
            {
                ret = key is null ?
                    _autofacLifetimeScope.Resolve<T>() :
                    _autofacLifetimeScope.ResolveKeyed<T>(key);
            }
            catch (Exception ex)
            {
                Trace.Write(ex.Message + Environment.NewLine + "Failure while resolving type \"" + typeof(T) + "\".");
                throw;
            }
            return (T)ret;
        }
        /// <summary>
        /// Tries three steps in order. If the given key is registered for T, it resolves by that
        /// key. Otherwise, if the factory default id is registered for T, it resolves by that id.
        /// Otherwise it does an unkeyed resolve, which throws when T has no unkeyed registration.
        /// </summary>
        public T? ResolveOrFactoryDefault<T>(object key)
        {
            if (IsResolvable<T>(key))
            {
                return Resolve<T>(key);
            }
            if (_factoryDefaultSettingId.HasValue && IsResolvable<T>(_factoryDefaultSettingId.Value))
            {
                return Resolve<T>(_factoryDefaultSettingId.Value);
            }
            return Resolve<T>();
        }

        /// <summary>
        /// Tries the non-throwing lookup first. If that fails, it calls the throwing overload so
        /// Autofac's exception surfaces. The inner catch traces and rethrows, and the outer catch
        /// traces again, so one failure writes two trace lines.
        /// </summary>
        public object? Resolve(Type type, object? key = null)
        {
            if (_isDisposed)
            {
                throw new InvalidOperationException(nameof(LifetimeScopeService) + " has been disposed.");
            }
            if (_autofacLifetimeScope is null)
            {
                throw new InvalidOperationException("No container to resolve types!");
            }
            object? ret;
            try
            {
                if (key is null)
                {
                    if (!_autofacLifetimeScope.TryResolve(type, out ret))
                    {
                        try
                        {
                            ret = _autofacLifetimeScope.Resolve(type);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex.Message + Environment.NewLine + "Failure while resolving type \"" + type + "\".");
                            throw;
                        }
                    }
                }
                else if (!_autofacLifetimeScope.TryResolveKeyed(key, type, out ret))
                {
                    try
                    {
                        ret = _autofacLifetimeScope.ResolveKeyed(key, type);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message + Environment.NewLine + "Failure while resolving type \"" + type + "\" by key \"" + key + "\".");
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure while resolving type \"" + type + "\".");
                throw;
            }
            return ret;
        }

        /// <summary>
        /// A null or whitespace name returns null without touching the scope. Null args mean a
        /// plain resolve. Otherwise args {x, y} become PositionalParameter(0, x) and
        /// PositionalParameter(1, y).
        /// </summary>
        public object? Resolve(string registeredTypeName, object?[] args)
        {
            if (_isDisposed)
            {
                throw new InvalidOperationException(nameof(LifetimeScopeService) + " has been disposed.");
            }
            if (string.IsNullOrWhiteSpace(registeredTypeName))
            {
                return null;
            }
            object? ret;
            try
            {
                // The name must be one Type.GetType accepts. Any failure is traced with that name
                // and rethrown. The args are passed on as positional constructor parameters.
                var type = Type.GetType(registeredTypeName);
                ret = args == null
                    ? _autofacLifetimeScope.Resolve(type!)
                    : _autofacLifetimeScope.Resolve(type!, args.Select((arg, i) => new PositionalParameter(i, arg)));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure while resolving type \"" + registeredTypeName + "\".");
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Returns false rather than throwing when there is no Autofac scope. It only checks for a
        /// registration, so a true result does not promise that construction will succeed.
        /// </summary>
        public bool IsResolvable<T>(object? key = null)
        {
            if (_isDisposed)
            {
                throw new InvalidOperationException(nameof(LifetimeScopeService) + " has been disposed.");
            }
            if (_autofacLifetimeScope is null)
            {
                return false;
            }
            return key is null
                ? _autofacLifetimeScope.IsRegistered<T>()
                : _autofacLifetimeScope.IsRegisteredWithKey<T>(key);
        }
        public bool IsResolvable(Type type, object? key = null)
        {
            if (_isDisposed)
            {
                throw new InvalidOperationException(nameof(LifetimeScopeService) + " has been disposed.");
            }
            if (_autofacLifetimeScope is null)
            {
                return false;
            }
            return key is null
                ? _autofacLifetimeScope.IsRegistered(type)
                : _autofacLifetimeScope.IsRegisteredWithKey(key, type);
        }

        #region Nested Container story
        /// <summary>
        /// Returns the backing list itself, not a snapshot.
        /// </summary>
        public IEnumerable<ITypeResolverService> NestedLifetimeScopes => _nestedLifetimeScopes;

        /// <summary>
        /// After disposal this returns null instead of throwing. The child wraps
        /// BeginLifetimeScope, so registrations visible here are also visible to it. The child is
        /// recorded in the shared dictionary under its Autofac scope, subscribed to, and then
        /// listed.
        /// </summary>
        public ITypeResolverService? CreateLifetimeScope(string? name = null)
        {
            if(_isDisposed)
            {
                return null;
            }
            var autofacLifetimeScope = _autofacLifetimeScope.BeginLifetimeScope();
            var ret = new LifetimeScopeService(autofacLifetimeScope, name, _typeResolverServices, _factoryDefaultSettingId);
            // Entries are added to the shared dictionary under a lock on the dictionary itself.
            if (_typeResolverServices is not null)
            {
                lock (_typeResolverServices)
                {
                    _typeResolverServices.Add(autofacLifetimeScope, ret);
                }
            }
            // Lets the child drop itself from this list however it is disposed, directly or
            // through this parent's Dispose.
            ret.LifetimeScopeDisposing += OnNestedLifetimeScopeDisposing;
            lock(_nestedLifeTimeScopeLocker)
            {
                _nestedLifetimeScopes.Add(ret);
            }
            return ret;
        }
        /// <summary>
        /// Ignores senders that are not this type. It unsubscribes before removing the child, so
        /// this parent keeps no reference to it.
        /// </summary>
        private void OnNestedLifetimeScopeDisposing(object? sender, EventArgs e)
        {
            if(sender is not LifetimeScopeService lts)
            {
                return;
            }
            lts.LifetimeScopeDisposing -= OnNestedLifetimeScopeDisposing;
            lock(_nestedLifeTimeScopeLocker)
            {
                _nestedLifetimeScopes.Remove(lts);
            }
        }
        /// <summary>
        /// Raised once, at the start of Dispose(true), before the instance's own children are
        /// disposed.
        /// </summary>
        internal event EventHandler<EventArgs>? LifetimeScopeDisposing;
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is false, nothing is released, but the instance is still marked disposed.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }
            if (disposing)
            {
                // Raised first, so the parent removes this instance before its children and its
                // Autofac scope are torn down.
                LifetimeScopeDisposing?.Invoke(this, EventArgs.Empty);
                List<ITypeResolverService> nestedLifetimeScopesCopy;
                lock(_nestedLifeTimeScopeLocker)
                {
                    // A snapshot is needed because each child's Dispose raises its event, and the
                    // handler removes that child from the live list. For children [A, B], the copy
                    // stays [A, B] while disposing A shrinks the list to [B].
                    nestedLifetimeScopesCopy = _nestedLifetimeScopes.ToList();
                }
                foreach (var nestedLifetimeScope in nestedLifetimeScopesCopy)
                {
                    ((IDisposable)nestedLifetimeScope).Dispose();
                }
                lock (_nestedLifeTimeScopeLocker)
                {
                    // Clears any entries that the handler did not remove.
                    _nestedLifetimeScopes.Clear();
                }
                // Runs after the children are disposed, so their inner Autofac scopes are already
                // gone when this scope ends.
                _autofacLifetimeScope.Dispose();
                if (_typeResolverServices is not null)
                {
                    lock (_typeResolverServices)
                    {
                        // Removes the entry by the disposed scope's reference, which still serves
                        // as the dictionary key.
                        _typeResolverServices.Remove(_autofacLifetimeScope);
                    }
                }
            }

            // Once set, any later Dispose call returns at once.
            _isDisposed = true;
        }
        #endregion

        /// <summary>
        /// A new Guid for each instance, independent of Name.
        /// </summary>
        public Guid Id { get; private set; }
        public string? Name { get; private set; }
    }
}
