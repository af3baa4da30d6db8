/*
 * Registers service-to-implementation mappings under four lifetimes (lifetime scope, singleton,
 * per dependency and per request) and also accepts existing instances, with each method returning
 * a bool. The generic methods tie the implementation to the service through the T2 : T1
 * constraint. Their Type-based twins take both types as Type values, so that pairing is not
 * checked at compile time. Optional keys, constructor parameters and activating or activated
 * callbacks adjust each registration. RegistrationComplete returns the resolver from which
 * instances are then obtained.
 */
using QuareVel.IoC.Contracts.Model;
using System;
using System.Reflection;

namespace QuareVel.IoC.Contracts.Services
{
    public interface ITypeRegistrationService
    {
        /// <summary>
        /// The handler receives the replacement object in NewInstance.
        /// </summary>
        event EventHandler<ExternallyOwnedSingletonChangedEventArgs> ExternallyOwnedSingletonChanged;
        /// <summary>
        /// customConstructorWith receives a Type and returns a ConstructorInfo array, so the caller
        /// supplies the constructors for that type.
        /// </summary>
        bool TryRegisterTypeAsLifetimeScope<T1, T2>(object key = null, Func<Type, ConstructorInfo[]> customConstructorWith = null) where T2 : T1;
        bool TryRegisterGenericTypeAsLifetimeScope(Type t1, Type t2, object key = null, Func<Type, ConstructorInfo[]> customConstructorWith = null);
        /// <summary>
        /// These callbacks receive TypeResolutionEventArgs&lt;T2&gt;, so Instance is typed as the
        /// implementation. The Type-based variants receive object instead.
        /// </summary>
        bool TryRegisterTypeWithParametersAsLifetimeScope<T1, T2>(TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1;
        bool TryRegisterGenericTypeWithParametersAsLifetimeScope(Type t1, Type t2, TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null);

        /// <summary>
        /// Each TypeRegistrationParameter supplies one named constructor argument as either a fixed
        /// value or a resolver-based lambda.
        /// </summary>
        bool TryRegisterTypeWithParametersAsSingleton<T1, T2>(TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1;
        bool TryRegisterGenericTypeWithParametersAsSingleton(Type t1, Type t2, TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null);
        /// <summary>
        /// Unlike the singleton overloads that take parameters, this one and its Type-based twin
        /// accept no key.
        /// </summary>
        bool TryRegisterTypeAsSingleton<T1, T2>(Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1;
        bool TryRegisterGenericTypeAsSingleton(Type t1, Type t2, Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null);

        /// <summary>
        /// The externally owned variants take neither a key nor callbacks.
        /// </summary>
        bool TryRegisterTypeAsSingletonExternallyOwned<T1, T2>() where T2 : T1;
        bool TryRegisterGenericTypeAsSingletonExternallyOwned(Type t1, Type t2);
        /// <summary>
        /// T1 : class restricts existing instances to reference types, so a struct cannot be
        /// registered this way.
        /// </summary>
        bool TryRegisterExistingSingletonInstance<T1>(T1 singleton) where T1 : class;
        bool TryRegisterExistingSingletonInstanceExternallyOwned<T1>(T1 singleton) where T1 : class;

        bool TryRegisterTypeAsPerDependency<T1, T2>(object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1;
        bool TryRegisterTypeWithParametersAsPerDependency<T1, T2>(TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1;
        bool TryRegisterGenericTypeAsPerDependency(Type t1, Type t2, object key = null, Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null);
        /// <summary>
        /// Here the TypeRegistrationParameter array comes before t1 and t2, unlike every other
        /// WithParameters method, so positional calls must follow this order.
        /// </summary>
        bool TryRegisterGenericTypeWithParametersAsPerDependency(TypeRegistrationParameter[] typeRegistrationParameters, Type t1, Type t2, object key = null, Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null);

        /// <summary>
        /// Unlike TryRegisterExistingSingletonInstance, this method accepts a key.
        /// </summary>
        bool TryRegisterTypeWithInstance<T1>(T1 instance, object key = null) where T1 : class;

        bool TryRegisterTypeAsPerRequest<T1, T2>(object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1;
        bool TryRegisterGenericTypeAsPerRequest(Type t1, Type t2, object key = null, Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null);
        bool TryRegisterTypeWithParametersAsPerRequest<T1, T2>(TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2 : T1;
        bool TryRegisterGenericTypeWithParametersAsPerRequest(Type t1, Type t2, TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<object>> activatingCallback = null, Action<TypeResolutionEventArgs<object>> activatedCallback = null);

        /// <summary>
        /// This interface has no resolve members, so resolution goes through the returned
        /// ITypeResolverService.
        /// </summary>
        ITypeResolverService RegistrationComplete();
    }
}
