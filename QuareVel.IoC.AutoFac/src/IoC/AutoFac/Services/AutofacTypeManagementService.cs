/*
 * Wraps one Autofac ContainerBuilder and the container built from it behind a single service that
 * registers types, builds the container, creates lifetime scope wrappers and resolves through a
 * root wrapper. Every TryRegister method takes _containerLocker, writes to the builder only while
 * no container exists, and turns any exception into a traced false. RegistrationComplete adds the
 * resolver self-registrations, builds the container once and creates the root wrapper, and from
 * then on every Resolve and IsResolvable call forwards to that root. Each wrapper is stored in a
 * dictionary keyed by its Autofac scope, so a component asking for a resolver gets the wrapper of
 * the scope it is resolved in. Wrappers are also stored in a list that Dispose walks before it
 * disposes the container.
 */
using Autofac;
using Autofac.Core;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

// ReSharper disable CheckNamespace
namespace QuareVel.IoC.AutoFac.Services
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Registration, root resolution and scope creation live in one class. Registration is allowed
    /// only until RegistrationComplete builds the container; resolution is allowed only after it.
    /// </summary>
    public class AutofacTypeManagementService : ITypeRegistrationService, ITypeResolverService, ICreateLifetimeScopeService
    {
        /// <summary>
        /// Set only by the Guid constructor and null otherwise. ResolveOrFactoryDefault uses it as
        /// a fallback key, and CreateLifetimeScope passes it on to every wrapper it creates.
        /// </summary>
        private Guid? _factoryDefaultSettingId;

        /// <summary>
        /// Collects every registration until RegistrationComplete calls Build on it. The
        /// TryRegister methods reach it under _containerLocker, while TryRegisterTypesFrom hands it
        /// to the caller directly.
        /// </summary>
        private readonly ContainerBuilder _autofacContainerBuilder;
        /// <summary>
        /// Guards the builder and the container field. It is also held while
        /// ExternallyOwnedSingletonChanged is raised, so handlers run inside it. A handler that
        /// calls a TryRegister method on the same thread re-enters the lock without blocking.
        /// </summary>
        private readonly object _containerLocker;
        /// <summary>
        /// This lock guards only _nestedLifetimeScopes. Container and builder access goes through
        /// _containerLocker.
        /// </summary>
        private readonly object _nestedLifetimeScopeLocker = new object();
        /// <summary>
        /// Global hook that receives this service and the new instance whenever a component
        /// registered here activates. Every OnActivating lambda reads this field when activation
        /// happens, not when it is registered, so a null value simply means nothing is called.
        /// </summary>
        private readonly Action<TypeResolutionEventArgs<object>> _activatingDelegate;

        /// <summary>
        /// Null until RegistrationComplete. While it is null, the registration methods write to the
        /// builder; once it is set, they leave the builder alone. CreateLifetimeScope refuses to
        /// run until it is set.
        /// </summary>
        private IContainer _autofacRegistrationContainer;
        /// <summary>
        /// Root wrapper created in RegistrationComplete. The Resolve and IsResolvable methods of
        /// this class forward to it. The externally owned registration methods resolve their
        /// singleton at once only when it is non-null.
        /// </summary>
        private ITypeResolverService _lifetimeScopeService;
        /// <summary>
        /// Holds every wrapper made by CreateLifetimeScope, the root included, until its disposing
        /// event removes it or Dispose clears the list. Changes to it are made under
        /// _nestedLifetimeScopeLocker.
        /// </summary>
        private readonly List<ITypeResolverService> _nestedLifetimeScopes;

        // Service for resolving a type is stored here
        private readonly Dictionary<ILifetimeScope, LifetimeScopeService> _typeResolverServices =
            new Dictionary<ILifetimeScope, LifetimeScopeService>();

        /// <summary>
        /// Set at the end of Dispose. After that, a second Dispose returns at once and
        /// CreateLifetimeScope returns null.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Raised by the externally owned and existing-instance registration methods with the
        /// instance they registered or resolved. Handlers run while _containerLocker is held.
        /// </summary>
        public event EventHandler<ExternallyOwnedSingletonChangedEventArgs> ExternallyOwnedSingletonChanged;

        /// <summary>
        /// Creates the builder, the lock objects and the list, sets up tracing and registers this
        /// service as ITypeRegistrationService. Both other constructors chain here before running
        /// their own body.
        /// </summary>
        public AutofacTypeManagementService()
        {
            _autofacContainerBuilder = new ContainerBuilder();
            // Created before RegisterDefaultsAsLifetimeScope runs, because that registration locks
            // on it. Locking on a null object throws, and the registration would then only report
            // false.
            _containerLocker = new object();

            // Must exist before RegistrationComplete, because the root wrapper created there is
            // added to it.
            _nestedLifetimeScopes = new List<ITypeResolverService>();

            // Trace.Listeners is process-wide, so every instance adds one more console listener.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            // AutoFlush is a static Trace setting, so every trace line in the process is flushed
            // as soon as it is written, not only lines from this class.
            Trace.AutoFlush = true;
            // Runs last, so the builder and the lock already exist. Autofac uses the last
            // registration of a service as its default. A later registration of
            // ITypeRegistrationService therefore replaces this one for plain resolves.
            RegisterDefaultsAsLifetimeScope();
        }

        /// <summary>
        /// Adds a factory default setting id on top of the parameterless setup. this() runs first,
        /// so the self-registration is already in the builder when the id is stored. That order
        /// does not matter, because the id is read only later, at resolve time and when scopes are
        /// created.
        /// </summary>
        public AutofacTypeManagementService(Guid factoryDefaultSettingId)
            : this()
        {
            _factoryDefaultSettingId = factoryDefaultSettingId;
        }
        /// <summary>
        /// Adds a global activating hook on top of the parameterless setup.
        /// </summary>
        public AutofacTypeManagementService(Action<TypeResolutionEventArgs<object>> activatingDelegate)
            : this()
        {
            // Assigned after this() has made the self-registration. That registration's
            // OnActivating lambda reads the field at activation, so this delegate also fires for
            // the self-registered service.
            _activatingDelegate = activatingDelegate;
        }

        #region ITypeRegistrationService

        /// <summary>
        /// Registers T2 as T1 with one instance per Autofac lifetime scope. Two resolves of T1
        /// through the same wrapper return the same object, and resolves through two different
        /// wrappers return two objects. The T2 : T1 constraint is checked by the compiler, so a
        /// pairing that does not fit cannot be passed.
        /// </summary>
        public virtual bool TryRegisterTypeAsLifetimeScope<T1, T2>(object key = null,
            Func<Type, ConstructorInfo[]> customConstructorWith = null) where T2 : T1
        {
            // customConstructorWith, when given, replaces Autofac's default constructor finder. It
            // receives the component type and returns the constructors Autofac may choose from; by
            // default those are the public ones.
            try
            {
                // Held across the null check and the builder call, so RegistrationComplete cannot
                // build the container between the two.
                lock (_containerLocker)
                {
                    // Once RegistrationComplete has built the container, the builder is left
                    // untouched, yet the method still returns true.
                    if (_autofacRegistrationContainer == null)
                    {
                        // Both branches register T2 as T1 with one instance per lifetime scope.
                        // The second branch only changes how constructors are found.
                        var registrationBuilder = 
                            customConstructorWith == null
                                ? _autofacContainerBuilder.RegisterType<T2>().As<T1>().OnActivating(e =>
                                    {
                                        // Only the global delegate runs in this overload, which
                                        // has no per-registration callbacks. Instance is the
                                        // object Autofac has just created, before it is handed to
                                        // the requester.
                                        _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                        {
                                            TypeResolverService = this,
                                            Instance = e.Instance
                                        });
                                    }).InstancePerLifetimeScope()
                                : _autofacContainerBuilder.RegisterType<T2>().FindConstructorsWith(customConstructorWith)
                                    .As<T1>().OnActivating(e =>
                                    {
                                        // Same hook as in the first branch. The constructor finder
                                        // only changes which constructor builds the instance, not
                                        // what happens once it exists.
                                        _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                        {
                                            TypeResolverService = this,
                                            Instance = e.Instance
                                        });
                                    }).InstancePerLifetimeScope();

                        // Keyed adds a keyed service next to the unkeyed As<T1>. The type
                        // therefore resolves both with and without the key.
                        if (key != null && registrationBuilder != null)
                            registrationBuilder.Keyed<T1>(key);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from Autofac is traced and reported as false instead of being
                // thrown.
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                // Covers every failure inside the try, including exceptions Autofac throws while
                // recording the registration.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Open generic counterpart. With t1 = typeof(IList&lt;&gt;) and t2 = typeof(List&lt;&gt;),
        /// a later resolve of IList&lt;int&gt; builds a List&lt;int&gt;, one per lifetime scope and
        /// per closed type. IsGenericType is true for open and closed generic types alike, so the
        /// check does not by itself demand an open definition.
        /// </summary>
        public virtual bool TryRegisterGenericTypeAsLifetimeScope(Type t1, Type t2, object key = null,
            Func<Type, ConstructorInfo[]> customConstructorWith = null)
        {
            try
            {
                // Both types must be generic; otherwise the exception is caught below and false is
                // returned. A null type also ends in the catch block and returns false.
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                // Taken only after the generic check has passed, so a pair that is not generic
                // fails without ever locking.
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // The open type is registered as a whole, and Autofac closes it for each
                        // requested type argument. IList<int> and IList<string> are therefore
                        // separate services with separate instances in each scope.
                        var registrationBuilder = 
                            customConstructorWith == null
                                ? _autofacContainerBuilder.RegisterGeneric(t2).As(t1).OnActivating(e =>
                                    {
                                        _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                        {
                                            TypeResolverService = this,
                                            Instance = e.Instance
                                        });
                                    }).InstancePerLifetimeScope()
                                : _autofacContainerBuilder.RegisterGeneric(t2).FindConstructorsWith(customConstructorWith)
                                    .As(t1).OnActivating(e =>
                                    {
                                        _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                        {
                                            TypeResolverService = this,
                                            Instance = e.Instance
                                        });
                                    }).InstancePerLifetimeScope();
                        // Adds the open service under the key as well. A closed form such as
                        // IList<int> is then found both with and without the key, and inside one
                        // scope both lookups share one instance because they come from one
                        // registration.
                        if (key != null && registrationBuilder != null)
                            registrationBuilder.Keyed(key, t1);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like TryRegisterTypeAsLifetimeScope, but adds per-registration activating and
        /// activated callbacks and supplies constructor values from typeRegistrationParameters.
        /// Each entry is checked against each parameter of the constructor Autofac considers for
        /// T2.
        /// </summary>
        public virtual bool TryRegisterTypeWithParametersAsLifetimeScope<T1, T2>(
            TypeRegistrationParameter[] typeRegistrationParameters, 
            object key = null,
            Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) 
            where T2 : T1
        {
            try
            {
                // The builder calls below run entirely under the lock. The callbacks and parameter
                // lambdas they capture run later, at resolve time, outside it.
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        //Register with specified parameters
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterType<T2>().As<T1>()
                            .OnActivating(e =>
                            {
                                // The global delegate runs before the per-registration callback,
                                // so the callback sees the instance after the global delegate has
                                // handled it.
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                                // Gets the same instance typed as T2, since this registration
                                // always activates a T2. The activated callback below runs later,
                                // once Autofac has finished the activation.
                                activatingCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<T2> { TypeResolverService = this, Instance = e.Instance }); })
                            .InstancePerLifetimeScope();

                        //Add 'Keyed'
                        if (key != null)
                            registrationBuilder.Keyed<T1>(key);

                        // A null or empty array leaves constructor selection to Autofac alone, and
                        // null entries are skipped. A parameter matches only when both the
                        // constructor parameter's type and its name equal the entry. When Lambda
                        // is missing or returns null, the fixed Value is used instead.
                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            // Example: an entry with Type typeof(string), Name "path" and Value
                            // "a" fills a constructor parameter declared as string path with "a".
                            // It does not match a parameter declared as string file, which Autofac
                            // must then supply in some other way.
                            var autofacParameterList = new List<Parameter>();
                            // Each closure holds the entry object itself, so its Type, Name,
                            // Lambda and Value are read again every time Autofac checks or fills a
                            // parameter. Lambda receives this service, not the scope doing the
                            // resolve.
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                                if (typeRegistrationParameter != null)
                                    autofacParameterList.Add(new ResolvedParameter(
                                                                 (pi, ctx) => pi?.ParameterType == typeRegistrationParameter.Type &&
                                                                              pi?.Name == typeRegistrationParameter.Name,
                                                                 (pi, ctx) =>
                                                                     typeRegistrationParameter.Lambda?.Invoke(this) ??
                                                                     typeRegistrationParameter.Value));
                            // WithParameters is called only when at least one non-null entry
                            // produced a parameter.
                            if (autofacParameterList.Any())
                                registrationBuilder.WithParameters(autofacParameterList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Open generic version of the parameter registration. The callbacks take object because
        /// the closed type is only decided at each resolve.
        /// </summary>
        public virtual bool TryRegisterGenericTypeWithParametersAsLifetimeScope(Type t1, Type t2, TypeRegistrationParameter[] typeRegistrationParameters, object key = null,
            Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null)
        {
            try
            {
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        //Register with specified parameters
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterGeneric(t2).As(t1).OnActivating(
                                e =>
                                {
                                    // The null-conditional access on e only avoids a null event
                                    // argument; the callbacks can still receive a null Instance.
                                    _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e?.Instance
                                    });
                                    // Runs after the global delegate for the same instance. Its
                                    // Instance is typed object, since the closed generic type
                                    // differs from resolve to resolve.
                                    activatingCallback?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e?.Instance
                                    });
                                })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }); })
                            .InstancePerLifetimeScope();

                        //Add 'Keyed'
                        if (key != null)
                            registrationBuilder.Keyed(key, t1);

                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            // Entries apply to every closed form. Example: with a constructor
                            // parameter of type T, an entry with Type typeof(string) matches when
                            // T is string and is ignored for an int closing.
                            var autofacParameterList = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                                if (typeRegistrationParameter != null)
                                    autofacParameterList.Add(new ResolvedParameter(
                                                                 (pi, ctx) => pi?.ParameterType == typeRegistrationParameter.Type &&
                                                                              pi?.Name == typeRegistrationParameter.Name,
                                                                 (pi, ctx) =>
                                                                     typeRegistrationParameter.Lambda?.Invoke(this) ??
                                                                     typeRegistrationParameter.Value));
                            if (autofacParameterList.Any())
                                registrationBuilder.WithParameters(autofacParameterList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same parameter handling as the lifetime scope version, but SingleInstance makes one T2
        /// for the whole container, shared by every wrapper. The callbacks and any parameter Lambda
        /// therefore run once, when the first resolve builds the instance.
        /// </summary>
        public virtual bool TryRegisterTypeWithParametersAsSingleton<T1, T2>(
            TypeRegistrationParameter[] typeRegistrationParameters, 
            object key = null,
            Action<TypeResolutionEventArgs<T2>> activatingCallback = null,
            Action<TypeResolutionEventArgs<T2>> activatedCallback = null) 
            where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        //Register with specified parameters
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterType<T2>().As<T1>()
                            .OnActivating(e =>
                            {
                                // Fires in whichever wrapper resolves the singleton first. Later
                                // resolves from other wrappers reuse that object and do not fire
                                // it again.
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
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<T2> { TypeResolverService = this, Instance = e.Instance }); })
                            .SingleInstance();

                        //Add 'Keyed'
                        if (key != null)
                            registrationBuilder.Keyed<T1>(key);
                        // When a key is given, the keyed and the unkeyed service are one object,
                        // because both belong to this single registration.
                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var autofacParameterList = new List<Parameter>();
                            // A null entry is skipped, not treated as an error. An array made only
                            // of nulls leaves the registration without parameters.
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                                if (typeRegistrationParameter != null)
                                    autofacParameterList.Add(new ResolvedParameter(
                                                                 (pi, ctx) => pi?.ParameterType == typeRegistrationParameter.Type &&
                                                                              pi?.Name == typeRegistrationParameter.Name,
                                                                 (pi, ctx) =>
                                                                     typeRegistrationParameter.Lambda?.Invoke(this) ??
                                                                     typeRegistrationParameter.Value));
                            if (autofacParameterList.Any())
                                registrationBuilder.WithParameters(autofacParameterList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Open generic singleton: one instance per closed type for the whole container.
        /// IList&lt;int&gt; and IList&lt;string&gt; would each get their own single object.
        /// </summary>
        public virtual bool TryRegisterGenericTypeWithParametersAsSingleton(Type t1, Type t2, TypeRegistrationParameter[] typeRegistrationParameters, object key = null,
            Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null)
        {
            try
            {
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        //Register with specified parameters
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterGeneric(t2).As(t1).OnActivating(
                                e =>
                                {
                                    // Fires once for each closed type, when that closed singleton
                                    // is first built.
                                    _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e?.Instance
                                    });
                                    activatingCallback?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e?.Instance
                                    });
                                })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }); })
                            .SingleInstance();

                        //Add 'Keyed'
                        if (key != null)
                            registrationBuilder.Keyed(key, t1);
                        // Parameters are attached after Keyed. Order does not matter here, because
                        // keys, lifetime and parameters all end up on the same registration.
                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var autofacParameterList = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                                if (typeRegistrationParameter != null)
                                    autofacParameterList.Add(new ResolvedParameter(
                                                                 (pi, ctx) => pi?.ParameterType == typeRegistrationParameter.Type &&
                                                                              pi?.Name == typeRegistrationParameter.Name,
                                                                 (pi, ctx) =>
                                                                     typeRegistrationParameter.Lambda?.Invoke(this) ??
                                                                     typeRegistrationParameter.Value));
                            if (autofacParameterList.Any())
                                registrationBuilder.WithParameters(autofacParameterList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// InstancePerDependency builds a new T2 on every resolve of T1 and for every constructor
        /// that depends on T1, so both callbacks run once for each object created.
        /// </summary>
        public virtual bool TryRegisterTypeAsPerDependency<T1, T2>(object key = null,
            Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // With a key as well, every resolve, keyed or not, still creates a new
                        // object; the key only adds another way to ask for it.
                        var registrationBuilder = _autofacContainerBuilder.RegisterType<T2>().As<T1>().OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                                // Runs after the global delegate for each new instance.
                                // activatedCallback runs later, when Autofac reports the
                                // activation complete.
                                activatingCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<T2> { TypeResolverService = this, Instance = e.Instance }); })
                            .InstancePerDependency();

                        if (key != null)
                            registrationBuilder.Keyed<T1>(key);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Per-dependency registration with constructor parameters. Every resolve builds a new T2,
        /// so a parameter Lambda is called again for each one. Example: a Lambda returning
        /// Guid.NewGuid() gives each instance a different value, while a fixed Value gives all of
        /// them the same value.
        /// </summary>
        public virtual bool TryRegisterTypeWithParametersAsPerDependency<T1, T2>(
            TypeRegistrationParameter[] typeRegistrationParameters, object key = null,
            Action<TypeResolutionEventArgs<T2>> activatingCallback = null,
            Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        //Register with specified parameters
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterType<T2>().As<T1>()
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
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<T2> { TypeResolverService = this, Instance = e.Instance }); })
                            .InstancePerDependency();

                        //Add 'Keyed'
                        if (key != null)
                            registrationBuilder.Keyed<T1>(key);
                        // Without a usable entry, the registration stays a plain per-dependency
                        // one with Autofac choosing the constructor.
                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var autofacParameterList = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                                if (typeRegistrationParameter != null)
                                    autofacParameterList.Add(new ResolvedParameter(
                                                                 (pi, ctx) => pi?.ParameterType == typeRegistrationParameter.Type &&
                                                                              pi?.Name == typeRegistrationParameter.Name,
                                                                 (pi, ctx) =>
                                                                     typeRegistrationParameter.Lambda?.Invoke(this) ??
                                                                     typeRegistrationParameter.Value));
                            if (autofacParameterList.Any())
                                registrationBuilder.WithParameters(autofacParameterList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Open generic registration with a new instance on every resolve of any closed form.
        /// Unlike the lifetime scope counterpart, it takes callbacks but no constructor finder.
        /// </summary>
        public virtual bool TryRegisterGenericTypeAsPerDependency(Type t1, Type t2, object key = null,
            Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null)
        {
            try
            {
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        var registrationBuilder = _autofacContainerBuilder.RegisterGeneric(t2).As(t1).OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e?.Instance
                                });
                                // Called once for every object created, because nothing is shared
                                // under this lifetime.
                                activatingCallback?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e?.Instance
                                });
                            })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }); })
                            .InstancePerDependency();

                        // The key is added to the open service, so every closed form answers to it
                        // as well as without it.
                        if (key != null)
                            registrationBuilder.Keyed(key, t1);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the parameter array as its first argument, ahead of t1 and t2, unlike the other
        /// parameter overloads, so arguments here go in a different order.
        /// </summary>
        public virtual bool TryRegisterGenericTypeWithParametersAsPerDependency(TypeRegistrationParameter[] typeRegistrationParameters, Type t1, Type t2,
            object key = null, Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null)
        {
            try
            {
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        //Register with specified parameters
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterGeneric(t2).As(t1).OnActivating(
                                e =>
                                {
                                    // Same hook order as the other registrations: the global
                                    // delegate first, then activatingCallback, both with the
                                    // instance read through a null-conditional.
                                    _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e?.Instance
                                    });
                                    activatingCallback?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e?.Instance
                                    });
                                })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }); })
                            .InstancePerDependency();

                        //Add 'Keyed'
                        if (key != null)
                            registrationBuilder.Keyed(key, t1);

                        // Same entry matching as the other parameter overloads, applied to each
                        // new instance of each closed form.
                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var autofacParameterList = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                                if (typeRegistrationParameter != null)
                                    autofacParameterList.Add(new ResolvedParameter(
                                                                 (pi, ctx) => pi?.ParameterType == typeRegistrationParameter.Type &&
                                                                              pi?.Name == typeRegistrationParameter.Name,
                                                                 (pi, ctx) =>
                                                                     typeRegistrationParameter.Lambda?.Invoke(this) ??
                                                                     typeRegistrationParameter.Value));
                            if (autofacParameterList.Any())
                                registrationBuilder.WithParameters(autofacParameterList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Registers an object the caller has already built as T1. Unlike the existing-instance
        /// methods further down, it raises no event and resolves nothing when the container already
        /// exists.
        /// </summary>
        public virtual bool TryRegisterTypeWithInstance<T1>(T1 instance, object key = null) where T1 : class
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // RegisterInstance hands out the given object, and by default the
                        // container disposes it together with itself.
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterInstance(instance).As<T1>()
                            .OnActivating(e => _activatingDelegate?.Invoke(
                                new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }));
                        // With a key, the same object answers both the keyed and the unkeyed
                        // service.
                        if (key != null)
                            registrationBuilder.Keyed<T1>(key);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// One T2 for the whole container, created on the first resolve of T1 through any wrapper.
        /// The callbacks fire once, at that point.
        /// </summary>
        public virtual bool TryRegisterTypeAsSingleton<T1, T2>(
            Action<TypeResolutionEventArgs<T2>> activatingCallback = null, 
            Action<TypeResolutionEventArgs<T2>> activatedCallback = null) 
            where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // This overload takes no key, so only the unkeyed service exists.
                        _autofacContainerBuilder
                            .RegisterType<T2>().As<T1>()
                            .OnActivating(e =>
                            {
                                // The global delegate and the callback share the event's Instance,
                                // so changes either makes to the object are seen by the other and
                                // by the requester.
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
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<T2> { TypeResolverService = this, Instance = e.Instance }); })
                            .SingleInstance();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// One instance per closed type for the life of the container. There is no key parameter,
        /// so only the unkeyed open service is added.
        /// </summary>
        public virtual bool TryRegisterGenericTypeAsSingleton(Type t1, Type t2, Action<TypeResolutionEventArgs<object>> activatingCallback = null,
            Action<TypeResolutionEventArgs<object>> activatedCallback = null)
        {
            try
            {
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        _autofacContainerBuilder.RegisterGeneric(t2).As(t1).OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e?.Instance
                                });
                                activatingCallback?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e?.Instance
                                });
                            })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }); })
                            .SingleInstance();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The dependent item's lifespan will be manually controlled by the owner
        /// </summary>
        public virtual bool TryRegisterTypeAsSingletonExternallyOwned<T1, T2>() where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        // ExternallyOwned keeps the container from disposing the singleton; the
                        // owner controls its lifetime.
                        _autofacContainerBuilder
                            .RegisterType<T2>().As<T1>()
                            .OnActivating(e => _activatingDelegate?.Invoke(
                                new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e.Instance }))
                            .SingleInstance().ExternallyOwned();
                    }

                    // Once the container is built, the singleton is resolved at once so that
                    // subscribers get the instance through ExternallyOwnedSingletonChanged. The
                    // event is raised even when the builder was skipped because the container was
                    // already built.
                    if (_lifetimeScopeService != null)
                    {
                        // Goes through the root wrapper. Because the builder was skipped, this
                        // returns whatever T1 the built container already had. If T1 was never
                        // registered before the build, the resolve throws and the method returns
                        // false.
                        var singletonInstance = Resolve<T1>();
                        // Handlers receive the resolved instance while _containerLocker is still
                        // held.
                        ExternallyOwnedSingletonChanged?.Invoke(this,
                            new ExternallyOwnedSingletonChangedEventArgs {NewInstance = singletonInstance});
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The dependent item's lifespan will be manually controlled by the owner
        /// </summary>
        public virtual bool TryRegisterGenericTypeAsSingletonExternallyOwned(Type t1, Type t2)
        {
            try
            {
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        _autofacContainerBuilder.RegisterGeneric(t2).As(t1).OnActivating(e => _activatingDelegate?.Invoke(
                                new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }))
                            .SingleInstance().ExternallyOwned();
                    }

                    // This resolves t1 as passed once the container is built. For an open generic
                    // type Autofac has no closed service to build, so nothing is resolved.
                    if (_lifetimeScopeService != null && !t1.ContainsGenericParameters)
                    {
                        // Resolves the closed t1 through the root wrapper. A failure there is
                        // caught below and reported as false, and no event is raised.
                        var singletonInstance = Resolve(t1);
                        ExternallyOwnedSingletonChanged?.Invoke(this,
                            new ExternallyOwnedSingletonChangedEventArgs {NewInstance = singletonInstance});
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Registers an object the caller already holds and announces it. A lambda registration
        /// keeps Autofac's per-dependency default, so every resolve calls the lambda again and runs
        /// the activating hook again for the same object.
        /// </summary>
        public virtual bool TryRegisterExistingSingletonInstance<T1>(T1 singleton) where T1 : class
        {
            // A null singleton is rejected before locking, and no event is raised for it.
            if (singleton == null)
                return false;
            try
            {
                lock (_containerLocker)
                {
                    // Registering through a lambda with ExternallyOwned returns the same object
                    // every time and leaves disposal to its owner.
                    if (_autofacRegistrationContainer == null)
                        _autofacContainerBuilder.Register(c => singleton).As<T1>()
                            .OnActivating(e => _activatingDelegate?.Invoke(
                                new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e.Instance })).ExternallyOwned();
                    // The event is raised under the container lock, whether or not the
                    // registration happened.
                    ExternallyOwnedSingletonChanged?.Invoke(this,
                        new ExternallyOwnedSingletonChangedEventArgs {NewInstance = singleton});
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does the same as TryRegisterExistingSingletonInstance: the same lambda registration, the
        /// same ExternallyOwned marker and the same event. The only difference is that the
        /// activating argument is read through a null-conditional.
        /// </summary>
        public virtual bool TryRegisterExistingSingletonInstanceExternallyOwned<T1>(T1 singleton) where T1 : class
        {
            if (singleton == null)
                return false;
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                        _autofacContainerBuilder.Register(c => singleton).As<T1>()
                            .OnActivating(e => _activatingDelegate?.Invoke(
                                new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance })).ExternallyOwned();
                    // Raised before and after the build alike. After the build the instance is
                    // only announced and is not added to the container.
                    ExternallyOwnedSingletonChanged?.Invoke(this,
                        new ExternallyOwnedSingletonChangedEventArgs {NewInstance = singleton});
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// InstancePerRequest shares one T2 inside an Autofac scope that carries the request tag,
        /// and Autofac fails the resolve anywhere else. The scopes begun by CreateLifetimeScope
        /// carry no request tag.
        /// </summary>
        public virtual bool TryRegisterTypeAsPerRequest<T1, T2>(object key = null, 
            Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null)
            where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        var registrationBuilder = _autofacContainerBuilder.RegisterType<T2>()
                            .As<T1>()
                            .OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                                // Fires once for each request scope that builds a T2, after the
                                // global delegate.
                                activatingCallback?.Invoke(new TypeResolutionEventArgs<T2>
                                {
                                    TypeResolverService = this,
                                    Instance = e.Instance
                                });
                            })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<T2> { TypeResolverService = this, Instance = e.Instance }); })
                            .InstancePerRequest();
                        // Keyed and unkeyed lookups inside one request scope return the same
                        // instance, since they share this registration.
                        if (key != null)
                            registrationBuilder.Keyed<T1>(key);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Open generic per-request registration: one instance per closed type inside each
        /// request-tagged scope.
        /// </summary>
        public virtual bool TryRegisterGenericTypeAsPerRequest(Type t1, Type t2, object key = null, 
            Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null)
        {
            try
            {
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        var registrationBuilder = _autofacContainerBuilder.RegisterGeneric(t2).As(t1).OnActivating(e =>
                            {
                                _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e?.Instance
                                });
                                activatingCallback?.Invoke(new TypeResolutionEventArgs<object>
                                {
                                    TypeResolverService = this,
                                    Instance = e?.Instance
                                });
                            })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }); })
                            .InstancePerRequest();
                        if (key != null)
                            registrationBuilder.Keyed(key, t1);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Per-request version of the parameter registration. Unlike most registration methods here
        /// it is not virtual, so a subclass cannot override it.
        /// </summary>
        public bool TryRegisterTypeWithParametersAsPerRequest<T1, T2>(
            TypeRegistrationParameter[] typeRegistrationParameters, 
            object key = null,
            Action<TypeResolutionEventArgs<T2>> activatingCallback = null,
            Action<TypeResolutionEventArgs<T2>> activatedCallback = null)
            where T2 : T1
        {
            try
            {
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        //Register with specified parameters
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterType<T2>().As<T1>()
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
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<T2> { TypeResolverService = this, Instance = e.Instance }); })
                            .InstancePerRequest();

                        //Add 'Keyed'
                        if (key != null)
                            registrationBuilder.Keyed<T1>(key);
                        // Same entry matching as the other parameter overloads. A Lambda runs once
                        // for each request scope that builds an instance.
                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var autofacParameterList = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                                if (typeRegistrationParameter != null)
                                    autofacParameterList.Add(new ResolvedParameter(
                                                                 (pi, ctx) => pi?.ParameterType == typeRegistrationParameter.Type &&
                                                                              pi?.Name == typeRegistrationParameter.Name,
                                                                 (pi, ctx) =>
                                                                     typeRegistrationParameter.Lambda?.Invoke(this) ??
                                                                     typeRegistrationParameter.Value));
                            if (autofacParameterList.Any())
                                registrationBuilder.WithParameters(autofacParameterList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Open generic per-request registration with parameters. Like its non-generic counterpart,
        /// it is not virtual.
        /// </summary>
        public bool TryRegisterGenericTypeWithParametersAsPerRequest(Type t1, Type t2, TypeRegistrationParameter[] typeRegistrationParameters, object key = null, 
            Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null)
        {
            try
            {
                if (!t1.IsGenericType || !t2.IsGenericType)
                    throw new ApplicationException(
                        "Tried to register a generic type but the given generic type parameter is not actually a generic type");
                lock (_containerLocker)
                {
                    if (_autofacRegistrationContainer == null)
                    {
                        //Register with specified parameters
                        var registrationBuilder = _autofacContainerBuilder
                            .RegisterGeneric(t2).As(t1).OnActivating(
                                e =>
                                {
                                    _activatingDelegate?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e?.Instance
                                    });
                                    activatingCallback?.Invoke(new TypeResolutionEventArgs<object>
                                    {
                                        TypeResolverService = this,
                                        Instance = e?.Instance
                                    });
                                })
                            .OnActivated(e => { activatedCallback?.Invoke(new TypeResolutionEventArgs<object> { TypeResolverService = this, Instance = e?.Instance }); })
                            .InstancePerRequest();

                        //Add 'Keyed'
                        if (key != null)
                            registrationBuilder.Keyed(key, t1);
                        // Entries are matched against each closed form's constructor, so a typed
                        // entry fits only the closings whose parameter type equals it.
                        if (typeRegistrationParameters != null && typeRegistrationParameters.Any())
                        {
                            var autofacParameterList = new List<Parameter>();
                            foreach (var typeRegistrationParameter in typeRegistrationParameters)
                                if (typeRegistrationParameter != null)
                                    autofacParameterList.Add(new ResolvedParameter(
                                                                 (pi, ctx) => pi?.ParameterType == typeRegistrationParameter.Type &&
                                                                              pi?.Name == typeRegistrationParameter.Name,
                                                                 (pi, ctx) =>
                                                                     typeRegistrationParameter.Lambda?.Invoke(this) ??
                                                                     typeRegistrationParameter.Value));
                            if (autofacParameterList.Any())
                                registrationBuilder.WithParameters(autofacParameterList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives callers the whole ContainerBuilder API, for example modules or lambda
        /// registrations, in one call.
        /// </summary>
        public virtual bool TryRegisterTypesFrom(Action<ContainerBuilder> registrationAction)
        {
            // A null action returns false without tracing anything.
            if (registrationAction == null)
                return false;
            try
            {
                // The action gets the raw builder with no lock and no check for a built container,
                // so anything it adds after RegistrationComplete never reaches the container.
                // Exceptions it throws are traced and turned into false.
                registrationAction.Invoke(_autofacContainerBuilder);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure during type registration.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes registration and returns the root resolver. It must run after all registrations
        /// and before any Resolve, IsResolvable or CreateLifetimeScope call. Autofac lets a builder
        /// build only once, so a second call fails in Build and rethrows.
        /// </summary>
        public virtual ITypeResolverService RegistrationComplete()
        {
            // The builder is assigned in the constructor, so this branch is defensive. In that
            // case null is returned instead of a resolver.
            if (_autofacContainerBuilder == null)
            {
                Trace.WriteLine("There is no ContainerBuilder to build a container available");
                return null;
            }
            try
            {
                Trace.WriteLine("Start building IoC container...");
                lock (_containerLocker)
                {
                    // These three registrations must be added before Build, because the builder
                    // cannot take registrations afterwards. Each one hands the wrapper of the
                    // scope doing the resolving to the component that asks for it, not the root
                    // wrapper.
                    _autofacContainerBuilder.Register(c => GetScopedLifetimeScopeService(c))
                        .As<ICreateLifetimeScopeService>();
                    // These lambda registrations set no lifetime, so each resolve runs the lookup
                    // again. The dictionary keeps the answer the same wrapper for the same Autofac
                    // scope.
                    _autofacContainerBuilder.Register(c => GetScopedLifetimeScopeService(c))
                        .As<ILifetimeScopeService>();
                    _autofacContainerBuilder.Register(c => GetScopedLifetimeScopeService(c))
                        .As<ITypeResolverService>();

                    // Build is called once under the lock. From here on every TryRegister method
                    // skips the builder because the container field is set.
                    _autofacRegistrationContainer = _autofacContainerBuilder.Build();
                    // The root wrapper is created through the same path as any other scope. It is
                    // therefore also added to the tracked nested scopes and disposed together with
                    // them.
                    _lifetimeScopeService = CreateLifetimeScope("R O O T");
                }
                // Written only after the lock has been released and the root wrapper exists.
                Trace.WriteLine("Completed building IoC container");
                // The same root object that every Resolve and IsResolvable method of this class
                // forwards to.
                return _lifetimeScopeService;
            }
            catch (Exception ex)
            {
                // Unlike registration, a build failure is traced and then rethrown, so callers
                // never get a half-built resolver.
                Trace.WriteLine(ex.Message + Environment.NewLine + "Failure while building IoC container");
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }
        #endregion

        #region ICreateLifetimeScopeService

        /// <summary>
        /// Called by the resolver registrations with the context of the resolve in progress.
        /// Example: a component resolved through the root wrapper asks for ITypeResolverService. c
        /// resolves ILifetimeScope to the root's Autofac scope, which RegistrationComplete put in
        /// the dictionary, so the root wrapper is returned.
        /// </summary>
        private LifetimeScopeService GetScopedLifetimeScopeService(IComponentContext c)
        {
            // The current Autofac scope is the lookup key. Reusing the stored wrapper keeps one
            // LifetimeScopeService per Autofac scope.
            var autofacLifetimeScope = c?.Resolve<ILifetimeScope>();
            // Stays null unless the lookup finds a wrapper, and it is returned only in that case.
            LifetimeScopeService lifetimeScopeService = default;
            // The dictionary itself is the lock object, the same one CreateLifetimeScope takes
            // before adding. A lookup and an insert for one scope therefore cannot interleave
            // across threads. The nested lock inside CreateLifetimeScope is taken on the same
            // thread and re-enters without blocking.
            lock (_typeResolverServices)
            {
                // When c is null, no scope is known and the lookup is skipped. CreateLifetimeScope
                // then begins a new child of the container instead of wrapping one.
                if (autofacLifetimeScope != null)
                    if (_typeResolverServices?.TryGetValue(autofacLifetimeScope, out lifetimeScopeService) ?? false)
                        return lifetimeScopeService;
                // This is reached only for an Autofac scope that has no wrapper yet, for example one
                // begun by Autofac itself. That scope is wrapped as it is rather than starting a new
                // child.
                return CreateLifetimeScope("Autofac created lifetimescope.", autofacLifetimeScope);
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so it reflects scopes created and disposed
        /// later.
        /// </summary>
        public IEnumerable<ITypeResolverService> NestedLifetimeScopes => _nestedLifetimeScopes;

        /// <summary>
        /// Always begins a new child of the container. Scopes made here are siblings of the root
        /// wrapper, not children of it.
        /// </summary>
        public ITypeResolverService CreateLifetimeScope(string name)
        {
            return CreateLifetimeScope(name, null);
        }

        /// <summary>
        /// Shared by the public overload, RegistrationComplete and the scope lookup. A null scope
        /// means a new one is begun; a given scope is wrapped as it is.
        /// </summary>
        private LifetimeScopeService CreateLifetimeScope(string name, ILifetimeScope newAutofacLifetimeScope)
        {
            // Scopes can only be created from a built container, so calling this before
            // RegistrationComplete throws instead of returning null.
            if (_autofacRegistrationContainer == null)
                throw new InvalidOperationException("The registration service hasn't completed its registration. Please use RegistrationComplete before creating new lifetime scopes.");
            // After disposal, null is returned rather than an exception. Callers must be ready for
            // a null scope.
            if (_isDisposed)
                return null;
            // BeginLifetimeScope is called on the container, so the new scope's parent is the
            // container itself, never an existing wrapper's scope.
            if (newAutofacLifetimeScope == null)
                newAutofacLifetimeScope = _autofacRegistrationContainer.BeginLifetimeScope();
            // The wrapper receives the shared dictionary and the factory default setting id
            // together with its Autofac scope and name.
            var newLifetimeScopeService = new LifetimeScopeService(newAutofacLifetimeScope, name, _typeResolverServices, _factoryDefaultSettingId);
            // Dictionary.Add throws on a duplicate key, so the same Autofac scope must never be
            // wrapped twice. GetScopedLifetimeScopeService looks it up first for that reason.
            lock (_typeResolverServices)
            {
                _typeResolverServices?.Add(newAutofacLifetimeScope, newLifetimeScopeService);
            }
            // Subscribing here lets a scope take itself out of the tracked list when it is
            // disposed on its own, so the list does not keep disposed scopes.
            newLifetimeScopeService.LifetimeScopeDisposing += OnNestedLifetimeScopeDisposing;
            // Added only after the handler is attached, so no wrapper is ever in the list without
            // its disposing handler.
            lock (_nestedLifetimeScopeLocker)
            {
                _nestedLifetimeScopes.Add(newLifetimeScopeService);
            }
            return newLifetimeScopeService;
        }

        /// <summary>
        /// Runs on the thread that is disposing the wrapper, when that wrapper raises its disposing
        /// event.
        /// </summary>
        private void OnNestedLifetimeScopeDisposing(object sender, EventArgs e)
        {
            // Senders of any other type are ignored.
            var lifetimeScopeService = sender as LifetimeScopeService;
            if (lifetimeScopeService == null)
                return;
            // The handler is unsubscribed before the removal so that a second disposing
            // notification from the same scope does nothing more.
            lifetimeScopeService.LifetimeScopeDisposing -= OnNestedLifetimeScopeDisposing;
            lock (_nestedLifetimeScopeLocker)
            {
                // Remove simply returns false if Dispose has already cleared the list.
                _nestedLifetimeScopes.Remove(lifetimeScopeService);
            }
        }

        #endregion

        #region ITypeResolverService

        /// <summary>
        /// All resolution goes through the root scope wrapper, which exists only after
        /// RegistrationComplete.
        /// </summary>
        public T Resolve<T>(object key = null)
        {
            return _lifetimeScopeService.Resolve<T>(key);
        }

        /// <summary>
        /// Lookup runs in this order: the given key, then the factory default setting id used as a
        /// key if one was supplied, then the unkeyed registration. For example, if key "A" is not
        /// registered and the id is registered, the id's registration is returned.
        /// </summary>
        public T ResolveOrFactoryDefault<T>(object key)
        {
            // With a null key, this checks the unkeyed registration and returns it at once.
            if (IsResolvable<T>(key))
                return Resolve<T>(key);
            // The Guid is boxed and used as an ordinary key. It matches only registrations whose
            // key equals that Guid value.
            if (_factoryDefaultSettingId.HasValue && IsResolvable<T>(_factoryDefaultSettingId.Value))
                return Resolve<T>(_factoryDefaultSettingId.Value);
            // Last resort. If T has no unkeyed registration either, the root wrapper's resolve
            // fails and the exception reaches the caller.
            return Resolve<T>();
        }

        /// <summary>
        /// Forwards type and key unchanged to the root wrapper, which decides how a failure is
        /// reported.
        /// </summary>
        public object Resolve(Type type, object key = null)
        {
            return _lifetimeScopeService.Resolve(type, key);
        }

        /// <summary>
        /// Forwards the name and the constructor arguments unchanged to the root wrapper.
        /// </summary>
        public object Resolve(string registeredTypeName, object[] args)
        {
            return _lifetimeScopeService.Resolve(registeredTypeName, args);
        }

        /// <summary>
        /// Answers whether the root wrapper's scope has a registration for T under the given key,
        /// or without a key when key is null.
        /// </summary>
        public bool IsResolvable<T>(object key = null)
        {
            return _lifetimeScopeService.IsResolvable<T>(key);
        }

        public bool IsResolvable(Type type, object key = null)
        {
            return _lifetimeScopeService.IsResolvable(type, key);
        }

        #endregion

        /// <summary>
        /// Public entry to teardown. It disposes every tracked wrapper, then the root wrapper, then
        /// the container.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;
            // Only this branch touches managed objects; with false, only the flag is set.
            if (disposing)
            {
                List<ITypeResolverService> nestedLifetimeScopes;
                lock (_nestedLifetimeScopeLocker)
                {
                    // The list is copied before disposing. Each Dispose raises
                    // LifetimeScopeDisposing, and that handler removes the scope from
                    // _nestedLifetimeScopes. Looping over the live list would change it during
                    // enumeration.
                    nestedLifetimeScopes = _nestedLifetimeScopes.ToList();
                }

                foreach (var nestedLifetimeScope in nestedLifetimeScopes)
                {
                    // This runs outside the lock, because the disposing handler takes
                    // _nestedLifetimeScopeLocker itself.
                    nestedLifetimeScope?.Dispose();
                }
                lock (_nestedLifetimeScopeLocker)
                {
                    // Clearing covers any scope that was not removed through its disposing event.
                    _nestedLifetimeScopes.Clear();
                }

                // The root wrapper is disposed before the container, because its Autofac scope was
                // begun from that container.
                _lifetimeScopeService?.Dispose();
                // The container goes last, after every scope begun from it has been disposed.
                _autofacRegistrationContainer?.Dispose();
            }
            // The flag is set even when disposing is false. CreateLifetimeScope and a second
            // Dispose both check it.
            _isDisposed = true;
        }

        /// <summary>
        /// Called from the parameterless constructor, which every other constructor chains to, so
        /// each instance can later resolve ITypeRegistrationService to itself. No handler can have
        /// subscribed yet, so the event raised during this registration reaches no one.
        /// </summary>
        private void RegisterDefaultsAsLifetimeScope()
        {
            // The service registers itself as an externally owned ITypeRegistrationService, so the
            // container never disposes it.
            TryRegisterExistingSingletonInstance<ITypeRegistrationService>(this);
        }
    }
}
