namespace QuareVel.Infrastructure.IoC.Contracts.Services {
    using System;


    /// <summary>
    /// Allows registering types of a plugin (i.e. compiled assembly with interfaces and implementations of models).
    /// </summary>
    [Obsolete("This is part of legacy/discontinued code and should not be used.", false)]
    public interface IRegisterTypesOfPlugins {
        /// <summary>
        /// Registers the types using <paramref name="typeRegistrationService"/>.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        void RegisterTypes(ITypeRegistrationService typeRegistrationService);
    }
}
