using System;
using QuareVel.Infrastructure.IoC.Contracts.Services;

namespace QuareVel.Infrastructure.IoC.Model
{
    /// <summary>
    /// Describes one named constructor argument for a type registration, given either as a fixed
    /// value or as a lambda run against the resolver.
    /// </summary>
    public class TypeRegistrationParameter
    {
        #region Properties

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>
        /// The type of the parameter.
        /// </value>
        public Type Type { get; private set; }

        /// <summary>
        /// Gets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the value of the parameter.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public object Value { get; private set; }

        /// <summary>
        /// Gets lambda expression to resolve the value of the parameter.
        /// </summary>
        /// <value>
        /// The lambda.
        /// </value>
        public Func<ITypeResolverService, object> Lambda { get; private set; }
        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="TypeRegistrationParameter"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="constructorParameterName">Name of the constructor parameter.</param>
        /// <param name="constructorParameterValue">The constructor parameter value.</param>
        private TypeRegistrationParameter(Type type, string constructorParameterName, object constructorParameterValue)
        {
            Type = type;
            Name = constructorParameterName;
            Value = constructorParameterValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeRegistrationParameter" /> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="constructorParameterName">Name of the constructor parameter.</param>
        /// <param name="constructorParameterLambda">The constructor parameter lambda.</param>
        private TypeRegistrationParameter(Type type, string constructorParameterName, Func<ITypeResolverService, object> constructorParameterLambda)
            : this(type, constructorParameterName, (object)null)
        {
            // Value is null when a lambda is given, so consumers must check Lambda first.
            Lambda = constructorParameterLambda;
        }
        #endregion
        #region Methods


        /// <summary>
        /// Type is taken from the static T, not the runtime type of the value, so passing a derived
        /// object as a base T records the base type.
        /// </summary>
        public static TypeRegistrationParameter Create<T>(string constructorParameterName, T constructorParameterValue)
        {
            var typeRegistrationParameter = new TypeRegistrationParameter(typeof(T), constructorParameterName, constructorParameterValue);
            return typeRegistrationParameter;
        }

        /// <summary>
        /// The class constraint on T keeps this overload from being picked for value-type lambdas;
        /// Type records the declared return type T.
        /// </summary>
        public static TypeRegistrationParameter Create<T>(string constructorParameterName, Func<ITypeResolverService, T> constructorParameterLambda) where T : class
        {
            var typeRegistrationParameter = new TypeRegistrationParameter(typeof(T), constructorParameterName, constructorParameterLambda);
            return typeRegistrationParameter;
        }
        #endregion
    }
}
