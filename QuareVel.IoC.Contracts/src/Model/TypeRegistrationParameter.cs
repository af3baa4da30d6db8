/*
 * Describes one named constructor argument for a registration, holding either a fixed Value or a
 * Lambda that builds the argument from a resolver. The constructors are private, so the static
 * Create overloads are the only way to build one.
 */
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.IoC.Contracts.Model
{
    public class TypeRegistrationParameter
    {
        public Type Type { get; }
        public string Name { get; }
        public object Value { get; }
        public Func<ITypeResolverService, object> Lambda { get; }

        TypeRegistrationParameter(Type type, string constructorParameterName, object constructorParameterValue)
        {
            Type = type;
            Name = constructorParameterName;
            Value = constructorParameterValue;
        }
        /// <summary>
        /// The (object)null cast selects the value constructor, because an uncast null would also
        /// match this constructor and chain into itself. Value therefore stays null for lambda
        /// parameters.
        /// </summary>
        TypeRegistrationParameter(Type type, string constructorParameterName, Func<ITypeResolverService, object> constructorParameterLambda): this(type, constructorParameterName, (object)null)
        {
            Lambda = constructorParameterLambda;
        }

        /// <summary>
        /// Type is typeof(T) at the call site, so Create("port", 8080) records Int32 and boxes the
        /// value, leaving Lambda null.
        /// </summary>
        public static TypeRegistrationParameter Create<T>(string constructorParameterName, T constructorParameterValue)
        {
            TypeRegistrationParameter parameter = new TypeRegistrationParameter(typeof(T), constructorParameterName, constructorParameterValue);
            return parameter;
        }

        /// <summary>
        /// The class constraint lets Func&lt;ITypeResolverService, T&gt; convert to
        /// Func&lt;ITypeResolverService, object&gt; through delegate variance.
        /// </summary>
        public static TypeRegistrationParameter Create<T>(string constructorParameterName, Func<ITypeResolverService, T> constructorParameterLambda) where T : class
        {
            TypeRegistrationParameter parameter = new TypeRegistrationParameter(typeof(T), constructorParameterName, constructorParameterLambda);
            return parameter;
        }
    }
}
