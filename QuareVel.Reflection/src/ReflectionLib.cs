/*
 * Registers the property-name reflection service with an IoC container and provides reflection
 * helpers used elsewhere in the library. The helpers create objects by choosing a public
 * constructor that matches the runtime types of the non-null arguments passed in. They also find
 * the element type of a collection in two ways: from a Type's IEnumerable<T> interface, or by
 * slicing assembly-qualified type-name strings. The string helpers share one private prefix lookup
 * that recognises four generic collection names. The length of the matched prefix marks where the
 * element type name begins.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.Reflection.Contracts.Model;
using QuareVel.Reflection.Contracts.Services;
using QuareVel.Reflection.Helper;
using QuareVel.Reflection.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;

namespace QuareVel.Reflection
{
    /// <summary>
    /// Holds the entry point an application calls to add this library's services to its container.
    /// </summary>
    public static class DependencyRegistrationReflection
    {
 #region Public
 #region Methods
        /// <summary>
        /// Registers allable services in this library to an IoC container
        /// </summary>
        /// <param name="typeRegistrationService">Type registration strategy for current IoC container</param>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                // Fails at once so that a missing container is reported before any registration is
                // tried.
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Binds the service contract to its internal implementation with a lifetime-scope
            // lifetime, so callers only see the interface.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePropertyNameReflectionService, PropertyNameReflectionService>();
        }
 #endregion
 #endregion
    }
}

namespace QuareVel.Reflection.Helper
{
    /// <summary>
    /// Stateless helpers; every member is static and keeps no data between calls.
    /// </summary>
    internal static class ReflectionHelper
    {
 #region Internal
 #region Methods
        /// <summary>
        /// Create object of a parameterized constructor class
        /// </summary>
        /// <param name="args">The constructor parameters</param>
        /// <returns>Instance created</returns>
        /// <exception cref="ReflectionHelperException">If failed to found the desired class</exception>
        /// <typeparam name="T">The type of the desired class</typeparam>
        public static T GetClass<T>(object[] args) where T : class
        {
            T returnValue;
            // The types and parameters lists are filled together and stay index-aligned, so the
            // constructor signature matches the values passed to Invoke.
            List<Type> types = new List<Type>();
            List<object> parameters = new List<object>();
            if (args != null)
            {
                foreach (object arg in args)
                {
                    // Null arguments are dropped because they have no runtime type. For example,
                    // args {5, null, "a"} looks up a constructor taking (Int32, String) and
                    // invokes it with (5, "a"). Null or all-null args select the public
                    // parameterless constructor.
                    if (arg != null)
                    {
                        types.Add(arg.GetType());
                        parameters.Add(arg);
                    }
                }
            }

            try
            {
                // Only public instance constructors are searched, using the exact runtime types
                // gathered above.
                ConstructorInfo ctor = typeof(T).GetConstructor(types.ToArray());
                if (ctor == null)
                {
                    throw new ReflectionHelperException(string.Format(CultureInfo.InvariantCulture, "The requested class doesn't support the required constructor."));
                }

                object instance = ctor.Invoke(parameters.ToArray());
                returnValue = instance as T;
                if (returnValue == null)
                {
                    throw new ReflectionHelperException(string.Format(CultureInfo.InvariantCulture, "The requested class doesn't have a working constructor."));
                }
            }
            catch (Exception ex) when (ex is ArgumentException
                || ex is System.Reflection.TargetParameterCountException
                || ex is System.Reflection.TargetInvocationException
                || ex is MemberAccessException
                || ex is NotSupportedException
                || ex is SecurityException)
            {
                // Reflection failures such as a constructor that throws
                // (TargetInvocationException) are wrapped so callers handle a single exception
                // type, with the cause kept as the inner exception.
                string message = string.Format(CultureInfo.InvariantCulture, $"Failure while constructing instance of type {typeof(T)}");
                throw new ReflectionHelperException(message, ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Create object of a class
        /// </summary>
        public static object CreateInstanceOrDefault(Type instanceType, object[] constructorParameters)
        {
            if (instanceType == null)
            {
                throw new ArgumentNullException(nameof(instanceType));
            }

            // Stays null when no usable constructor exists, so callers must handle a null result
            // rather than an exception.
            object returnValue = null;
            var types = new List<Type>();
            var parameters = new List<object>();
            if (constructorParameters != null
                && constructorParameters.Any())
            {
                foreach (var param in constructorParameters)
                {
                    if (param != null)
                    {
                        types.Add(param.GetType());
                        parameters.Add(param);
                    }
                }
            }

            ConstructorInfo? constructor = null;
            // With no non-null parameters, no typed lookup is made and only the parameterless
            // constructor is tried.
            if (types.Any())
            {
                constructor = instanceType.GetConstructor(types.ToArray());
            }

            object? instance = null;
            // Falls back to the parameterless constructor when the typed lookup fails. In that
            // case the supplied parameters are silently ignored: a type with only a parameterless
            // constructor, given {"x"}, is still created.
            if (constructor == null)
            {
                constructor = instanceType.GetConstructor(Array.Empty<Type>());
                if (constructor != null)
                {
                    instance = constructor.Invoke(Array.Empty<object>());
                }
            }
            else
            {
                // Exceptions thrown by the constructor itself are not caught here and reach the
                // caller.
                instance = constructor.Invoke(parameters.ToArray());
            }

            if (instance != null)
            {
                returnValue = instance;
            }

            return returnValue;
        }

        /// <summary>
        /// Get the base type from an item that implement of IEnumerable of an instance
        /// </summary>
        public static Type GetBaseTypeFromIEnumerableInstance(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            Type entityType = entity.GetType();

            // Delegates to the Type overload using the instance's runtime type.
            Type returnValue = GetBaseTypeFromIEnumerableInstance(entityType);

            return returnValue;
        }

        public static Type GetBaseTypeFromIEnumerableInstance(Type entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            // Returned unchanged when the type implements no IEnumerable<T>.
            Type returnValue = typeof(object);
            Type[] interfaces = entityType.GetInterfaces();
            // The first generic IEnumerable<> interface found wins. For example, List<int> yields
            // Int32 and string yields Char. GetInterfaces does not include the type itself, so
            // passing the interface type IEnumerable<int> yields object.
            foreach (var type in interfaces)
            {
                if (type.IsGenericType
                    && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                {
                    returnValue = type.GetGenericArguments()[0];
                    break;
                }
            }

            return returnValue;
        }

        public static string GetBaseTypeFromIEnumerableInstance(string entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            string returnValue = string.Empty;
            // Works on assembly-qualified names such as
            // "System.Collections.Generic.List`1[[My.Item, My.Assembly]]". An unrecognised prefix
            // leaves the result empty.
            string searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                int startIndex = searchPattern.Length;
                // For the example above, the prefix length is 35 and the comma is at 42, so the
                // length is 7 and the substring is "My.Item". If no comma follows the element
                // name, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
                int finishIndex = entityType.IndexOf(',', startIndex) - startIndex;
                returnValue = entityType.Substring(startIndex, finishIndex).Trim();
            }

            return returnValue;
        }

        public static string GetBaseTypeAssembly(string entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            string returnValue = string.Empty;
            string searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                int startIndex = searchPattern.Length;
                // Takes the text up to the "]]" that closes the element type's qualified name. A
                // missing "]]" gives a negative length, and Substring throws.
                int finishIndex = entityType.IndexOf("]]", startIndex, StringComparison.Ordinal);
                string final = entityType.Substring(startIndex, finishIndex - startIndex);
                // The second comma-separated piece is the assembly's simple name, so "My.Item,
                // My.Assembly, Culture=neutral" yields "My.Assembly". A name with no assembly part
                // yields an empty string.
                var splits = final.Split(',').Skip(1).Take(1).ToList();
                if (splits.Any())
                {
                    returnValue = splits.ElementAt(0).Trim();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Get the fully qualified assembly
        /// </summary>
        /// See https://learn.microsoft.com/en-us/dotnet/api/system.reflection.assembly.createqualifiedname for information about fully qualified.
        public static string GetFullBaseTypeAssembly(string entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            StringBuilder returnValue = new StringBuilder();
            string searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                int startIndex = searchPattern.Length;
                int finishIndex = entityType.IndexOf("]]", startIndex, StringComparison.Ordinal);
                string final = entityType.Substring(startIndex, finishIndex - startIndex);
                // Keeps every piece after the type name, including version, culture and key parts,
                // so the result is the full assembly display name.
                var splits = final.Split(',').Skip(1).ToList();
                if (splits.Any())
                {
                    // Empty before the first appended piece and ", " afterwards, so "My.Item,
                    // My.Assembly, Culture=neutral" becomes "My.Assembly, Culture=neutral" with no
                    // leading separator.
                    string commaJoin = string.Empty;
                    foreach (var item in splits)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            returnValue.AppendFormat("{0}{1}", commaJoin, item.Trim());
                            if (string.IsNullOrEmpty(commaJoin))
                            {
                                commaJoin = ", ";
                            }
                        }
                    }
                }
            }

            return returnValue.ToString();
        }

 #endregion
 #endregion
 #region Private
 #region Methods
        /// <summary>
        /// Get the GetGenericTypeSearchPattern
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns>Search pattern</returns>
        private static string GetGenericTypeSearchPattern(string entityType)
        {
            // Each returned prefix includes the "[[" that opens the element type argument, so its
            // length is the exact start index callers use. An empty result means the name is not
            // one of the four recognised collections.
            string returnValue = string.Empty;
            if (entityType.StartsWith("System.Collections.Generic.List`1[["))
            {
                returnValue = "System.Collections.Generic.List`1[[";
            }
            else if (entityType.StartsWith("System.Collections.Generic.HashSet`1[["))
            {
                returnValue = "System.Collections.Generic.HashSet`1[[";
            }
            else if (entityType.StartsWith("System.Collections.Generic.ObjectEqualityComparer`1[["))
            {
                returnValue = "System.Collections.Generic.ObjectEqualityComparer`1[[";
            }
            else if (entityType.StartsWith("System.Collections.ObjectModel.Collection`1[["))
            {
                returnValue = "System.Collections.ObjectModel.Collection`1[[";
            }
            return returnValue;
        }
 #endregion
 #endregion
    }
}
