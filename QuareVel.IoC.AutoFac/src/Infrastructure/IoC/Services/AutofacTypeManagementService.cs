/*
 * Wraps an Autofac ContainerBuilder so that types, instances and externally owned singletons can
 * be registered through Try methods. Each Try method logs its exception and returns false instead
 * of throwing. The register methods write to the builder under _containerLocker only while no
 * container exists. RegistrationComplete builds the container once and opens a root lifetime
 * scope, and every Resolve and IsResolvable call is forwarded to that scope. Lifetime scopes
 * created afterwards are tracked in a locked list and drop out of it when they raise their
 * disposing event. Dispose tears down the scopes first and the container last.
 */
using System;
using Autofac;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac.Builder;
using Autofac.Core;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.IoC.Model;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.Infrastructure.IoC.Services
{
    /// <summary>
    /// Acts as both the registration side and the resolving side, so one object moves from the
    /// building phase to the resolving phase when RegistrationComplete is called; registrations
    /// after that point are skipped.
    /// </summary>
    public class AutofacTypeManagementService : ITypeRegistrationService, ITypeResolverService, ICreateLifetimeScopeService, IDisposable
    {
        /// <summary>
        /// Collects registrations until RegistrationComplete calls Build; it is created in the
        /// constructor and never replaced.
        /// </summary>
        private readonly ContainerBuilder _autofacContainerBuilder;
        /// <summary>
        /// Serialises writes to the builder with the build step, and each register method's check
        /// of whether the container already exists.
        /// </summary>
        private readonly object _containerLocker;
        /// <summary>
        /// Optional hook shared by the registration methods that attach it; their OnActivating
        /// handlers read this field when an instance is activated, not when the type is registered.
        /// </summary>
        private readonly Action<TypeResolutionEventArgs<object>> _activatingDelegate;

        /// <summary>
        /// Stays null until RegistrationComplete; the register methods test this field to decide
        /// whether the builder may still be changed.
        /// </summary>
        private IContainer _autofacRegistrationContainer;
        protected IContainer AutofacRegistrationContainer => _autofacRegistrationContainer;

        private List<Tuple<Type, Type, object>> _internalRegistration;
        private object _internalRegistrationLocker;

        /// <summary>
        /// Root scope created by RegistrationComplete; every Resolve and IsResolvable overload
        /// forwards to it, so it must be set before those are called.
        /// </summary>
        private ITypeResolverService _lifetimeScopeService;
        /// <summary>
        /// Holds each scope returned by CreateLifetimeScope, the root scope included, until that
        /// scope raises LifetimeScopeDisposing or this service is disposed.
        /// </summary>
        private readonly List<ITypeResolverService> _nestedLifetimeScopes;
        private readonly object _nestedLifetimeScopeLocker = new object();

        private bool _isDisposed;

        #region public constructors

        /// <summary>
        /// The default registrations are added here, so they are already in the builder before any
        /// caller-supplied registration.
        /// </summary>
        public AutofacTypeManagementService()
        {
            _autofacContainerBuilder = new ContainerBuilder();
            _containerLocker = new object();
            _nestedLifetimeScopes = new List<ITypeResolverService>();
            _internalRegistration = new List<Tuple<Type, Type, object>>();
            _internalRegistrationLocker = new object();

            RegisterDefaultsAsLifetimeScope();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so RegisterDefaultsAsLifetimeScope runs
        /// before this field is assigned; the default registrations still reach the delegate
        /// because their handlers read the field only at activation time.
        /// </summary>
        public AutofacTypeManagementService(Action<TypeResolutionEventArgs<object>> activatingDelegate) : this()
        {
            _activatingDelegate = activatingDelegate;
        }

        #endregion public constructors

        #region registration properties and methods

        /// <summary>
        /// Raised by the externally owned and existing-instance registration methods with the
        /// instance that callers should now treat as current.
        /// </summary>
        public event EventHandler<ExternallyOwnedSingletonChangedEventArgs> ExternallyOwnedSingletonChanged;

        /// <summary>
        /// Loads the named assembly and registers the named type as itself with one instance per
        /// lifetime scope. The type found is handed back; false when it cannot be found or
        /// registered.
        /// </summary>
        public virtual bool TryRegisterTypeAsLifetimeScope(string assemblyName, string typeName, out Type type)
        {
            // Set to null first so the out parameter has a value when Assembly.Load or GetType
            // throws.
            type = null;
            try
            {
                // GetType with throwOnError true throws when the name is not found instead of
                // returning null, so an unknown type ends in the catch block and yields false.
                type = System.Reflection.Assembly.Load(assemblyName).GetType(typeName, true);
                // The found type is handed back even when the container is already built and
                // nothing is registered.
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        _autofacContainerBuilder
                            .RegisterType(type)
                            .AsSelf()
                            .OnActivating(e =>
                                {
                                    // The management service itself is passed as the resolver, not
                                    // the lifetime scope that is activating the instance.
                                    _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e.Instance
                                    });
                                })
                            .InstancePerLifetimeScope();
                    }
                }
                // Also returns true after RegistrationComplete, when the registration was skipped.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// T2 is registered as the implementation and exposed only as T1. When a key is given, the
        /// same registration is also available as a keyed T1 service.
        /// </summary>
        public virtual bool TryRegisterTypeAsLifetimeScope<T1, T2>(object key = null, Func<Type, ConstructorInfo[]> customConstructorWith = null) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // Holds the registration builder so that the key can be added to it after
                        // either branch.
                        IRegistrationBuilder<T2, ConcreteReflectionActivatorData, SingleRegistrationStyle> autofacTypeRegistration;

                        // find constructors with custom logic
                        if (customConstructorWith != null)
                        {
                            // Autofac calls customConstructorWith with the implementation type and
                            // picks a constructor only from the array it returns.
                            autofacTypeRegistration = _autofacContainerBuilder
                               .RegisterType<T2>()
                               .FindConstructorsWith(customConstructorWith)
                               .As<T1>()
                               .OnActivating(e =>
                                   {
                                       _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                       {
                                           TypeResolverService
                                               = this,
                                           Instance
                                               = e.Instance
                                       });
                                   })
                               .InstancePerLifetimeScope();
                        }
                        else
                        {
                            autofacTypeRegistration = _autofacContainerBuilder
                                .RegisterType<T2>()
                                .As<T1>()
                                .OnActivating(e =>
                                    {
                                        _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                        {
                                            TypeResolverService
                                                = this,
                                            Instance
                                                = e.Instance
                                        });
                                    })
                                .InstancePerLifetimeScope();
                        }

                        // Keyed adds a second service to the same registration, so for key
                        // "primary" the type resolves both as plain T1 and as T1 keyed by
                        // "primary".
                        if (key != null)
                            autofacTypeRegistration.Keyed<T1>(key);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// Same as the generic lifetime-scope registration, but it also supplies named constructor
        /// arguments and runs the per-registration callbacks after the shared activating delegate.
        /// </summary>
        public virtual bool TryRegisterTypeWithParametersAsLifetimeScope<T1, T2>(TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = default, Action<TypeResolutionEventArgs<T2>> activatedCallback = default) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        var autofacTypeRegistration = _autofacContainerBuilder
                                .RegisterType<T2>()
                                .As<T1>()
                                .OnActivating(e =>
                                {
                                    // The shared delegate runs before the caller's
                                    // activatingCallback for each instance.
                                    _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e.Instance
                                    });
                                    // Autofac runs OnActivating before the instance is handed out,
                                    // and runs OnActivated only once activation has finished.
                                    activatingCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                    {
                                        TypeResolverService = this,
                                        Instance = e.Instance
                                    });
                                })
                                .OnActivated(e =>
                                {
                                    activatedCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                    {
                                        TypeResolverService = this,
                                        Instance = e.Instance
                                    });
                                })
                                .InstancePerLifetimeScope();

                        if (key != null)
                            autofacTypeRegistration.Keyed<T1>(key);

                        // A null or empty array leaves the constructor arguments entirely to
                        // Autofac.
                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var registrationParameters = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                            {
                                // Null entries are skipped, so an array that contains only nulls
                                // adds no parameters.
                                if (typeRegistrationParameter != null)
                                {
                                    // The parameter matches only when both the constructor
                                    // parameter's type and its name are equal; an entry with type
                                    // string and name "name" fits a string name parameter but not
                                    // an object name parameter.
                                    registrationParameters.Add(new ResolvedParameter((pi, ctx) => pi.ParameterType == typeRegistrationParameter.Type && pi.Name == typeRegistrationParameter.Name,
                                        (pi, ctx) => typeRegistrationParameter.Lambda?.Invoke(this) ?? typeRegistrationParameter.Value));
                                }
                            }

                            // WithParameters is called only when at least one non-null entry
                            // produced a parameter.
                            if(registrationParameters.Any())
                                autofacTypeRegistration.WithParameters(registrationParameters);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// Mirrors the lifetime-scope variant with parameters, except that SingleInstance makes the
        /// root container share one instance with every scope.
        /// </summary>
        public virtual bool TryRegisterTypeWithParametersAsSingleton<T1, T2>(TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = default, Action<TypeResolutionEventArgs<T2>> activatedCallback = default) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        var autofacTypeRegistration = _autofacContainerBuilder
                                .RegisterType<T2>()
                                .As<T1>()
                                .OnActivating(e =>
                                {
                                    _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e.Instance
                                    });
                                    activatingCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                    {
                                        TypeResolverService = this,
                                        Instance = e.Instance
                                    });
                                })
                                .OnActivated(e =>
                                {
                                    // With SingleInstance, both callbacks fire once, when the
                                    // shared instance is first created.
                                    activatedCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                    {
                                        TypeResolverService = this,
                                        Instance = e.Instance
                                    });
                                })
                                .SingleInstance();

                        if (key != null)
                            autofacTypeRegistration.Keyed<T1>(key);

                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var registrationParameters = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                            {
                                if (typeRegistrationParameter != null)
                                {
                                    registrationParameters.Add(new ResolvedParameter((pi, ctx) => pi.ParameterType == typeRegistrationParameter.Type && pi.Name == typeRegistrationParameter.Name,
                                        (pi, ctx) => typeRegistrationParameter.Lambda?.Invoke(this) ?? typeRegistrationParameter.Value));
                                }
                            }

                            if (registrationParameters.Any())
                                autofacTypeRegistration.WithParameters(registrationParameters);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// InstancePerDependency gives a new T2 on every resolve and for every constructor that
        /// depends on T1; it offers no callbacks.
        /// </summary>
        public virtual bool TryRegisterTypeAsPerDependency<T1, T2>(object key = null) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        var autofacTypeRegistration = _autofacContainerBuilder
                            .RegisterType<T2>()
                            .As<T1>()
                            .OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .InstancePerDependency();

                        if (key != null)
                            autofacTypeRegistration.Keyed<T1>(key);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// The given object is returned for every resolve of T1.
        /// </summary>
        public virtual bool TryRegisterTypeWithInstance<T1>(T1 instance, object key = null) where T1 : class
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // RegisterInstance leaves the instance owned by the container, so
                        // disposing the container also disposes the instance, unlike the
                        // ExternallyOwned registrations below.
                        var autofacTypeRegistration = _autofacContainerBuilder
                            .RegisterInstance(instance)
                            .As<T1>()
                            .OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            });

                        if (key != null)
                            autofacTypeRegistration.Keyed<T1>(key);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// Singleton registration without a key and without constructor parameters.
        /// </summary>
        public virtual bool TryRegisterTypeAsSingleton<T1, T2>(Action<TypeResolutionEventArgs<T2>> activatingCallback = default, Action<TypeResolutionEventArgs<T2>> activatedCallback = default) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        _autofacContainerBuilder
                            .RegisterType<T2>()
                            .As<T1>()
                            .OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                                activatingCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .OnActivated(e =>
                            {
                                activatedCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .SingleInstance();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// The container creates T2 once but never disposes it, because it is marked
        /// ExternallyOwned.
        /// </summary>
        public virtual bool TryRegisterTypeAsSingletonExternallyOwned<T1, T2>() where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // Before the container is built, this only adds the registration; the
                        // block below then depends on whether a root scope exists.
                        _autofacContainerBuilder
                            .RegisterType<T2>()
                            .As<T1>()
                            .OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .SingleInstance()
                            .ExternallyOwned();
                    }

                    // Resolve goes through the root scope, which exists only after
                    // RegistrationComplete. Any exception from here is logged below and turns into
                    // false. Subscribers receive the instance the root scope holds for T1.
                    // Before that, nothing is resolved and no event is raised.
                    if (_lifetimeScopeService != null)
                    {
                        var resolvedInstance = Resolve<T1>();
                        ExternallyOwnedSingletonChanged?.Invoke(this, new ExternallyOwnedSingletonChangedEventArgs
                        {
                            NewInstance = resolvedInstance
                        });
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// A null singleton returns false at once, without logging and without raising the event.
        /// </summary>
        public virtual bool TryRegisterExistingSingletonInstance<T1>(T1 singleton) where T1 : class
        {
            if (singleton == null) return false;

            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // The lambda returns the same captured object each time, and
                        // ExternallyOwned keeps the container from disposing it.
                        _autofacContainerBuilder
                            .Register(c => singleton)
                            .As<T1>()
                            .OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .ExternallyOwned();
                    }

                    // Raised outside the check on the container, so subscribers hear about the
                    // instance even when the container is already built and the registration was
                    // skipped.
                    ExternallyOwnedSingletonChanged?.Invoke(this, new ExternallyOwnedSingletonChangedEventArgs
                    {
                        NewInstance = singleton
                    });
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// Has the same body as TryRegisterExistingSingletonInstance: a null check, an externally
        /// owned registration, and the event.
        /// </summary>
        public virtual bool TryRegisterExistingSingletonInstanceExternallyOwned<T1>(T1 singleton) where T1 : class
        {
            if (singleton == null) return false;

            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        _autofacContainerBuilder
                            .Register(c => singleton)
                            .As<T1>()
                            .OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .ExternallyOwned();
                    }

                    ExternallyOwnedSingletonChanged?.Invoke(this, new ExternallyOwnedSingletonChangedEventArgs
                    {
                        NewInstance = singleton
                    });
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// Autofac's InstancePerRequest shares one instance per scope tagged as a request scope;
        /// resolving it from a scope that has no such tag fails at resolve time.
        /// </summary>
        public virtual bool TryRegisterTypeAsPerRequest<T1, T2>(object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = default, Action<TypeResolutionEventArgs<T2>> activatedCallback = default) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        var autofacTypeRegistration = _autofacContainerBuilder
                            .RegisterType<T2>()
                            .As<T1>()
                            .OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService
                                        = this,
                                    Instance
                                        = e.Instance
                                });
                                activatingCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                {
                                    TypeResolverService
                                        = this,
                                    Instance
                                        = e.Instance
                                });
                            })
                            .OnActivated(e =>
                            {
                                activatedCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                {
                                    TypeResolverService
                                        = this,
                                    Instance
                                        = e.Instance
                                });
                            })
                            .InstancePerRequest();

                        if (key != null)
                            autofacTypeRegistration.Keyed<T1>(key);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// Combines the per-request lifetime with the named constructor parameters used by the
        /// other WithParameters methods.
        /// </summary>
        public bool TryRegisterTypeWithParametersAsPerRequest<T1, T2>(TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = default, Action<TypeResolutionEventArgs<T2>> activatedCallback = default) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        var autofacTypeRegistration = _autofacContainerBuilder
                                .RegisterType<T2>()
                                .As<T1>()
                                .OnActivating(e =>
                                {
                                    _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService
                                            = this,
                                        Instance
                                            = e.Instance
                                    });
                                    activatingCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                    {
                                        TypeResolverService
                                            = this,
                                        Instance
                                            = e.Instance
                                    });
                                })
                                .OnActivated(e =>
                                {
                                    activatedCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                    {
                                        TypeResolverService
                                            = this,
                                        Instance
                                            = e.Instance
                                    });
                                })
                            .InstancePerRequest();

                        if (key != null)
                            autofacTypeRegistration.Keyed<T1>(key);

                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var registrationParameters = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                            {
                                if (typeRegistrationParameter != null)
                                {
                                    // Matches on both type and name, as in the lifetime-scope
                                    // variant, with Lambda tried first and Value as the fallback.
                                    registrationParameters.Add(new ResolvedParameter((pi, ctx) => pi.ParameterType == typeRegistrationParameter.Type && pi.Name == typeRegistrationParameter.Name,
                                        (pi, ctx) => typeRegistrationParameter.Lambda?.Invoke(this) ?? typeRegistrationParameter.Value));
                                }
                            }

                            if (registrationParameters.Any())
                                autofacTypeRegistration.WithParameters(registrationParameters);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure during type registration.");
                return false;
            }
        }

        /// <summary>
        /// Gives the caller the raw builder for registrations the Try methods cannot express.
        /// Unlike the other register methods, this one takes no lock and does not check whether the
        /// container is built.
        /// </summary>
        public virtual bool TryRegisterTypesFrom(Action<ContainerBuilder> registrationAction)
        {
            // A null action returns false without logging.
            if (registrationAction == null)
                return false;

            try
            {
                registrationAction.Invoke(_autofacContainerBuilder);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure while executing remote loading of container.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the container from everything registered so far and returns the root scope. The
        /// register methods skip the builder from then on, and the Resolve overloads become usable.
        /// </summary>
        public virtual ITypeResolverService RegistrationComplete()
        {
            if (_autofacContainerBuilder == null)
            {
                Logger.Debug("There is no ContainerBuilder to build a container available");
                return null;
            }

            try
            {
                Logger.Debug("Start building IoC container...");

                // Build and root scope creation share the lock, so a register method waiting on
                // _containerLocker sees the built container and skips the builder.
                lock (_containerLocker)
                {
                    _autofacRegistrationContainer = _autofacContainerBuilder.Build();

                    // Goes through CreateLifetimeScope, so the root scope is also added to
                    // _nestedLifetimeScopes and is disposed with the other scopes.
                    _lifetimeScopeService = CreateLifetimeScope("R O O T");
                }

                Logger.Debug("Completed building IoC container");

                return _lifetimeScopeService;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure while building IoC container");
                // Unlike the Try methods, a build failure is logged and then rethrown to the
                // caller.
                throw;
            }
        }

        #endregion registration properties and methods

        #region lifetime scope (create and disposal)

        /// <summary>
        /// Exposes the list itself, not a snapshot, so it reflects scopes added and removed later.
        /// </summary>
        public IEnumerable<ITypeResolverService> NestedLifetimeScopes => _nestedLifetimeScopes;

        /// <summary>
        /// Opens a child scope of the built container, wraps it with the given name, and records it
        /// until it is disposed.
        /// </summary>
        public ITypeResolverService CreateLifetimeScope([System.ComponentModel.Localizable(false)] string name)
        {
            // Throws when called before RegistrationComplete, because there is no container to
            // begin a scope from.
            if (_autofacRegistrationContainer == null)
                throw new InvalidOperationException("The registration service hasn't completed its registration. Please use RegistrationComplete before creating new lifetime scopes.");


            var nestedLifetimeScopeService = new LifetimeScopeService(
                    _autofacRegistrationContainer.BeginLifetimeScope(), name);

            // Subscribes before the scope is added to the list, so the scope's own disposal later
            // removes it through OnNestedLifetimeScopeDisposing.
            nestedLifetimeScopeService.LifetimeScopeDisposing += OnNestedLifetimeScopeDisposing;

            lock (_nestedLifetimeScopeLocker)
            {
                _nestedLifetimeScopes.Add(nestedLifetimeScopeService);
            }

            return nestedLifetimeScopeService;
        }

        /// <summary>
        /// Detaches the handler and removes the scope from the tracked list when a scope reports
        /// that it is being disposed.
        /// </summary>
        private void OnNestedLifetimeScopeDisposing(object sender, EventArgs e)
        {
            // A sender that is not a LifetimeScopeService is ignored, and the list is left
            // unchanged.
            var nestedLifetimeScopeService = sender as LifetimeScopeService;
            if (nestedLifetimeScopeService == null)
                return;

            nestedLifetimeScopeService.LifetimeScopeDisposing -= OnNestedLifetimeScopeDisposing;

            lock (_nestedLifetimeScopeLocker)
            {
                _nestedLifetimeScopes.Remove(nestedLifetimeScopeService);
            }
        }

        #endregion lifetime scope (create and disposal)

        #region resolving services

        /// <summary>
        /// Every resolve call forwards to the root scope; before RegistrationComplete that field is
        /// null, and the call throws NullReferenceException.
        /// </summary>
        public T Resolve<T>(object key = null) => _lifetimeScopeService.Resolve<T>(key);

        public object Resolve(Type type, object key = null) => _lifetimeScopeService.Resolve(type, key);

        /// <summary>
        /// Resolves by the registered type name with arguments; the lookup is done by the root
        /// scope.
        /// </summary>
        public object Resolve(string registeredTypeName, object[] args) => _lifetimeScopeService.Resolve(registeredTypeName, args);

        /// <summary>
        /// Answers from the root scope's registrations, so it has the same requirement that
        /// RegistrationComplete has run.
        /// </summary>
        public bool IsResolvable<T>(object key = null) => _lifetimeScopeService.IsResolvable<T>(key);

        public bool IsResolvable(Type type, object key = null) => _lifetimeScopeService.IsResolvable(type, key);

        #endregion resolving services


        #region dispose

        /// <summary>
        /// SuppressFinalize is called after the managed cleanup in Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns at once. _isDisposed is set even when disposing is false, in which
        /// case no scope or container is touched.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
            {
                List<ITypeResolverService> nestedLifetimeScopesToDispose;
                lock (_nestedLifetimeScopeLocker)
                {
                    // Works on a copy because each scope's Dispose raises LifetimeScopeDisposing,
                    // whose handler removes that scope from _nestedLifetimeScopes while the loop
                    // is running.
                    nestedLifetimeScopesToDispose = _nestedLifetimeScopes.ToList();
                }

                // Scopes are disposed outside the lock; their handlers take the same lock to
                // remove themselves.
                foreach (var nestedLifetimeScopeService in nestedLifetimeScopesToDispose)
                {
                    nestedLifetimeScopeService.Dispose();
                }
                lock (_nestedLifetimeScopeLocker)
                {
                    // Cleared afterwards so that no entry is left for a scope whose handler did
                    // not remove it.
                    _nestedLifetimeScopes.Clear();
                }

                _lifetimeScopeService?.Dispose();
                // The container is disposed last, after the scopes that were begun from it.
                _autofacRegistrationContainer?.Dispose();
            }

            _isDisposed = true;
        }
        #endregion dispose

        /// <summary>
        /// Registers this service as ITypeRegistrationService, and LifetimeScopeService for three
        /// scope interfaces with a fixed name argument. Because these Try methods are virtual, an
        /// override in a derived class runs here before that class's constructor body.
        /// </summary>
        private void RegisterDefaultsAsLifetimeScope()
        {
            // Made externally owned so that disposing the container does not dispose this service,
            // which owns the container.
            this.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(this);
            // Each interface gets its own registration with a different label for the "name"
            // constructor parameter, so a scope resolved through one interface does not share an
            // instance with the others.
            this.TryRegisterTypeWithParametersAsLifetimeScope<ICreateLifetimeScopeService, LifetimeScopeService>(new[] { TypeRegistrationParameter.Create("name", "Automatic Injection ICreateLifetimeScopeService") });
            this.TryRegisterTypeWithParametersAsLifetimeScope<ILifetimeScopeService, LifetimeScopeService>(new[] { TypeRegistrationParameter.Create("name", "Automatic Injection ILifetimeScopeService") });
            this.TryRegisterTypeWithParametersAsLifetimeScope<ITypeResolverService, LifetimeScopeService>(new[] { TypeRegistrationParameter.Create("name", "Automatic Injection ITypeResolverService") });
        }

        /// <summary>
        /// Static, so it is created before the first instance is constructed and is available to
        /// the constructor's default registrations.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

    }
}
