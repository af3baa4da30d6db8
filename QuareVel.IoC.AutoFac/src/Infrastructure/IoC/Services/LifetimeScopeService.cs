#region usings

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Autofac;

using QuareVel.Infrastructure.ExceptionManagement.Services;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

#endregion

namespace QuareVel.Infrastructure.IoC.Services {
    /// ************************************************************************
    /// <summary>
    /// A service for resolving types
    /// </summary>
    /// <date>07.05.2019</date>
    /// ************************************************************************
    [DebuggerDisplay("LTS {Name}")]
    public class LifetimeScopeService : ILifetimeScopeService {
        #region fields

        /// <summary>
        /// AutofacLifetimeScope
        /// Lifetime scope
        /// </summary>
        private readonly ILifetimeScope _autofacLifetimeScope;

        /// <summary>
        /// Nested lifetime scopes
        /// </summary>
        private readonly List<ITypeResolverService> _nestedLifetimeScopes;

        /// <summary>
        /// Nested lifetime scope locker
        /// </summary>
        private readonly object _nestedLifeTimeScopeLocker = new object();

        /// <summary>
        /// An indicator whether the instance has already been disposed
        /// </summary>
        private bool _isDisposed;

        #endregion

        #region logger

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        #endregion

        #region constructor

        /// ********************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="autofacLifetimeScope">
        /// Autofac lifetime scope
        /// </param>
        /// <param name="name">
        /// An (optional) name for the lifetime scope
        /// </param>
        /// <date>07.05.2019</date>
        /// ********************************************************************
        public LifetimeScopeService(ILifetimeScope autofacLifetimeScope, string name) {
            Id = Guid.NewGuid();
            // A null name is replaced by a fresh GUID string that is separate from Id, so Name and
            // Id never match. An empty string is kept as given.
            Name = name ?? Convert.ToString(Guid.NewGuid());

            _autofacLifetimeScope = autofacLifetimeScope;
            _nestedLifetimeScopes = new List<ITypeResolverService>();
        }

        #endregion

        #region resolving

        /// <summary>
        /// Resolve a type
        /// </summary>
        /// <typeparam name="T">Type to resolve</typeparam>
        /// <param name="key">Optional lookup key, if a container supports keyed registrations.</param>
        /// <returns>
        /// Resolved type
        /// </returns>
        public T Resolve<T>(object key = null) {
            // Fails when the service was built without an Autofac scope, instead of hitting a null
            // reference.
            if (_autofacLifetimeScope == null) throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("No container to resolve types! Please build container first!");

            object resolvedType;
            try {
                // A null key selects the unkeyed registration. Any other key selects only the
                // registration made with that key.
                resolvedType = key == null ? _autofacLifetimeScope.Resolve<T>() : _autofacLifetimeScope.ResolveKeyed<T>(key);
            }
            catch (Exception e) {
                Logger.Error(e, "Failure while resolving type \"{0}\"", typeof(T));
                throw;
            }

            return (T)resolvedType;
        }

        /// <summary>
        /// Resolve a type by its type name
        /// </summary>
        /// <param name="type">
        /// Type
        /// </param>
        /// <param name="key">Optional lookup key, if a container supports keyed registrations.</param>
        /// <returns>Resolved type</returns>
        public object Resolve(Type type, object key = null) {
            if (_autofacLifetimeScope == null) throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("No container to resolve types!");

            object resolvedType;
            try {
                if (key == null) {
                    // TryResolve is tried first. Resolve is only called when that fails, and it
                    // then throws an exception that describes the failure. That exception is
                    // logged here, and the outer catch logs it again, so one failure gives two log
                    // entries.
                    if (!_autofacLifetimeScope.TryResolve(type, out resolvedType)) {
                        try {
                            resolvedType = _autofacLifetimeScope.Resolve(type);
                        }
                        catch (Exception e) {
                            Logger.Error(e, $"Failure while resolving type \"{type}\".");
                            throw;
                        }
                    }
                }
                else {
                    // Same two-step pattern for keyed registrations. The key is matched against
                    // the key that was used at registration.
                    if (!_autofacLifetimeScope.TryResolveKeyed(key, type, out resolvedType)) {
                        try {
                            resolvedType = _autofacLifetimeScope.ResolveKeyed(key, type);
                        }
                        catch (Exception e) {
                            Logger.Error(e, $"Failure while resolving type \"{type}\" by key \"{key}\".");
                            throw;
                        }
                    }
                }
            }
            catch (Exception e) {
                Logger.Error(e, "Failure while resolving type \"{0}\"", type);
                throw;
            }

            return resolvedType;
        }

        /// <summary>
        /// Resolve a type by its namespace-qualified type name or by name and version
        /// </summary>
        /// <param name="registeredTypeName">
        /// Name of the registered type
        /// </param>
        /// <param name="args">
        /// (Optional) constructor arguments
        /// </param>
        /// <returns>
        /// Resolved type
        /// </returns>
        public object Resolve(string registeredTypeName, object[] args) {
            // An empty or whitespace name returns null and logs nothing. The args are passed on to
            // the container as positional constructor parameters.
            if (string.IsNullOrWhiteSpace(registeredTypeName)) return null;

            object resolvedType;
            try {
                // Type.GetType returns null for a name it cannot find. Without an
                // assembly-qualified name, it only searches the calling assembly and mscorlib. The
                // Resolve call that follows then fails, and the failure is logged and rethrown.
                var type = Type.GetType(registeredTypeName);
                resolvedType = args == null
                    ? _autofacLifetimeScope.Resolve(type)
                    : _autofacLifetimeScope.Resolve(type, args.Select((arg, i) => new PositionalParameter(i, arg)));
            }
            catch (Exception e) {
                Logger.Error(e, "Failure while resolving type \"" + registeredTypeName + "\"");
                throw;
            }

            return resolvedType;
        }

        /// ********************************************************************
        /// <summary>
        /// Checks whether a requested type is registered
        /// </summary>
        /// <typeparam name="T">
        /// Type to resolve
        /// </typeparam>
        /// <param name="key">Optional lookup key, if a container supports keyed registrations.</param>
        /// <returns>
        /// True: If type could be resolved, False: if not
        /// </returns>
        /// <date>20.04.2019</date>
        /// ********************************************************************
        public bool IsResolvable<T>(object key = null) {
            // Without a scope this reports "not registered" instead of throwing.
            if (_autofacLifetimeScope == null) return false;

            return key == null ? _autofacLifetimeScope.IsRegistered<T>() : _autofacLifetimeScope.IsRegisteredWithKey<T>(key);
        }

        /// ********************************************************************
        /// <summary>
        /// Checks whether a requested type is registered
        /// </summary>
        /// <param name="type">
        /// Type to resolve
        /// </param>
        /// <param name="key">Optional lookup key, if a container supports keyed registrations.</param>
        /// <returns>
        /// True: If type could be resolved, False: if not
        /// </returns>
        /// <date>20.04.2019</date>
        /// ********************************************************************
        public bool IsResolvable(Type type, object key = null) {
            if (_autofacLifetimeScope == null) return false;

            return key == null ? _autofacLifetimeScope.IsRegistered(type) : _autofacLifetimeScope.IsRegisteredWithKey(key, type);
        }

        #endregion

        #region Id

        /// ********************************************************************
        /// <summary>
        /// Gets the Id
        /// </summary>
        /// <date>03.04.2019</date>
        /// ********************************************************************
        public Guid Id { get; private set; }

        #endregion

        #region lifetime scopes

        /// <summary>
        /// Existing lifetime scopes
        /// </summary>
        public IEnumerable<ITypeResolverService> NestedLifetimeScopes => _nestedLifetimeScopes;

        /// <summary>
        /// Name of the lifetime scope
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Create a new type resolver scope
        /// </summary>
        /// <param name="name">An (optional) name of the lifetime scope</param>
        /// <returns>A new lifetime scope</returns>
        public ITypeResolverService CreateLifetimeScope(string name = null) {
            // The child wraps a new Autofac child scope, and subscribing lets the child's own
            // disposal take it out of this list.
            var lifetimeScope = new LifetimeScopeService(_autofacLifetimeScope.BeginLifetimeScope(), name);
            lifetimeScope.LifetimeScopeDisposing += OnNestedLifetimeScopeDisposing;

            lock (_nestedLifeTimeScopeLocker) {
                // Locked because scopes may be created and disposed from different threads.
                _nestedLifetimeScopes.Add(lifetimeScope);
            }

            return lifetimeScope;
        }

        /// <summary>
        /// Event handler invoked when nested lifetime scopes will be disposed
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnNestedLifetimeScopeDisposing(object sender, EventArgs e) {
            // Only scopes of this class are tracked, so other senders are ignored.
            if (!(sender is LifetimeScopeService lifetimeScope)) return;

            // Unsubscribing releases the child's reference to this parent.
            lifetimeScope.LifetimeScopeDisposing -= OnNestedLifetimeScopeDisposing;

            lock (_nestedLifeTimeScopeLocker) {
                _nestedLifetimeScopes.Remove(lifetimeScope);
            }
        }

        /// <summary>
        /// Event when the type resolver instance will be disposed
        /// </summary>
        internal event EventHandler<EventArgs> LifetimeScopeDisposing;

        #endregion

        #region disposables

        /// ********************************************************************
        /// <summary>
        /// Releases all ressources
        /// </summary>
        /// <date>07.05.2019</date>
        /// ********************************************************************
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// ********************************************************************
        /// <summary>
        /// Disposable template method
        /// </summary>
        /// <param name="disposing">
        /// True: If being called by dispose,
        /// False: if called by finalize
        /// </param>
        /// <date>07.05.2019</date>
        /// ********************************************************************
        protected void Dispose(bool disposing) {
            // A second Dispose call does nothing, but the flag is only set once all of the steps
            // below have run.
            if (_isDisposed) return;

            if (disposing) {
                // Raised first so the parent's handler removes this scope from the parent's list
                // and unsubscribes before anything here is torn down.
                LifetimeScopeDisposing?.Invoke(this, EventArgs.Empty);

                List<ITypeResolverService> lifetimeScopes;
                lock (_nestedLifeTimeScopeLocker) {
                    // Iterate over a copy: each child's Dispose raises its event, and the handler
                    // removes that child from this list, which would break enumeration of the list
                    // itself. The lock is not held while children dispose, because the handler
                    // takes the same lock.
                    lifetimeScopes = _nestedLifetimeScopes.ToList();
                }

                foreach (var lifetimeScope in lifetimeScopes) {
                    lifetimeScope.Dispose();
                }

                lock (_nestedLifeTimeScopeLocker) {
                    // Clears whatever is left after the children have disposed, so the list is
                    // always empty once disposal finishes.
                    _nestedLifetimeScopes.Clear();
                }

                // Disposed after the children, so nested Autofac scopes end before their parent
                // scope. The null-conditional is needed because the constructor accepts a null
                // scope.
                _autofacLifetimeScope?.Dispose();
            }

            _isDisposed = true;
        }

        #endregion
    }
}
