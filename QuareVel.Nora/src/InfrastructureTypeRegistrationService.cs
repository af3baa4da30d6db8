/*
 * Adapts the kernel container contract to the older Infrastructure.IoC contract.
 * InfrastructureTypeRegistrationService forwards each registration call to the wrapped kernel
 * service, converting parameter arrays and activation callbacks on the way;
 * InfrastructureTypeResolverService wraps each kernel resolver or lifetime scope it hands out.
 * Converted callbacks and lambda parameters wrap the kernel resolver they receive in a new
 * InfrastructureTypeResolverService at call time, so code written for the older contract gets a
 * resolver of that contract. Neither class holds state beyond its one wrapped service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuareVel.Infrastructure.Annotations;
using InfrastructureIoC = QuareVel.Infrastructure.IoC;
using KernelIoC = QuareVel.IoC.Contracts;

namespace QuareVel.Nora
{
    /// <summary>
    /// Lets the registrations written against the older kernel container contracts
    /// (QuareVel.Infrastructure.IoC) register into the application's container, so that NoRa runs
    /// one container for all its parts.
    /// </summary>
    public class InfrastructureTypeRegistrationService : InfrastructureIoC.Contracts.Services.ITypeRegistrationService
    {
        /// <summary>
        /// The one container every call reaches; set once in the constructor.
        /// </summary>
        private readonly KernelIoC.Services.ITypeRegistrationService _typeRegistrationService;

        public InfrastructureTypeRegistrationService([NotNull] KernelIoC.Services.ITypeRegistrationService typeRegistrationService)
        {
            // A null service fails here rather than at the first registration.
            _typeRegistrationService = typeRegistrationService ?? throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        public event EventHandler<InfrastructureIoC.Model.ExternallyOwnedSingletonChangedEventArgs> ExternallyOwnedSingletonChanged;

        /// <summary>
        /// Builds an assembly-qualified name: typeName "Ns.Service" with assemblyName "Ns" gives
        /// "Ns.Service, Ns". Type.GetType returns null when that type cannot be found; the
        /// &amp;&amp; then skips registration, type stays null and the result is false. A found
        /// type is registered as its own service.
        /// </summary>
        public bool TryRegisterTypeAsLifetimeScope(string assemblyName, string typeName, out Type type)
        {
            type = Type.GetType(typeName + ", " + assemblyName);
            return type != null && _typeRegistrationService.TryRegisterGenericTypeAsLifetimeScope(type, type);
        }

        /// <summary>
        /// Passes key and customConstructorWith on unchanged; no conversion is needed here.
        /// </summary>
        public bool TryRegisterTypeAsLifetimeScope<T1, T2>(object key = null, Func<Type, ConstructorInfo[]> customConstructorWith = null) where T2 : T1
            => _typeRegistrationService.TryRegisterTypeAsLifetimeScope<T1, T2>(key, customConstructorWith);

        /// <summary>
        /// Parameters and both callbacks are converted to the kernel types; a null array or
        /// callback stays null.
        /// </summary>
        public bool TryRegisterTypeWithParametersAsLifetimeScope<T1, T2>(InfrastructureIoC.Model.TypeRegistrationParameter[] typeRegistrationParameters, object key = null,
            Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatingCallback = null, Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1
            => _typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<T1, T2>(Convert(typeRegistrationParameters), key, Convert(activatingCallback), Convert(activatedCallback));

        public bool TryRegisterTypeWithParametersAsSingleton<T1, T2>(InfrastructureIoC.Model.TypeRegistrationParameter[] typeRegistrationParameters, object key = null,
            Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatingCallback = null, Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1
            => _typeRegistrationService.TryRegisterTypeWithParametersAsSingleton<T1, T2>(Convert(typeRegistrationParameters), key, Convert(activatingCallback), Convert(activatedCallback));

        public bool TryRegisterTypeAsPerDependency<T1, T2>(object key = null) where T2 : T1
            => _typeRegistrationService.TryRegisterTypeAsPerDependency<T1, T2>(key);

        public bool TryRegisterTypeWithInstance<T1>(T1 instance, object key = null) where T1 : class
            => _typeRegistrationService.TryRegisterTypeWithInstance(instance, key);

        /// <summary>
        /// The older contract offers no key here, so none is passed on.
        /// </summary>
        public bool TryRegisterTypeAsSingleton<T1, T2>(Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatingCallback = null,
            Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1
            => _typeRegistrationService.TryRegisterTypeAsSingleton<T1, T2>(Convert(activatingCallback), Convert(activatedCallback));

        public bool TryRegisterTypeAsSingletonExternallyOwned<T1, T2>() where T2 : T1
            => _typeRegistrationService.TryRegisterTypeAsSingletonExternallyOwned<T1, T2>();

        public bool TryRegisterExistingSingletonInstance<T1>(T1 singleton) where T1 : class
            => _typeRegistrationService.TryRegisterExistingSingletonInstance(singleton);

        public bool TryRegisterExistingSingletonInstanceExternallyOwned<T1>(T1 singleton) where T1 : class
            => _typeRegistrationService.TryRegisterExistingSingletonInstanceExternallyOwned(singleton);

        public bool TryRegisterTypeAsPerRequest<T1, T2>(object key = null, Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatingCallback = null,
            Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1
            => _typeRegistrationService.TryRegisterTypeAsPerRequest<T1, T2>(key, Convert(activatingCallback), Convert(activatedCallback));

        public bool TryRegisterTypeWithParametersAsPerRequest<T1, T2>(InfrastructureIoC.Model.TypeRegistrationParameter[] typeRegistrationParameters, object key = null,
            Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatingCallback = null, Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1
            => _typeRegistrationService.TryRegisterTypeWithParametersAsPerRequest<T1, T2>(Convert(typeRegistrationParameters), key, Convert(activatingCallback), Convert(activatedCallback));

        /// <summary>
        /// Registration completes on the application's container, which App completes itself.
        /// </summary>
        public InfrastructureIoC.Contracts.Services.ITypeResolverService RegistrationComplete()
            => new InfrastructureTypeResolverService(_typeRegistrationService.RegistrationComplete());

        private static Action<KernelIoC.Model.TypeResolutionEventArgs<T>> Convert<T>(Action<InfrastructureIoC.Model.TypeResolutionEventArgs<T>> callback)
        {
            // A null callback maps to null, not to a wrapper that does nothing.
            if (callback == null)
            {
                return null;
            }

            return args =>
            {
                // Wraps the kernel resolver anew on every call; the older-contract arguments live
                // only for this call.
                var infrastructureArgs = new InfrastructureIoC.Model.TypeResolutionEventArgs<T>
                {
                    TypeResolverService = new InfrastructureTypeResolverService(args.TypeResolverService), Instance = args.Instance
                };
                callback(infrastructureArgs);
                // Copies Instance back, so a callback that swaps the instance swaps it for the
                // kernel as well; without this the replacement would be lost.
                args.Instance = infrastructureArgs.Instance;
            };
        }

        /// <summary>
        /// Maps each parameter by its Type: without a Lambda it calls the kernel's
        /// Create&lt;T&gt;(name, value) closed over p.Type; with one it calls
        /// CreateLambda&lt;T&gt;. Both go through MakeGenericMethod and Invoke, so an exception
        /// inside arrives wrapped in TargetInvocationException. A null array yields null.
        /// </summary>
        private static KernelIoC.Model.TypeRegistrationParameter[] Convert(InfrastructureIoC.Model.TypeRegistrationParameter[] parameters)
        {
            return parameters?.Select(p => p.Lambda == null
                ? (KernelIoC.Model.TypeRegistrationParameter)CreateValueMethod.MakeGenericMethod(p.Type).Invoke(null, new[] { p.Name, p.Value })
                : (KernelIoC.Model.TypeRegistrationParameter)CreateLambdaMethod.MakeGenericMethod(p.Type).Invoke(null, new object[] { p.Name, p.Lambda })).ToArray();
        }

        /// <summary>
        /// Picks the Create overload whose second parameter is not generic, that is the value
        /// overload rather than the one taking a resolver function; Single throws during type
        /// initialization unless exactly one overload matches.
        /// </summary>
        private static readonly MethodInfo CreateValueMethod = typeof(KernelIoC.Model.TypeRegistrationParameter).GetMethods()
            .Single(m => m.Name == nameof(KernelIoC.Model.TypeRegistrationParameter.Create) && !m.GetParameters()[1].ParameterType.IsGenericType);

        /// <summary>
        /// CreateLambda is private and static, hence the NonPublic and Static flags; without them
        /// GetMethod returns null.
        /// </summary>
        private static readonly MethodInfo CreateLambdaMethod = typeof(InfrastructureTypeRegistrationService)
            .GetMethod(nameof(CreateLambda), BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// The class constraint means a value-type p.Type with a lambda makes MakeGenericMethod
        /// throw ArgumentException. The kernel resolver is wrapped on each call and the result cast
        /// to T, so a lambda returning another type throws InvalidCastException at resolution.
        /// </summary>
        private static KernelIoC.Model.TypeRegistrationParameter CreateLambda<T>(string name, Func<InfrastructureIoC.Contracts.Services.ITypeResolverService, object> lambda) where T : class
            => KernelIoC.Model.TypeRegistrationParameter.Create<T>(name, resolver => (T)lambda(new InfrastructureTypeResolverService(resolver)));
    }

    /// <summary>
    /// The application's container seen through the older kernel's resolver contract.
    /// </summary>
    public class InfrastructureTypeResolverService : InfrastructureIoC.Contracts.Services.ITypeResolverService
    {
        /// <summary>
        /// The wrapped resolver or lifetime scope; each wrapper holds exactly one.
        /// </summary>
        private readonly KernelIoC.Services.ITypeResolverService _typeResolverService;

        public InfrastructureTypeResolverService([NotNull] KernelIoC.Services.ITypeResolverService typeResolverService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        }

        /// <summary>
        /// Wraps lazily: each enumeration creates new wrappers, so two enumerations give distinct
        /// wrapper objects over the same scopes.
        /// </summary>
        public IEnumerable<InfrastructureIoC.Contracts.Services.ITypeResolverService> NestedLifetimeScopes
            => _typeResolverService.NestedLifetimeScopes.Select(s => new InfrastructureTypeResolverService(s));

        /// <summary>
        /// The new scope is wrapped too, so scopes created through this wrapper stay in the older
        /// contract.
        /// </summary>
        public InfrastructureIoC.Contracts.Services.ITypeResolverService CreateLifetimeScope(string name = null)
            => new InfrastructureTypeResolverService(_typeResolverService.CreateLifetimeScope(name));

        /// <summary>
        /// Resolution passes straight through; resolved objects are not wrapped.
        /// </summary>
        public T Resolve<T>(object key = null) => _typeResolverService.Resolve<T>(key);

        public object Resolve(Type type, object key = null) => _typeResolverService.Resolve(type, key);

        public object Resolve(string registeredTypeName, object[] args) => _typeResolverService.Resolve(registeredTypeName, args);

        public bool IsResolvable<T>(object key = null) => _typeResolverService.IsResolvable<T>(key);

        public bool IsResolvable(Type type, object key = null) => _typeResolverService.IsResolvable(type, key);

        /// <summary>
        /// Disposing the wrapper disposes the wrapped resolver, so a wrapper from
        /// CreateLifetimeScope ends that scope, and wrappers from NestedLifetimeScopes dispose
        /// their scopes the same way.
        /// </summary>
        public void Dispose() => _typeResolverService.Dispose();
    }
}
