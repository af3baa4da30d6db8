namespace QuareVel.Infrastructure.IoC.Contracts.Services {
    using System;
    using System.Reflection;
    using Model;


    /// <summary>
    /// In every generic method, T1 is the registered type and T2 the implementation; the constraint
    /// T2 : T1 enforces that T2 is assignable to T1.
    /// </summary>
    public interface ITypeRegistrationService
    {
        event EventHandler<ExternallyOwnedSingletonChangedEventArgs> ExternallyOwnedSingletonChanged;

        /// <summary>
        /// String-based variant naming assembly and type; the type found is returned through the
        /// out parameter.
        /// </summary>
        bool TryRegisterTypeAsLifetimeScope(string assemblyName, string typeName, out Type type);

        /// <summary>
        /// customConstructorWith maps a type to constructors, so the caller can choose which
        /// constructors are offered for T2.
        /// </summary>
        bool TryRegisterTypeAsLifetimeScope<T1, T2>(object key = null, Func<Type, ConstructorInfo[]> customConstructorWith = null) where T2: T1;

        /// <summary>
        /// The same parameter array and callback pair recur in the singleton and per-request
        /// variants.
        /// </summary>
        bool TryRegisterTypeWithParametersAsLifetimeScope<T1, T2>(TypeRegistrationParameter[] typeRegistrationParameters,
                                                                  object key = null,
                                                                  Action<TypeResolutionEventArgs<T2>> activatingCallback = null,
                                                                  Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2: T1;

        bool TryRegisterTypeWithParametersAsSingleton<T1, T2> (TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2: T1;

        bool TryRegisterTypeAsPerDependency<T1, T2>(object key = null) where T2 : T1;

        /// <summary>
        /// T1 is limited to reference types, so value-type instances cannot be registered here.
        /// </summary>
        bool TryRegisterTypeWithInstance<T1> (T1 instance, object key = null)
            where T1: class;

        bool TryRegisterTypeAsSingleton<T1, T2>(Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2: T1;

        /// <summary>
        /// Unlike the other singleton methods, this one takes no key and no callbacks.
        /// </summary>
        bool TryRegisterTypeAsSingletonExternallyOwned<T1, T2>() where T2: T1;

        bool TryRegisterExistingSingletonInstance<T1>(T1 singleton) where T1: class;

        /// <summary>
        /// Registers the already existing singleton instance <paramref name="singleton"/> as externally owned. Giving the ownership for lifetime control to caller.
        /// And the external caller may change is singleton assignment at any time.
        /// </summary>
        /// <param name="singleton">The singleton instance to be registered</param>
        /// <typeparam name="T1">The type to register.</typeparam>
        /// <returns>
        /// Returns <c>true</c> if the registration was successful or <c>false</c> if either the registration was not successful or 
        /// it was modifying existing registration failed.
        /// </returns>
        /// <remarks>
        /// The event <see cref="ITypeRegistrationService.ExternallyOwnedSingletonChanged"/> is raised when a change of externally
        /// owned singleton instance is done.
        /// </remarks>
        bool TryRegisterExistingSingletonInstanceExternallyOwned<T1>(T1 singleton) where T1: class;

        bool TryRegisterTypeAsPerRequest<T1, T2>(object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2: T1;

        bool TryRegisterTypeWithParametersAsPerRequest<T1, T2> (TypeRegistrationParameter[] typeRegistrationParameters, object key = null, Action<TypeResolutionEventArgs<T2>> activatingCallback = null, Action<TypeResolutionEventArgs<T2>> activatedCallback = null) where T2: T1;

        /// <summary>
        /// Completes registration and returns a new type resolver using all registered types.
        /// The type registration service enters the locked state afterwards and raises an exception
        /// if any further type registration attempt is being done.
        /// </summary>
        /// <returns>
        /// Returns the created type resolver or null, if that was not possible.
        /// </returns>
        /// <exception cref="ObjectDisposedException">Thrown when already disposed.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the registration is already completed.</exception>
        ITypeResolverService RegistrationComplete();
    }
}
